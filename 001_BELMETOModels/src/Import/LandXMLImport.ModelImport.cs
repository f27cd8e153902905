using System.Collections.Generic;
using BELMETO.Models;

namespace BELMETO.Import
{
    /// <summary>
    /// Stand-in for the result class of the LandXML importer, which MXGENIOImporter returns too:
    /// only what the GENIO import fills. It gives way to the LandXML importer's own ModelImport.
    /// </summary>
    public partial class LandXMLImport
    {
        public class ModelImport
        {
            public List<DTM> Models { get; } = new List<DTM>();

            /// <summary>
            /// The alignments read from the file; a GENIO import of strings reads none.
            /// </summary>
            public List<object> Geometry { get; } = new List<object>();
        }
    }
}
