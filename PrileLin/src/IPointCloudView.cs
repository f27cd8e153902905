/*
 * Contract for the point-cloud view and its project. It holds the current octree and a
 * SavedUserData flag. It offers calls to open, import, merge, save and close projects, point
 * clouds and user data, including loading from a backup and saving the octree. Other members keep
 * the display in step by redrawing lines, points, zones, selections and the temporary line, and by
 * updating mouse coordinates, 2D and 3D visible bounds, the current point and bearing and distance
 * readouts. Points, lines and zones can be added to the scene, and points inside a clipping box
 * deleted from the octree.
 */
using System;
using System.Windows.Forms;
using PrileLin.Controls;
using BELMETO.Models;
using System.Collections.Generic;

namespace PrileLin {
    public interface IPointCloudView {
        Octree CurrentOctree { get; set; }
        Boolean SavedUserData { get; set; }

        Boolean CloseCurrentProject();
        void SaveCurrentProject();
        void Export(OutPutFormat format);
        void TakeGeoReferencedPng();
        void UpdatePointToPointInfo(Scene scene);
        void OpenCogoOutput();
        void UpdateCogoOutput(String newOutput);
        void CloseCogoOutput();
        void UpdateBearingDistance(String brg, Double dist);
        void UpdateVisibleBounds(PointCloudScene s, Double spacing, Bounds visibleArea);
        void UpdateVisibleBounds3D(PointCloudScene s, Point3D cameraPos, Double originalDist, Int32 originalWidth);
        void UpdateCurrentPoint(Double x, Double y, Double z, byte r, byte g, byte b, bool hascode = false, String code = "", bool showPopup = false);
        void ChOffClick();
        void UpdateMouseCoords(PCScene scene, MouseEventArgs e);
        void RedrawTempLine();
        void RedrawLines();
        void RedrawPoints();
        void UpdateDecimals();
        void GetClosestPoint(Point3D point, Boolean showPopup = false);
        void DoBreakLines(Line breakLine);

        void LoadFromBackup();
        void LoadUserData();
        void SaveUserData(bool saveAs);
        void LoadImageToScene();
        void SaveOctree();
        void SelectPoint(MouseEventArgs e);
        void RedrawDriveThrough();
        void RedrawZones(List<ZonePolygon> zones, PointCloudScene scene);
        void UpdateHelpPanel();
        void AddLineToScene(Line line);
        void AddPointToScene(CodedPoint point);
        void RedrawSelection(Bounds selectedBounds, Boolean isDeselection = false, Boolean isSelectAll = false);
        void OpenProjectFile(string filepath, Boolean isRecent = false);
        void AddZoneToScene(ZonePolygon poly);
        void ClearUserData();
        void ImportPointCloud(PointCloudFileFormat fileFormat);
        void MergePointCloud(PointCloudFileFormat fileFormat);
        void OpenPointCloud();
        void DeletePointsFromOctree(ClippingBox deleteArea);
        void Exit2DModes();
        PCScene GetCurrentScene();
        List<CloudPoint> GetAllPoints();

    }
}
