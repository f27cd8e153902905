namespace BELMETO.Models
{
    /// <summary>
    /// The layout of an ASCII point file: the column delimiter, the lines to skip at the top,
    /// and one letter per column: x, y, z for the coordinates, r, g, b for the colour, i for the
    /// intensity, d for a point ID and any other letter (s) for a column that is not read.
    /// </summary>
    public class AsciiFormat
    {
        public string Delimiter { get; set; } = " ";
        public int SkipLines { get; set; }
        public string Format { get; set; } = "";

        public AsciiFormat Copy()
        {
            return new AsciiFormat { Delimiter = Delimiter, SkipLines = SkipLines, Format = Format };
        }
    }
}
