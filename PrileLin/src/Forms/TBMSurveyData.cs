using System.Linq;

using BELMETO.Models;

using BELMETO.Import;


namespace PrileLin.Forms
{
    /// <summary>
    /// Little class to read a set of surveyed coordinates from a file
    /// </summary>
    public class TBMSurveyData
    {
        public string FileName = "";
        public DTM Coordinates = new DTM();

        public bool ReadData()
        {
            // force your way through...
            if (FileName != "" && System.IO.File.Exists(FileName))
            {
                Coordinates     = new TBMDTM();
                // A .pdf file holds polar observations, which the polar reader reduces to
                // coordinates; any other file is read as a coordinate (.gpf) file.
                Coordinates     = System.IO.Path.GetExtension(FileName).ToUpper() == ".PDF" ? SurveyFileReader.ImportNRGPDF(FileName) : SurveyFileReader.ImportNRGGPF(FileName);
            }

            // False when the reader could not read the file (Coordinates is then null); true
            // otherwise, even when no file was read and Coordinates keeps its previous value.
            return Coordinates != null;
        }
    }
}
