namespace BELMETO.Models
{
    /// <summary>
    /// What a point of a DTM is: a coordinate, a polar observation or part of an instrument setup.
    /// </summary>
    public enum PointType
    {
        FalsePoint,
        Coordinate,
        Observation,
        ReferenceObservation,
        OccupiedStation,
        ReferenceStation,
        AzimuthCorrection,
        Steiner
    }

    /// <summary>
    /// The values of a point, as the columns of the points grid.
    /// </summary>
    public enum PointProperties
    {
        Command,
        PtNum,
        HCR,
        VCR,
        SD,
        TgtHt,
        Label,
        Notes1,
        Notes2,
        X,
        Y,
        Z,
        Chainage,
        Offset,
        HzRadius,
        VertAlignLevel,
        HzDistToBMPoint,
        HtDiffToBMPoint,
        ThreeDDistToBMPoint,
        HtDiffBMModel,
        BMModelLevel,
        EastBMPoint,
        NorthBMPoint,
        LevelBMPoint
    }

    public enum BreakLineType
    {
        None,
        BreakLine
    }
}
