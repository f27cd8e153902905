/*
 * Loads and saves a text file of survey readings, where key lines set the alignment, image and
 * header, each bracketed line starts a new Readings, and comma lines add points to the latest one.
 * Both methods fall back to a file dialog when no usable name is known, starting in a
 * registry-stored folder and saving the chosen folder back. FileName is shared, so after a
 * successful read, WriteData() overwrites that same file without asking.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.IO;

using BELMETO.Models;

namespace PrileLin.Forms
{
    /// <summary>
    /// Text file format for writing observations and results
    /// 
    ///     Alignment:[filename and path of alignment to use]
    ///     Image:[filename and path to an image to use for header image]
    ///     Header:[text to be used for the file]
    ///     [Reading ID, eg date and time]
    ///     :
    /// 
    /// </summary>
    public class SurveySet
    {
        /// <summary>
        /// Both "Untitled" and an empty string mean no file has been chosen.
        /// </summary>
        public string FileName = "Untitled";
        public string AlignmentPath = "";
        public string ImagePath = "";
        public string HeaderText = "";

        public bool DataChanged;
        public List<Readings> FileData = new List<Readings>();

        public bool ReadData(string fname = "")
        {
            if (fname != "" && File.Exists (fname)) FileName = fname;

            // A stored name whose file no longer exists also leads to the dialog rather than to an
            // error.
            if (FileName == "Untitled" || FileName == "" || (File.Exists(FileName) == false))
            {
                OpenFileDialog ofile = new OpenFileDialog();
                ofile.Multiselect = false;
                ofile.Title = "Open observation data";

                string path = RegistryHelper.GetSetting("TBM Control", "data path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                ofile.InitialDirectory = path;

                ofile.Filter = "TBM Monitoring Data (*.TMD) | *.tmd";
                ofile.ShowDialog();

                FileName = ofile.FileName;

                // A cancelled dialog leaves FileName empty, so this returns before the folder
                // setting is overwritten.
                if (FileName == "") return false;
                
                // store for future reference
                RegistryHelper.SaveSetting("TBM Control", "data path", FileName.Replace(Path.GetFileName(FileName), "")); // reduce to path only)
            }

            // some proper c programmer is going to cry at how messy this is...
            if (FileName != "" && File.Exists(FileName))
            {
                StreamReader fs = new StreamReader(FileName);
                // Points met before the first bracketed line go into this holder, which is never
                // added to FileData, so they are dropped.
                Readings currentReading = new Readings();

                FileData = new List<Readings>();

                while (!fs.EndOfStream)
                {
                    string line = fs.ReadLine();

                    //read some lines of data
                    if (line.Length > 0)
                    {
                        // Keys are matched anywhere in the line and tested before the bracket and
                        // point checks, so such a line is never read as a point;
                        // "Alignment:main.aln" gives "main.aln".
                        if (line.Contains("Alignment:"))        // are we defining the default alignment?
                        {
                            AlignmentPath = line.Replace("Alignment:","");
                        }
                        else if (line.Contains("Image:"))
                        {
                            ImagePath = line.Replace("Image:", "");
                        }
                        else if (line.Contains("Header:"))
                        {
                            HeaderText = line.Replace("Header:", "");
                        }
                        else if (line.First() == '[' && line.Last() == ']' && line.Length>2)
                        {
                            // extract a new readings within a set
                            currentReading = new Readings();            // need a new holder
                            FileData.Add(currentReading);

                            // Strips the brackets, so "[Run 1]" gives "Run 1"; "[]" fails the
                            // length test and is then ignored as a one-field point line.
                            currentReading.ReadingID = line.Substring(1, line.Length-2);
                        }
                        else if (line.Contains("Source File: ") && currentReading!=null)
                        {   
                            string orig = line.Replace("Source File: ", "");
                            currentReading.OriginalFile = orig;
                        }
                        else 
                        {
                            // must be an observation
                            //  eg          9, 559308.750, 561662.143, 26.902
                            //              ^       ^
                            //       point id       Simple x,y z             
                            //

                            string[] parts = line.Split(',');

                            // Lines with fewer than four fields, or with an unparsable number, are
                            // skipped silently; fields after the fourth are ignored.
                            if (parts.Count() >= 4)
                            {
                                string id = parts[0];
                                // For "9, 559308.750, 561662.143, 26.902" the ID is "9"; TryParse
                                // accepts the leading spaces and uses the current culture.
                                double x = 0, y = 0, z = 0;
                                if (double.TryParse(parts[1], out x)
                                && double.TryParse(parts[2], out y)
                                && double.TryParse(parts[3], out z))                                                                        
                                {
                                    DTMPoint pt = new DTMPoint(x, y, z);
                                    pt.PointID = id;
                                    currentReading.Data.Points.Add(pt);
                                }
                            }
                        }
                    }
                }

                fs.Close();
            }
            else
            {
                // Resetting the name makes a later WriteData ask for a file again.
                FileName = "Untitled";
                return false;
            }

            return true;
        }
        
        // write the complete set of observations to a file
        public bool WriteData(string fname = "", string imageFile = "", string HeaderText="")
        {
            if (fname != "") FileName = fname;
            
            // Unlike ReadData, the name need not exist; StreamWriter creates or overwrites it.
            if (FileName == "" || FileName == "Untitled")
            {
                SaveFileDialog sfile = new SaveFileDialog();
                sfile.Title = "Save observation data";

                string path = RegistryHelper.GetSetting("TBM Control", "data path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                sfile.InitialDirectory = path;
                
                sfile.Filter = "TBM Monitoring Data (*.TMD) | *.tmd";
                sfile.ShowDialog();
                FileName = sfile.FileName;
                
                // store for future reference
                if (FileName != "")
                    RegistryHelper.SaveSetting("TBM Control", "data path", FileName.Replace(Path.GetFileName(FileName), "")); // reduce to path only)

            }

            if (FileName == "" || FileName == "Untitled") return false;

            StreamWriter fs = new StreamWriter(FileName);
            // The alignment line is always written, but image and header lines are written only
            // for non-empty arguments; they come from the parameters, not from ImagePath or the
            // HeaderText field, which the parameter hides.
            fs.WriteLine("Alignment:" + AlignmentPath);

            if (imageFile != "")    fs.WriteLine("Image:" + imageFile);
            if (HeaderText != "")   fs.WriteLine("Header:" + HeaderText);

            // Readings without points write nothing, so a reload can yield fewer readings.
            foreach (Readings r in FileData)
            {
                r.SaveData(fs);
            }

            fs.Close();

            return true;
        }
    }
}
