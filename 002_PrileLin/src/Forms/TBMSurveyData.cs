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
                Coordinates     = SurveyFileReader.ImportNRGGPF(FileName);
            }

            // Returns true even when no file was read; Coordinates then keeps its previous value.
            return true;
        }
    }
}
