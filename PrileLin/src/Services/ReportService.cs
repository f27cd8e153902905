namespace PrileLin.Services {
    /// <summary>
    /// Paper sizes are names only; this enum carries no dimensions.
    /// </summary>
    public enum PaperSize {
        A0, A1, A2, A3, A4, A5, B5, Ledger, Legal, Letter
    }

    public enum ReportOrientation {
        Portrait, Landscape
    }

    public enum ReportType {
        Section, PointCloudSection, PointCloudTunnelSection, TunnelSection,

        // Names the plot code uses for the same reports: a point-cloud section is drawn as a
        // section, the two tunnel reports as a tunnel section.
        SectionTemplate = PointCloudSection,
        Tunnel = TunnelSection,
        TunnelTemplate = PointCloudTunnelSection
    }

    public enum ShowReportType {
        NoTables, ShowTables, ShowBars
    }

    public enum SettingsMode {
        All, Tunnel, Section
    }
}
