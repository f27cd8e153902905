namespace BELMETO.Models
{
    /// <summary>
    /// How an over- or underbreak area is shaded. NONE and NOFILL are two values, as the program
    /// names them: the drawing code reads NOFILL as "no shading", the swatches paint NONE solid.
    /// </summary>
    public enum FillType
    {
        NONE,
        NOFILL,
        SOLIDFILL,
        HORIZONTALLINES,
        VERTICALLINES,
        DIAGONALLEFT,
        DIAGONALRIGHT,
        CROSSGRID,
        DIAGONALCROSSGRID
    }

    /// <summary>
    /// Opacity of a drawn item, in the order of the settings combos: 100%, 75%, 50%, 25%. The
    /// alpha of a value is 1 - 0.25 * its index.
    /// </summary>
    public enum OpacityPercent
    {
        Percent100,
        Percent75,
        Percent50,
        Percent25
    }
}
