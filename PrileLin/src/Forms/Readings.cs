/*
 * Holds the points of one reading and writes them as a bracketed ID line, a source line and one
 * comma-separated line per point.
 */
using System;

using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;

using BELMETO.Models;               // location and observation classes

namespace PrileLin.Forms
{
    /// <summary>
    /// Container for one set of point observations and a simple text writer for them
    /// </summary>
    /// 
    
    public class Readings
    {
        public string OriginalFile = "";
        public string ReadingID = "";
        public DTM Data = new DTM();

        /// <summary>
        /// These front values are not written by SaveData, so a save and reload loses them.
        /// </summary>
        public double FrontChainage;
        public double FrontHzDeviation;
        public double FrontVertDeviation;

        public void SaveData(StreamWriter fs)
        {
            // A null writer or an empty point list writes nothing, not even the header.
            if ( fs != null && Data != null && Data.Points != null && Data.Points.Count > 0)
            {
                // An empty ID is filled from the current time, so the bracketed header is never
                // "[]".
                if (ReadingID == "")     ReadingID = DateTime.Now.ToString("dddd, dd MMMM yyyy HH: mm:ss");

                fs.WriteLine("[" + ReadingID + "]");
                fs.WriteLine("Source File: " + OriginalFile);
                foreach (DTMPoint p in Data.Points)
                {
                    string line = "";
                    line = p.PointID + "," + p.X.ToString() + "," + p.Y.ToString() + "," + p.Z.ToString();
                    fs.WriteLine(line);
                }
            }
        }

    }
}
