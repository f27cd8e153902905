/*
 * Runs xunit facts against the DTM terrain model: triangulation and level lookup, cut and fill
 * volumes, closest-point search, grid edits of levels, positions, labels and angles, label
 * interpretation into strings and CAD segments, point removal with re-meshing, and reduction of
 * survey observations from their station. Model and P build inputs the way a loaded model is
 * prepared, and Plane and Survey build fixtures that several facts start from. Each fact builds
 * its own model, so nothing is shared between facts. Codes are read only after SetupFeatures, and
 * levels come from triangles only after TriangulateModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELMETO.Models;
using Xunit;

namespace PrileLin.Tests
{
    public class DTMTests
    {
        /// <summary>
        /// Builds a model the way the program prepares a loaded one: points, bounds, the features
        /// of the features file, then the interpreted codes.
        /// </summary>
        internal static DTM Model(params DTMPoint[] points)
        {
            DTM dtm = new DTM();
            int id = 1;
            foreach (DTMPoint point in points)
            {
                // Only a point with no ID takes the next number, because ?? skips id++ otherwise,
                // so unnamed points are numbered 1, 2, 3 in the order given.
                point.PointID = point.PointID ?? (id++).ToString();
                dtm.Points.Add(point);
                dtm.Bounds.Update(point);
            }
            // A KB code is a break line, and BreakLinesAreEdgesOfTheMesh relies on that; any other
            // code, such as FX, matches none of these features.
            dtm.SetupFeatures(new Dictionary<char, List<Feature>>
            {
                ['F'] = new List<Feature> { new LineFeature { Code = "FN", FieldCode = "FENCE" } },
                ['K'] = new List<Feature> { new LineFeature { Code = "KB*", FieldCode = "KERB", BreakLineType = BreakLineType.BreakLine } },
                ['T'] = new List<Feature> { new PointFeature { Code = "TR", FieldCode = "TREE" } },
            }, null);
            // This call comes after SetupFeatures because the labels are matched against the
            // features set up there.
            dtm.InterpretFeatures();
            return dtm;
        }

        internal static DTMPoint P(double x, double y, double z, string label = null)
        {
            // Without a label the point carries no code and joins no feature.
            return new DTMPoint(x, y, z) { PointLabel = label };
        }

        /// <summary>A 3 x 3 grid on the plane z = 10 + 0.5x + 0.25y.</summary>
        private static DTM Plane()
        {
            List<DTMPoint> points = new List<DTMPoint>();
            // i runs in the outer loop, so point index = 3i + j: index 0 is (0,0), index 4 is the
            // centre (5,5) at 10 + 2.5 + 1.25 = 13.75, and index 8 is (10,10).
            for (int i = 0; i <= 2; i++)
                for (int j = 0; j <= 2; j++)
                    points.Add(P(i * 5, j * 5, 10 + 0.5 * i * 5 + 0.25 * j * 5));
            DTM dtm = Model(points.ToArray());
            // Facts that start from Plane rely on this mesh already existing.
            Assert.True(dtm.TriangulateModel().Success);
            return dtm;
        }

        [Fact]
        public void TriangulatedModelGivesLevelsOfItsSurface()
        {
            DTM dtm = Plane();
            // The four 5 x 5 cells of the grid split into two triangles each.
            Assert.Equal(8, dtm.Triangles.Count);
            // Every vertex lies on one plane, so interpolation in any triangle gives the plane
            // itself: 10 + 1.65 + 1.775 = 13.425.
            Assert.Equal(10 + 0.5 * 3.3 + 0.25 * 7.1, dtm.CalcLevelFromTriangles(3.3, 7.1), 9);
            Assert.True(dtm.FindTriangle(3.3, 7.1).PointInTri(3.3, 7.1));
            // x = 11 is outside the 0 to 10 grid, so the lookup returns the -999 no-level value.
            Assert.Equal(-999, dtm.CalcLevelFromTriangles(11, 2));
        }

        [Fact]
        public void VolumesBetweenSurfacesAndOfAPile()
        {
            DTM flat = Model(P(0, 0, 5), P(10, 0, 5), P(10, 10, 5), P(0, 10, 5), P(3, 6, 5));
            // The sloped surface is z = 4 + 0.2x, and its inner point (7,2) sits on it at 4 + 1.4
            // = 5.4.
            DTM sloped = Model(P(0, 0, 4), P(10, 0, 6), P(10, 10, 6), P(0, 10, 4), P(7, 2, 5.4));
            flat.TriangulateModel();
            sloped.TriangulateModel();
            // flat - sloped = 1 - 0.2x: 25 above the sloped surface west of x = 5, 25 below east of it.
            var volume = flat.CalculateVolume(sloped);
            Assert.Equal(25, volume.Cut, 6);
            Assert.Equal(25, volume.Fill, 6);

            DTM pile = Model(P(0, 0, 0), P(10, 0, 0), P(10, 10, 0), P(0, 10, 0), P(5, 5, 3));
            pile.TriangulateModel();
            // The pile is a pyramid 3 high on a 10 x 10 base: 100 x 3 / 3 = 100, all above the
            // base model, so it counts as cut with no fill.
            var pileVolume = pile.CalculateVolume(pile.CreateBaseModel());
            Assert.Equal(100, pileVolume.Cut, 6);
            Assert.Equal(0, pileVolume.Fill, 6);
        }

        [Fact]
        public void ClosestPointInPlanAndAlongARay()
        {
            DTM pile = Model(P(0, 0, 0), P(10, 0, 0), P(10, 10, 0), P(0, 10, 0), P(5, 5, 3));
            // (0,0) is about 2.24 from (1,2), and every other point is farther away.
            Assert.Same(pile.Points[0], pile.GetClosestPoint(new Point2D(1, 2)));
            Ray ray = new Ray { Origin = new Point3D(0, 0, 3), End = new Point3D(10, 10, 3) };
            // The ray runs at height 3 over the diagonal and passes exactly through the apex
            // (5,5,3).
            Assert.Same(pile.Points[4], pile.GetClosestPoint(ray));
        }

        [Fact]
        public void GridEditOfALevelRebuildsTheSurface()
        {
            DTM dtm = Plane();
            // The argument order is point index, text and property: the centre's level becomes 20,
            // and the mesh then gives 20 at (5,5).
            Assert.True(dtm.UpdatePointFromGrid(4, "20", PointProperties.Z));
            Assert.True(dtm.SaveRequired);
            Assert.Equal(20, dtm.CalcLevelFromTriangles(5, 5), 9);
            // Text that does not parse as a number is rejected.
            Assert.False(dtm.UpdatePointFromGrid(4, "twenty", PointProperties.Z));

            // Moving the centre point across its neighbours' edges re-meshes around it.
            Assert.True(dtm.UpdatePointFromGrid(4, "8", PointProperties.X));
            Assert.True(dtm.UpdatePointFromGrid(4, "8", PointProperties.Y));
            // The centre keeps its new level of 20 at its new position, and the mesh still has 8
            // triangles.
            Assert.Equal(20, dtm.CalcLevelFromTriangles(8, 8), 9);
            Assert.Equal(8, dtm.Triangles.Count);
            Assert.All(dtm.Triangles, t => Assert.DoesNotContain(t, dtm.Triangles.Where(o => o != t && o.IntersectsWith(t))));

            // The level just read at the centre does not come from its old triangle once it is deleted.
            dtm.RemovePoint(dtm.Points[4]);
            // The eight remaining points still lie on the plane, so the re-meshed hole gives 10 +
            // 0.5 x 8 + 0.25 x 8 = 16.
            Assert.Equal(16, dtm.CalcLevelFromTriangles(8, 8), 9);
        }

        [Fact]
        public void GridEditOfALabelRecodesThePoint()
        {
            DTM dtm = Model(P(0, 0, 1, "FN"), P(1, 0, 1, "FN"), P(2, 0, 1, "FN"));
            DTMPoint last = dtm.Points[2];
            // Recoding the third point cuts the fence string down to the first two points and
            // moves the point into the TREE point feature.
            Assert.True(dtm.UpdatePointFromGrid(2, "TR", PointProperties.Label));
            Assert.Equal(new[] { dtm.Points[0], dtm.Points[1] }, dtm.LineFeatures["FENCE"].FeatureItems["FN"].Single().Points);
            Assert.Contains(last, dtm.PointFeatures["TREE"].Points);
            Assert.Null(last.LineFeatures);

            // Recoding the end of a CAD segment takes the segment's code out of its start's label.
            dtm = Model(P(0, 0, 1, "FN"), P(1, 0, 1, "GS KB1/-1 KB1/-1"), P(2, 0, 1, "KB2/+1"), P(3, 0, 1, "FN"));
            Assert.True(dtm.UpdatePointFromGrid(0, "TR", PointProperties.Label));
            Assert.Equal("GS  ", dtm.Points[1].PointLabel);
            Assert.True(dtm.UpdatePointFromGrid(3, "TR", PointProperties.Label));
            Assert.Equal("", dtm.Points[2].PointLabel);
        }

        private static DTM Survey()
        {
            // Station S at 100,100,50 (instrument 1.5), backsight R due north, read at 30 degrees,
            // so bearings are circle readings less 30 degrees.
            StationPoint station = new StationPoint { X = 100, Y = 100, Z = 50, ObjectHeight = 1.5, Type = PointType.OccupiedStation };
            StationPoint reference = new StationPoint { X = 100, Y = 200, Z = 60, Type = PointType.ReferenceStation };
            ReferenceObservation backsight = new ReferenceObservation { HCR = Math.PI / 6, VCR = Math.PI / 2, SD = 100 };
            // With a bearing of 120 - 30 = 90 degrees, a level sight and equal instrument and
            // target heights, the shot reduces to (150,100,50).
            ObservationPoint shot = new ObservationPoint { HCR = Math.PI * 2 / 3, VCR = Math.PI / 2, SD = 50, TargetHeight = 1.5 };
            DTM dtm = Model(station, reference, backsight, shot);
            dtm.GenerateStationSetups();
            return dtm;
        }

        [Fact]
        public void SurveyObservationsReduceAndFollowTheirStation()
        {
            DTM dtm = Survey();
            DTMPoint shot = dtm.Points[3];
            Assert.Equal(150, shot.X, 6);
            Assert.Equal(100, shot.Y, 6);
            Assert.Equal(50, shot.Z, 6);
            // The backsight reduces onto the reference point, 100 due north of the station.
            Assert.Equal(200, dtm.Points[2].Y, 6);

            Assert.True(dtm.UpdatePointFromGrid(0, "110", PointProperties.X));
            // After the move, the reference lies at Atan2(-10, 100) from the station, so every
            // bearing turns by that angle less the 30-degree backsight reading.
            double bearing = Math.PI * 2 / 3 + Math.Atan2(-10, 100) - Math.PI / 6;
            Assert.Equal(110 + 50 * Math.Sin(bearing), shot.X, 6);
            Assert.Equal(100 + 50 * Math.Cos(bearing), shot.Y, 6);
            Assert.Contains(shot, dtm.PointsToUpdate);
        }

        [Fact]
        public void GridEditOfAnglesReadsDegreesMinutesSeconds()
        {
            DTM dtm = Survey();
            ObservationPoint shot = (ObservationPoint)dtm.Points[3];
            // An HCR of 210 degrees gives a bearing of 180, so the shot moves 50 due south to
            // (100,50).
            Assert.True(dtm.UpdatePointFromGrid(3, "210.0000", PointProperties.HCR));
            Assert.Equal(100, shot.X, 6);
            Assert.Equal(50, shot.Y, 6);
            Assert.True(dtm.UpdatePointFromGrid(3, "60°00'00\"", PointProperties.VCR));
            // At a zenith angle of 60 degrees, the rise is 50 cos 60 = 25 and the horizontal
            // distance is 50 sin 60, about 43.30.
            Assert.Equal(51.5 + 50 * 0.5 - 1.5, shot.Z, 6);
            Assert.Equal(100 - 50 * Math.Sin(Math.PI / 3), shot.Y, 6);

            // In degrees, minutes and seconds, 12.7530 would have 75 minutes; both rejected edits
            // leave HCR at 210 degrees, which is 7π/6.
            Assert.False(dtm.UpdatePointFromGrid(3, "12.7530", PointProperties.HCR));
            Assert.False(dtm.UpdatePointFromGrid(3, "north", PointProperties.HCR));
            Assert.Equal(Math.PI * 7 / 6, shot.HCR, 9);
        }

        [Fact]
        public void LabelsBuildStringsAndCadSegments()
        {
            // FN/ST starts a string and FN/CLOSE closes it, so the lower-case fn starts a second
            // string with FN TR; TR also adds point 4 to TREE, KB1/-5 on point 5 reaches back to
            // point 0, and FX matches no feature.
            DTM dtm = Model(P(0, 0, 1, "FN/ST"), P(1, 0, 1, "FN"), P(2, 0, 1, "FN/CLOSE"), P(3, 0, 1, "fn"),
                P(4, 0, 1, "FN TR"), P(5, 0, 1, "KB1/-5"), P(6, 0, 1, "FX"));
            // Reading the codes again, as a delete does, gives the same strings as reading them once.
            dtm.InterpretFeatures();
            var strings = dtm.LineFeatures["FENCE"].FeatureItems["FN"];
            // Running InterpretFeatures a second time does not duplicate strings: there are still
            // exactly two.
            Assert.Equal(2, strings.Count);
            Assert.Equal(dtm.Points.Take(3), strings[0].Points);
            Assert.True(strings[0].Closed && strings[0].Started);
            Assert.Equal(dtm.Points.Skip(3).Take(2), strings[1].Points);
            Assert.Contains(dtm.Points[4], dtm.PointFeatures["TREE"].Points);

            var cad = dtm.LineFeatures["KERB"].CADFeatureItems["KB1"].Single();
            Assert.Same(dtm.Points[5], cad.StartLine);
            Assert.Same(dtm.Points[0], cad.EndLine);
            Assert.Contains(cad, dtm.Points[0].CADFeatures);
            // A code that matches no feature puts its point into the "@" point feature.
            Assert.Contains(dtm.Points[6], dtm.PointFeatures["@"].Points);
        }

        [Fact]
        public void RemovingPointsRemeshesTheHole()
        {
            DTM dtm = Plane();
            DTMPoint centre = dtm.Points[4];
            dtm.RemovePoint(centre);
            Assert.DoesNotContain(centre, dtm.Points);
            Assert.DoesNotContain(dtm.Triangles, t => t.Point1 == centre || t.Point2 == centre || t.Point3 == centre);
            // The hole is re-meshed from points on the plane, so (5,5) still reads 13.75.
            Assert.Equal(10 + 2.5 + 1.25, dtm.CalcLevelFromTriangles(5, 5), 9);

            // Once the centre is gone, indices above 4 shift down by one, so index 7 is (10,10),
            // and these are opposite corners.
            HashSet<DTMPoint> corners = new HashSet<DTMPoint> { dtm.Points[0], dtm.Points[7] };
            dtm.RemovePoints(corners);
            // RemovePoints empties the set it is handed.
            Assert.Empty(corners);
            Assert.Equal(6, dtm.Points.Count);
            // Without (0,0), the hull runs from (5,0) to (0,5), so (0.5,0.2) lies outside the
            // mesh.
            Assert.Equal(-999, dtm.CalcLevelFromTriangles(0.5, 0.2));
            Assert.All(dtm.Triangles, t => Assert.Contains(t.Point1, dtm.Points));

            dtm.SortPoints(PointProperties.Z);
            Assert.Equal(dtm.Points.Select(p => p.Z).OrderBy(z => z), dtm.SortedPoints.Select(p => p.Z));

            // A corner of a single triangle leaves two neighbours, too few to re-mesh: its
            // triangle still leaves the model, whether it goes alone or in a set.
            dtm = Plane();
            dtm.RemovePoint(dtm.Points.First(p => p.Triangles.Count == 1));
            dtm.RemovePoints(new HashSet<DTMPoint> { dtm.Points.First(p => p.Triangles.Count == 1) });
            // Each corner removal drops one triangle, whether alone or in a set: 8 - 2 = 6.
            Assert.Equal(6, dtm.Triangles.Count);
        }

        [Fact]
        public void PointsWithoutLevelOrWithADuplicatePositionStayOutOfTheMesh()
        {
            DTMPoint noLevel = P(5, 5, -999);
            // This point is 0.0004 from (10,0), so it is kept out of the mesh but keeps its own
            // level of 99.
            DTMPoint duplicate = P(10.0004, 0, 99);
            DTM dtm = Model(P(0, 0, 1), P(10, 0, 1), P(10, 10, 1), P(0, 10, 1), noLevel, duplicate);
            Assert.True(dtm.TriangulateModel().Success);
            Assert.Equal(2, dtm.Triangles.Count);
            Assert.Null(noLevel.Triangles);
            Assert.Null(duplicate.Triangles);
            Assert.Equal(99, duplicate.Z);
            // Only the four level-1 corners are meshed, into two triangles, so neither -999 nor 99
            // affects the level at the centre.
            Assert.Equal(1, dtm.CalcLevelFromTriangles(5, 5), 9);
        }

        [Fact]
        public void FewerThanThreePointsGiveNoMesh()
        {
            DTM dtm = Model(P(0, 0, 1), P(10, 0, 1), P(10, 10, -999));
            var result = dtm.TriangulateModel();
            // Only two points have a level, so the call still reports success but returns the "No
            // Points" message and builds no triangles.
            Assert.True(result.Success);
            Assert.Equal("No Points", result.Error);
            Assert.Empty(dtm.Triangles);
        }

        [Fact]
        public void BreakLinesAreEdgesOfTheMesh()
        {
            // The Delaunay diagonal of this quadrilateral is 1-3; the kerb string 0-2 forces the other.
            DTM dtm = Model(P(0, 0, 0, "KB"), P(5, -1, 10), P(10, 0, 0, "KB"), P(5, 1, 10));
            dtm.TriangulateModel();
            // Along the kerb edge both ends are at 0, so (5,0) reads 0 rather than the 10 that
            // edge 1-3 would give.
            Assert.Equal(0, dtm.CalcLevelFromTriangles(5, 0), 9);
        }

        [Fact]
        public void KeepingTheModelMeshesItsSteinerPointsWithTheOthers()
        {
            DTMPoint centre = P(5, 5, 20);
            DTM dtm = Model(P(0, 0, 0), P(10, 0, 0), P(10, 10, 0), P(0, 10, 0), new DTMPoint(2, 8, 0) { Type = PointType.Steiner }, centre);
            dtm.TriangulateModel();
            // The second call passes true, and the centre at level 20 must still be a vertex
            // alongside the Steiner point at (2,8).
            Assert.True(dtm.TriangulateModel(true).Success);
            Assert.Equal(20, dtm.CalcLevelFromTriangles(5, 5), 9);
        }
    }
}
