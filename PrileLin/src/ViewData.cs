/*
 * Keeps a view's lines, selection and deselection zones and coded points, each beside a backup
 * slot that Clear empties along with the lists.
 */
using BELMETO.Models;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrileLin
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ViewData
    {
        /// <summary>
        /// Only the second name gets the initializer, so each backup starts null.
        /// </summary>
        public List<Line> backupLines, Lines = new List<Line>();
        public List<ZonePolygon> backupSelectionZones, SelectionZones = new List<ZonePolygon>(),
            backupDeselectionZones, DeselectionZones = new List<ZonePolygon>();
        public List<CodedPoint> backupPoints, Points = new List<CodedPoint>();
        public ShapeControl ShapeControl = new ShapeControl();
        
        public ViewData()
        {
        }

        /// <summary>
        /// New lists replace the old ones, so references taken earlier keep their contents;
        /// ShapeControl is left as it is.
        /// </summary>
        public void Clear()
        {
            Lines = new List<Line>();
            SelectionZones = new List<ZonePolygon>();
            DeselectionZones = new List<ZonePolygon>();
            Points = new List<CodedPoint>();
            backupLines = null;
            backupSelectionZones = null;
            backupDeselectionZones = null;
            backupPoints = null;
        }
    }
}
