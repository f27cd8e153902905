/*
 * Holds the page, font, note and scaling options for a section report, and converts them to and
 * from the "Report" section of an INI file. A constructor either reads that section or falls back
 * to built-in defaults. The section can come from a file path or from an already-parsed key
 * collection. Reading goes through one getter per key, and each getter sets its property from the
 * stored text or, when the key is absent or unreadable, to that property's default.
 * CreateSectionForFile goes the other way and writes each property as text in the form the getters
 * parse. GetScaleForSection turns a section's bounds into horizontal and vertical drawing scales
 * using the scale options.
 */
using IniParser;
using IniParser.Model;
using IniParser.Parser;
using MigraDocCore.DocumentObjectModel;
using BELMETO.Models;
using PdfSharpCore.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrileLin.Settings
{
    /// <summary>
    /// Every property is assigned both in GetSettingsFromDefault and in GetSettingsFromSection, so
    /// no constructor leaves a property at its language default. A new property needs a line in
    /// both of those, in SetSections and in Copy, plus its own getter.
    /// </summary>
    public class SectionReportSettings
    {
        /// <summary>
        /// Each font is saved as one comma-separated value with seven fields: family name, size,
        /// bold flag, italic flag, then the red, green and blue colour bytes.
        /// </summary>
        public Font StringFont { get; set; }
        public Font ScaleFont { get; set; }
        public Font DataFont { get; set; }
        public Font TitleBlockFont { get; set; }

        /// <summary>
        /// These four flags are saved as "1" or "0". On load only "1" reads as true, and an absent
        /// key gives their default of true.
        /// </summary>
        public bool ShowString { get; set; }
        public bool ShowScale { get; set; }
        public bool ShowData { get; set; }
        public bool ShowTitleBlock { get; set; }

        /// <summary>
        /// Both enums are saved by name and matched back by exact name; an unknown name loads as A4
        /// or Portrait.
        /// </summary>
        public Services.PaperSize PaperSize { get; set; }
        public Services.ReportOrientation Orientation { get; set; }

        public bool ShowFooter { get; set; }
        public bool ShowHeader { get; set; }

        /// <summary>
        /// On load, a logo path whose file does not exist is replaced by an empty path.
        /// </summary>
        public string FooterLogoPath { get; set; }
        public string HeaderLogoPath { get; set; }

        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public string Title3 { get; set; }

        public Services.ReportType ReportType { get; set; }

        /// <summary>
        /// Grid counts, loaded with Convert.ToInt32 and defaulting to 1; they are not range-checked
        /// here, unlike the three mode fields.
        /// </summary>
        public int PlotsAcross { get; set; }
        public int PlotsDown { get; set; }

        /// <summary>
        /// Gaps default to 10 and are restored to 10 when the stored text is not a number.
        /// </summary>
        public double GapAcross { get; set; }
        public double GapDown { get; set; }

        public bool AlignmentAxisOnSection { get; set; }

        public bool ShowPlan { get; set; }
        public bool ShowResults { get; set; }

        public Services.ShowReportType ShowReportType { get; set; }

        /// <summary>
        /// Both lists start with ten entries: ten empty notes and ten None types. Loaded from a
        /// file, each list gets as many entries as its comma-separated value holds, and nothing
        /// here keeps the two counts equal.
        /// </summary>
        public List<string> Notes { get; set; }
        public List<Services.NoteType> NoteTypes { get; set; }

        /// <summary>
        /// Saved comma-joined under keys of the same names, except SelectedReportResults, which is
        /// stored under the key "SelectedResults".
        /// </summary>
        public List<string> SelectedColumns { get; set; }
        public List<string> SelectedReportResults { get; set; }
        public List<string> SelectedWriggleResults { get; set; }
        public List<string> SelectedOverbreakResults { get; set; }

        /// <summary>
        /// Margins are written to the file in points (XUnit.Point) and read back with
        /// XUnit.FromPoint, while the defaults are given in centimetres. For example, the default 1
        /// cm top margin is saved as about 28.35.
        /// </summary>
        public XUnit TopMargin { get; set; }
        public XUnit BottomMargin { get; set; }
        public XUnit LeftMargin { get; set; }
        public XUnit RightMargin { get; set; }

        /// <summary>
        /// A loaded value outside 0 to 2 is replaced by 1 in GetSectionDrawingMode.
        /// </summary>
        public int SectionDrawingMode { get; set; } // will be 0 combined, 1 design, 2 asbuilt

        /// <summary>
        /// Defaults to 0, which is also used when the stored text is not a number.
        /// </summary>
        public double CenterOffset { get; set; }

        /// <summary>
        /// GetScaleForSection treats 0 and 1 alike and uses the manual scales below only for 2. A
        /// loaded value outside 0 to 2 becomes 0.
        /// </summary>
        public int ScaleMode { get; set; }  // Will be 0 if Auto scale, 1 if UIAutoScale, and 2 if Manual
        /// <summary>
        /// Used unchanged as the output scales only when ScaleMode is 2; both default to 100.
        /// </summary>
        public double HorizontalScale { get; set; }
        public double VerticalScale { get; set; }

        /// <summary>
        /// In GetScaleForSection, 0 snaps the width and height scales separately, 1 snaps the width
        /// scale and derives the height scale from it, and 2 snaps the larger of the two for both
        /// axes. A loaded value outside 0 to 2 becomes 1.
        /// </summary>
        public int AutoScaleMode { get; set; } // will be 0 if preset amount, and 1 if like the others and 2 for uniform
        /// <summary>
        /// Read only in AutoScaleMode 1, where the vertical scale is the snapped horizontal scale
        /// times this factor. The default of 1 gives equal scales.
        /// </summary>
        public double AutoScaleXMulti { get; set; }

        /// <summary>
        /// Allowed scales that automatic scaling rounds up to. The lookup walks neighbouring pairs
        /// in list order, so it picks the next-higher entry only while the list is ascending, as
        /// the default list is.
        /// </summary>
        public List<Double> AutoScales { get; set; }

        // plot size
        public double PlotWidth { get; set; }
        /// <summary>
        /// GetScaleForSection divides the section's size by PlotWidth and PlotHeight. If either is
        /// 0 it returns without touching its outputs.
        /// </summary>
        public double PlotHeight { get; set; }

        public double MinOffset { get; set; }
        public double MaxOffset { get; set; }
        public double SweepDistance { get; set; }

        /// <summary>
        /// Defaults to false; on load only "1" gives true.
        /// </summary>
        public bool ShowClearances { get; set; }

        /// <summary>
        /// Copy also calls this constructor, then overwrites every property it just defaulted.
        /// </summary>
        public SectionReportSettings()
        {
            GetSettingsFromDefault();
        }
        
        /// <summary>
        /// Falls back to defaults in two cases, because GetSectionDataFromFile returns null for
        /// both: the file cannot be read or parsed, or it has no "Report" section.
        /// </summary>
        public SectionReportSettings(string filepath)
        {
            var section = GetSectionDataFromFile(filepath);

            if (section != null)
            {
                GetSettingsFromSection(section);
                return;
            }

            GetSettingsFromDefault();

            return;

        }

        /// <summary>
        /// A null collection gives the defaults. A non-null one, even an empty one, goes through
        /// the getters, which reach the same defaults key by key.
        /// </summary>
        public SectionReportSettings(KeyDataCollection section)
        {
            if (section != null)
            {
                GetSettingsFromSection(section);
                return;
            }
            GetSettingsFromDefault();
        }

        /// <summary>
        /// Uses the section name "Report", the one GetSectionDataFromFile looks for, so a file
        /// holding this section can be loaded by the path constructor. The fonts and lists must be
        /// non-null here, because SetSections reads their members.
        /// </summary>
        public SectionData CreateSectionForFile()
        {
            var result = new SectionData("Report");

            var result2 = new KeyDataCollection();

            SetSections(ref result2);
            result.Keys = result2;

            return result;
        }

        /// <summary>
        /// Any exception while reading or parsing is written to the console and turned into null,
        /// the same result as a file without a "Report" section, so the caller sees no exception.
        /// </summary>
        private KeyDataCollection GetSectionDataFromFile(string filepath)
        {
            try
            {
                var data = new IniDataParser().Parse(BELMETO.Models.Helpers.GetSaneIniFile(filepath));

                if (data.Sections.ContainsSection("Report"))
                {
                    return data.Sections["Report"];
                }
                return null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Writes each property in the exact text form its getter parses: flags as "1" or "0",
        /// enums by name, lists comma-joined, margins in points and other numbers with ToString.
        /// </summary>
        private void SetSections(ref KeyDataCollection section)
        {
            // The seven font fields go in the order GetStringFont reads them back. Any
            // "[FontFamily: Name=" prefix and every "]" are removed from the name first, so only
            // the family name is stored.
            section.AddKey("StringFont", StringFont.Name.Replace("[FontFamily: Name=", "").Replace("]", "") + "," + StringFont.Size + "," + (StringFont.Bold ? "1" : "0") + "," + (StringFont.Italic ? "1" : "0") + "," + StringFont.Color.R + "," + StringFont.Color.G + "," + StringFont.Color.B);
            section.AddKey("ScaleFont", ScaleFont.Name.Replace("[FontFamily: Name=", "").Replace("]", "") + "," + ScaleFont.Size + "," + (ScaleFont.Bold ? "1" : "0") + "," + (ScaleFont.Italic ? "1" : "0") + "," + ScaleFont.Color.R + "," + ScaleFont.Color.G + "," + ScaleFont.Color.B);
            section.AddKey("DataFont", DataFont.Name.Replace("[FontFamily: Name=", "").Replace("]", "") + "," + DataFont.Size + "," + (DataFont.Bold ? "1" : "0") + "," + (DataFont.Italic ? "1" : "0") + "," + DataFont.Color.R + "," + DataFont.Color.G + "," + DataFont.Color.B);
            section.AddKey("TitleBlockFont", TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", "") + "," + TitleBlockFont.Size + "," + (TitleBlockFont.Bold ? "1" : "0") + "," + (TitleBlockFont.Italic ? "1" : "0") + "," + TitleBlockFont.Color.R + "," + TitleBlockFont.Color.G + "," + TitleBlockFont.Color.B);
            section.AddKey("ShowString", ShowString ? "1" : "0");
            section.AddKey("ShowScale", ShowScale ? "1" : "0");
            section.AddKey("ShowData", ShowData ? "1" : "0");
            section.AddKey("ShowTitleBlock", ShowTitleBlock ? "1" : "0");
            section.AddKey("PaperSize", PaperSize.ToString());
            section.AddKey("Orientation", Orientation.ToString());
            section.AddKey("ShowFooter", ShowFooter ? "1" : "0");
            section.AddKey("ShowHeader", ShowHeader ? "1" : "0");
            section.AddKey("FooterLogoPath", FooterLogoPath);
            section.AddKey("HeaderLogoPath", HeaderLogoPath);
            section.AddKey("Title1", Title1);
            section.AddKey("Title2", Title2);
            section.AddKey("Title3", Title3);
            section.AddKey("ReportType", ReportType.ToString());
            section.AddKey("PlotsAcross", PlotsAcross.ToString());
            section.AddKey("PlotsDown", PlotsDown.ToString());
            section.AddKey("GapAcross", GapAcross.ToString());
            section.AddKey("GapDown", GapDown.ToString());
            section.AddKey("AlignmentAxisOnSection", AlignmentAxisOnSection ? "1" : "0");
            section.AddKey("ShowPlan", ShowPlan ? "1" : "0");
            section.AddKey("ShowResults", ShowResults ? "1" : "0");
            section.AddKey("ShowReportType", ShowReportType.ToString());
            

            // Joins a list with commas and no trailing comma: ["a", "b", "c"] gives "a,b,c", and
            // an empty list gives an empty value. sendMe is reset after each key so the next list
            // starts empty.
            string sendMe = "";
            for (int i = 0; i < Notes.Count; i++)
            {
                if (i != 0)
                {
                    sendMe += "," + Notes[i];
                }
                else
                {
                    sendMe += Notes[i];
                }
            }
            section.AddKey("Notes", sendMe);
            sendMe = "";

            for (int i = 0; i < NoteTypes.Count; i++)
            {
                if (i != 0)
                {
                    sendMe += "," + NoteTypes[i].ToString();
                }
                else
                {
                    sendMe += NoteTypes[i].ToString();
                }
            }
            section.AddKey("NoteTypes", sendMe);
            sendMe = "";

            for (int i = 0; i < SelectedColumns.Count; i++)
            {
                if (i != 0)
                {
                    sendMe += "," + SelectedColumns[i];
                }
                else
                {
                    sendMe += SelectedColumns[i];
                }
            }
            section.AddKey("SelectedColumns", sendMe);
            sendMe = "";

            for (int i = 0; i < SelectedReportResults.Count; i++)
            {
                if (i != 0)
                {
                    sendMe += "," + SelectedReportResults[i];
                }
                else
                {
                    sendMe += SelectedReportResults[i];
                }
            }
            // The key "SelectedResults" is the one GetSelectedResults reads, not the property's
            // own name.
            section.AddKey("SelectedResults", sendMe);
            sendMe = "";

            for (int i = 0; i < SelectedWriggleResults.Count; i++)
            {
                if (i != 0)
                {
                    sendMe += "," + SelectedWriggleResults[i];
                }
                else
                {
                    sendMe += SelectedWriggleResults[i];
                }
            }
            section.AddKey("SelectedWriggleResults", sendMe);
            sendMe = "";

            for (int i = 0; i < SelectedOverbreakResults.Count; i++)
            {
                if (i != 0)
                {
                    sendMe += "," + SelectedOverbreakResults[i];
                }
                else
                {
                    sendMe += SelectedOverbreakResults[i];
                }
            }
            section.AddKey("SelectedOverbreakResults", sendMe);
            sendMe = "";

            // Margins are stored as point values to match XUnit.FromPoint in the margin getters.
            section.AddKey("TopMargin", TopMargin.Point.ToString());
            section.AddKey("BottomMargin", BottomMargin.Point.ToString());
            section.AddKey("LeftMargin", LeftMargin.Point.ToString());
            section.AddKey("RightMargin", RightMargin.Point.ToString());
            section.AddKey("SectionDrawingMode", SectionDrawingMode.ToString());
            section.AddKey("CenterOffset", CenterOffset.ToString());
            section.AddKey("ScaleMode", ScaleMode.ToString());
            section.AddKey("HorizontalScale", HorizontalScale.ToString());
            section.AddKey("VerticalScale", VerticalScale.ToString());
            section.AddKey("AutoScaleMode", AutoScaleMode.ToString());
            section.AddKey("AutoScaleXMulti", AutoScaleXMulti.ToString());

            
            for (int i = 0; i < AutoScales.Count; i++)
            {
                if (i != 0)
                {
                    sendMe += "," + AutoScales[i].ToString();
                }
                else
                {
                    sendMe += AutoScales[i].ToString();
                }
            }
            section.AddKey("AutoScales", sendMe);
            sendMe = "";

            section.AddKey("PlotWidth", PlotWidth.ToString());
            section.AddKey("PlotHeight", PlotHeight.ToString());
            section.AddKey("MinOffset", MinOffset.ToString());
            section.AddKey("MaxOffset", MaxOffset.ToString());
            section.AddKey("SweepDistance", SweepDistance.ToString());
            section.AddKey("ShowClearances", ShowClearances ? "1" : "0");
        }

        /// <summary>
        /// Each getter catches its own errors and sets its property in every branch. A bad or
        /// absent key therefore resets only that property to its default, and the calls do not
        /// depend on one another's order.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section)
        {
            GetStringFont(section);
            GetScaleFont(section);
            GetDataFont(section);
            GetTitleBlockFont(section);
            GetShowString(section);
            GetShowScale(section);
            GetShowData(section);
            GetShowTitleBlock(section);
            GetPaperSize(section);
            GetOrientation(section);
            GetShowFooter(section);
            GetShowHeader(section);
            GetFooterLogoPath(section);
            GetHeaderLogoPath(section);
            GetTitle1(section);
            GetTitle2(section);
            GetTitle3(section);
            GetReportType(section);
            GetPlotsAcross(section);
            GetPlotsDown(section);
            GetGapAcross(section);
            GetGapDown(section);
            GetAlignmentAxisOnSection(section);
            GetShowPlan(section);
            GetShowResults(section);
            GetShowReportType(section);

            GetNotes(section);
            GetNoteTypes(section);

            GetSelectedColumns(section);
            GetSelectedResults(section);
            GetSelectedWriggleResults(section);
            GetSelectedOverbreakResults(section);

            GetTopMargin(section);
            GetBottomMargin(section);
            GetLeftMargin(section);
            GetRightMargin(section);

            GetSectionDrawingMode(section);

            GetCenterOffset(section);
            GetScaleMode(section);
            GetHorizontalScale(section);
            GetVerticalScale(section);

            GetAutoScaleMode(section);
            GetAutoScaleXMulti(section);
            GetAutoScales(section);

            GetPlotWidth(section);
            GetPlotHeight(section);

            GetMinOffset(section);
            GetMaxOffset(section);
            GetSweepDistance(section);
            GetShowClearances(section);
        }

        /// <summary>
        /// The same default values appear again in each getter's absent-key and catch branches. A
        /// changed default must be changed in both places for a fresh object and a file without the
        /// key to agree.
        /// </summary>
        private void GetSettingsFromDefault()
        {
            StringFont = new Font("Arial", 8d) { Color = Colors.Black };
            ScaleFont = new Font("Arial", 10d) { Color = Colors.Black };
            DataFont = new Font("Arial", 4d) { Color = Colors.Black };
            TitleBlockFont = new Font("Arial", 6d) { Color = Colors.Black };
            ShowString = true;
            ShowScale = true;
            ShowData = true;
            ShowTitleBlock = true;
            PaperSize = Services.PaperSize.A4;
            Orientation = Services.ReportOrientation.Portrait;
            ShowFooter = true;
            ShowHeader = true;
            FooterLogoPath = "";
            HeaderLogoPath = "";
            Title1 = "";
            Title2 = "";
            Title3 = "";
            ReportType = Services.ReportType.Section;
            PlotsAcross = 1;
            PlotsDown = 1;
            GapAcross = 10;
            GapDown = 10;
            AlignmentAxisOnSection = false;
            ShowPlan = false;
            ShowResults = false;
            ShowReportType = Services.ShowReportType.NoTables;

            // Ten empty notes and ten None types, the same counts the Notes and NoteTypes getters
            // fall back to.
            Notes = new List<string> { "", "", "", "", "", "", "", "", "", "" };
            NoteTypes = new List<Services.NoteType> { Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None };
            SelectedColumns = new List<string>();
            SelectedReportResults = new List<string>();
            SelectedWriggleResults = new List<string>();
            SelectedOverbreakResults = new List<string>();

            // Margin defaults in centimetres; SetSections later writes them as points.
            TopMargin = XUnit.FromCentimeter(1);
            BottomMargin = XUnit.FromCentimeter(1);
            LeftMargin = XUnit.FromCentimeter(2.5);
            RightMargin = XUnit.FromCentimeter(2.5);

            // Drawing mode 1, scale mode 0, auto-scale mode 1 and a multiplier of 1 together mean
            // a fresh object scales automatically with equal horizontal and vertical scales.
            SectionDrawingMode = 1;

            CenterOffset = 0;
            ScaleMode = 0;

            HorizontalScale = 100;
            VerticalScale = 100;

            AutoScaleMode = 1;
            AutoScaleXMulti = 1;
            AutoScales = new List<double>();

            // Ascending list from 0.1 to 9000000, the same list GetAutoScales falls back to.
            AutoScales = (new double[] { 0.1, 0.2, 0.5, .75, 1, 2, 4, 10, 12.5, 20, 25, 40, 50, 100, 125, 150, 200, 250, 400, 500, 750, 800, 1000, 1250, 2000, 2500, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 20000, 25000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 200000, 250000, 300000, 400000, 600000, 700000, 800000, 900000, 1000000, 2000000, 2500000, 3000000, 4000000, 5000000, 6000000, 7000000, 8000000, 9000000 }).ToList();

            PlotWidth = 0.159294432746039;
            PlotHeight = 0.20709969736735;

            MinOffset = -10;
            MaxOffset = 10;

            SweepDistance = 0.2;

            ShowClearances = false;
        }

        /// <summary>
        /// Lists are duplicated with ToList, so editing a copy's lists leaves this object's lists
        /// unchanged. The four Font objects are shared between the copy and this object, so
        /// changing a font's properties in place affects both.
        /// </summary>
        public SectionReportSettings Copy()
        {
            var result = new SectionReportSettings()
            {
                StringFont = StringFont,
                ScaleFont = ScaleFont,
                DataFont = DataFont,
                TitleBlockFont = TitleBlockFont,
                ShowString = ShowString,
                ShowScale = ShowScale,
                ShowData = ShowData,
                ShowTitleBlock = ShowTitleBlock,
                PaperSize = PaperSize,
                Orientation = Orientation,
                ShowFooter = ShowFooter,
                ShowHeader = ShowHeader,
                FooterLogoPath = FooterLogoPath,
                HeaderLogoPath = HeaderLogoPath,
                Title1 = Title1,
                Title2 = Title2,
                Title3 = Title3,
                ReportType = ReportType,
                PlotsAcross = PlotsAcross,
                PlotsDown = PlotsDown,
                GapAcross = GapAcross,
                GapDown = GapDown,
                AlignmentAxisOnSection = AlignmentAxisOnSection,
                ShowPlan = ShowPlan,
                ShowResults = ShowResults,
                ShowReportType = ShowReportType,
                Notes = Notes.ToList(),
                NoteTypes = NoteTypes.ToList(),
                SelectedColumns = SelectedColumns.ToList(),
                SelectedReportResults = SelectedReportResults.ToList(),
                SelectedWriggleResults = SelectedWriggleResults.ToList(),
                SelectedOverbreakResults = SelectedOverbreakResults.ToList(),
                TopMargin = TopMargin,
                BottomMargin = BottomMargin,
                LeftMargin = LeftMargin,
                RightMargin = RightMargin,
                SectionDrawingMode = SectionDrawingMode,
                CenterOffset = CenterOffset,
                ScaleMode = ScaleMode,
                HorizontalScale = HorizontalScale,
                VerticalScale = VerticalScale,
                AutoScaleMode = AutoScaleMode,
                AutoScaleXMulti = AutoScaleXMulti,
                AutoScales = AutoScales.ToList(),
                PlotWidth = PlotWidth,
                PlotHeight = PlotHeight,
                MinOffset = MinOffset,
                MaxOffset = MaxOffset,
                SweepDistance = SweepDistance,
                ShowClearances = ShowClearances,
            };

            return result;
        }

        #region Get Keys

        /// <summary>
        /// Parses seven comma-separated fields into the font; only "1" sets bold or italic. Fewer
        /// fields, a size that is not a number, or a colour part outside 0 to 255 throws, and the
        /// catch gives the default Arial 8 in black.
        /// </summary>
        private void GetStringFont(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("StringFont"))
                {
                    var spl = section["StringFont"].Split(',');
                    StringFont = new Font(spl[0], Convert.ToSingle(spl[1]))
                    {
                        Bold = (spl[2] == "1"),
                        Italic = (spl[3] == "1"),
                        Color = new Color(Convert.ToByte(spl[4]), Convert.ToByte(spl[5]), Convert.ToByte(spl[6]))
                    };
                }
                else { StringFont = new Font("Arial", 8d) { Color = Colors.Black }; }
            }
            catch { StringFont = new Font("Arial", 8d) { Color = Colors.Black }; }
        }

        /// <summary>
        /// Same format and fallbacks as GetStringFont, with Arial 10 in black as the default.
        /// </summary>
        private void GetScaleFont(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ScaleFont"))
                {
                    var spl = section["ScaleFont"].Split(',');
                    ScaleFont = new Font(spl[0], Convert.ToSingle(spl[1]))
                    {
                        Bold = (spl[2] == "1"),
                        Italic = (spl[3] == "1"),
                        Color = new Color(Convert.ToByte(spl[4]), Convert.ToByte(spl[5]), Convert.ToByte(spl[6]))
                    };
                }
                else { ScaleFont = new Font("Arial", 10d) { Color = Colors.Black }; }
            }
            catch { ScaleFont = new Font("Arial", 10d) { Color = Colors.Black }; }
        }

        /// <summary>
        /// Same format and fallbacks as GetStringFont, with Arial 4 in black as the default.
        /// </summary>
        private void GetDataFont(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("DataFont"))
                {
                    var spl = section["DataFont"].Split(',');
                    DataFont = new Font(spl[0], Convert.ToSingle(spl[1]))
                    {
                        Bold = (spl[2] == "1"),
                        Italic = (spl[3] == "1"),
                        Color = new Color(Convert.ToByte(spl[4]), Convert.ToByte(spl[5]), Convert.ToByte(spl[6]))
                    };
                }
                else { DataFont = new Font("Arial", 4d) { Color = Colors.Black }; }
            }
            catch { DataFont = new Font("Arial", 4d) { Color = Colors.Black }; }
        }

        /// <summary>
        /// Same format and fallbacks as GetStringFont, with Arial 6 in black as the default.
        /// </summary>
        private void GetTitleBlockFont(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("TitleBlockFont"))
                {
                    var spl = section["TitleBlockFont"].Split(',');
                    TitleBlockFont = new Font(spl[0], Convert.ToSingle(spl[1]))
                    {
                        Bold = (spl[2] == "1"),
                        Italic = (spl[3] == "1"),
                        Color = new Color(Convert.ToByte(spl[4]), Convert.ToByte(spl[5]), Convert.ToByte(spl[6]))
                    };
                }
                else { TitleBlockFont = new Font("Arial", 6d) { Color = Colors.Black }; }
            }
            catch { TitleBlockFont = new Font("Arial", 6d) { Color = Colors.Black }; }
        }

        /// <summary>
        /// Only the exact text "1" gives true; "0", "true" or any other text gives false. Only an
        /// absent key keeps the default of true.
        /// </summary>
        private void GetShowString(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowString")) { ShowString = (section["ShowString"] == "1"); }
                else { ShowString = true; }
            }
            catch { ShowString = true; }
        }

        /// <summary>
        /// Same rule as GetShowString: only "1" is true, and an absent key gives true.
        /// </summary>
        private void GetShowScale(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowScale")) { ShowScale = (section["ShowScale"] == "1"); }
                else { ShowScale = true; }
            }
            catch { ShowScale = true; }
        }

        /// <summary>
        /// Same rule as GetShowString: only "1" is true, and an absent key gives true.
        /// </summary>
        private void GetShowData(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowData")) { ShowData = (section["ShowData"] == "1"); }
                else { ShowData = true; }
            }
            catch { ShowData = true; }
        }

        /// <summary>
        /// Same rule as GetShowString: only "1" is true, and an absent key gives true.
        /// </summary>
        private void GetShowTitleBlock(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowTitleBlock")) { ShowTitleBlock = (section["ShowTitleBlock"] == "1"); }
                else { ShowTitleBlock = true; }
            }
            catch { ShowTitleBlock = true; }
        }

        /// <summary>
        /// Matches the enum names SetSections writes. The string switch is case-sensitive, so "a4"
        /// or any unknown name gives A4, the same as an absent key.
        /// </summary>
        private void GetPaperSize(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PaperSize"))
                {
                    switch (section["PaperSize"])
                    {
                        case "A0":
                            PaperSize = Services.PaperSize.A0;
                            break;
                        case "A1":
                            PaperSize = Services.PaperSize.A1;
                            break;
                        case "A2":
                            PaperSize = Services.PaperSize.A2;
                            break;
                        case "A3":
                            PaperSize = Services.PaperSize.A3;
                            break;
                        case "A4":
                            PaperSize = Services.PaperSize.A4;
                            break;
                        case "A5":
                            PaperSize = Services.PaperSize.A5;
                            break;
                        case "B5":
                            PaperSize = Services.PaperSize.B5;
                            break;
                        case "Letter":
                            PaperSize = Services.PaperSize.Letter;
                            break;
                        case "Legal":
                            PaperSize = Services.PaperSize.Legal;
                            break;
                        case "Ledger":
                            PaperSize = Services.PaperSize.Ledger;
                            break;
                        default:
                            PaperSize = Services.PaperSize.A4;
                            break;
                    }
                }
                else { PaperSize = Services.PaperSize.A4; }
            }
            catch { PaperSize = Services.PaperSize.A4; }
        }

        /// <summary>
        /// Accepts only the exact names "Portrait" and "Landscape"; anything else gives Portrait.
        /// </summary>
        private void GetOrientation(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Orientation"))
                {
                    switch (section["Orientation"])
                    {
                        case "Portrait":
                            Orientation = Services.ReportOrientation.Portrait;
                            break;
                        case "Landscape":
                            Orientation = Services.ReportOrientation.Landscape;
                            break;
                        default:
                            Orientation = Services.ReportOrientation.Portrait;
                            break;
                    }
                }
                else { Orientation = Services.ReportOrientation.Portrait; }
            }
            catch { Orientation = Services.ReportOrientation.Portrait; }
        }

        /// <summary>
        /// Only "1" gives true; an absent key gives true.
        /// </summary>
        private void GetShowFooter(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowFooter")) { ShowFooter = (section["ShowFooter"] == "1"); }
                else { ShowFooter = true; }
            }
            catch { ShowFooter = true; }
        }

        /// <summary>
        /// Only "1" gives true; an absent key gives true.
        /// </summary>
        private void GetShowHeader(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowHeader")) { ShowHeader = (section["ShowHeader"] == "1"); }
                else { ShowHeader = true; }
            }
            catch { ShowHeader = true; }
        }

        /// <summary>
        /// A stored path whose file no longer exists is cleared at load time, so a later save
        /// writes it as empty.
        /// </summary>
        private void GetFooterLogoPath(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("FooterLogoPath"))
                {
                    FooterLogoPath = section["FooterLogoPath"];
                    if (!System.IO.File.Exists(FooterLogoPath))
                    {
                        FooterLogoPath = "";
                    }
                }
                else { FooterLogoPath = ""; }
            }
            catch { FooterLogoPath = ""; }
        }

        /// <summary>
        /// Same check as GetFooterLogoPath: the path is kept only if File.Exists finds the file.
        /// </summary>
        private void GetHeaderLogoPath(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("HeaderLogoPath"))
                {
                    HeaderLogoPath = section["HeaderLogoPath"];
                    if (!System.IO.File.Exists(HeaderLogoPath))
                    {
                        HeaderLogoPath = "";
                    }
                }
                else { HeaderLogoPath = ""; }
            }
            catch { HeaderLogoPath = ""; }
        }

        /// <summary>
        /// Titles are taken verbatim, with an empty title when the key is absent.
        /// </summary>
        private void GetTitle1(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Title1")) { Title1 = section["Title1"]; }
                else { Title1 = ""; }
            }
            catch { Title1 = ""; }
        }

        private void GetTitle2(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Title2")) { Title2 = section["Title2"]; }
                else { Title2 = ""; }
            }
            catch { Title2 = ""; }
        }

        private void GetTitle3(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Title3")) { Title3 = section["Title3"]; }
                else { Title3 = ""; }
            }
            catch { Title3 = ""; }
        }

        /// <summary>
        /// Every stored value, recognised or not, leads to Section, the only report type this
        /// method sets.
        /// </summary>
        private void GetReportType(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ReportType"))
                {
                    switch (section["ReportType"])
                    {
                        case "Section":
                            ReportType = Services.ReportType.Section;
                            break;
                        default:
                            ReportType = Services.ReportType.Section;
                            break;
                    }
                }
                else { ReportType = Services.ReportType.Section; }
            }
            catch { ReportType = Services.ReportType.Section; }
        }

        /// <summary>
        /// Convert.ToInt32 throws on text such as "2.5" or "two", and the catch sets 1.
        /// </summary>
        private void GetPlotsAcross(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PlotsAcross")) { PlotsAcross = Convert.ToInt32(section["PlotsAcross"]); }
                else { PlotsAcross = 1; }
            }
            catch { PlotsAcross = 1; }
        }

        /// <summary>
        /// Same parsing and fallback of 1 as GetPlotsAcross.
        /// </summary>
        private void GetPlotsDown(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PlotsDown")) { PlotsDown = Convert.ToInt32(section["PlotsDown"]); }
                else { PlotsDown = 1; }
            }
            catch { PlotsDown = 1; }
        }

        private void GetGapAcross(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("GapAcross")) { GapAcross = Convert.ToDouble(section["GapAcross"]); }
                else { GapAcross = 10; }
            }
            catch { GapAcross = 10; }
        }

        private void GetGapDown(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("GapDown")) { GapDown = Convert.ToDouble(section["GapDown"]); }
                else { GapDown = 10; }
            }
            catch { GapDown = 10; }
        }

        /// <summary>
        /// Only "1" gives true; an absent or other value gives false.
        /// </summary>
        private void GetAlignmentAxisOnSection(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("AlignmentAxisOnSection")) { AlignmentAxisOnSection = (section["AlignmentAxisOnSection"] == "1"); }
                else { AlignmentAxisOnSection = false; }
            }
            catch { AlignmentAxisOnSection = false; }
        }

        /// <summary>
        /// Only "1" gives true; an absent or other value gives false.
        /// </summary>
        private void GetShowPlan(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowPlan")) { ShowPlan = (section["ShowPlan"] == "1"); }
                else { ShowPlan = false; }
            }
            catch { ShowPlan = false; }
        }

        /// <summary>
        /// Only "1" gives true; an absent or other value gives false.
        /// </summary>
        private void GetShowResults(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowResults")) { ShowResults = (section["ShowResults"] == "1"); }
                else { ShowResults = false; }
            }
            catch { ShowResults = false; }
        }

        /// <summary>
        /// Accepts the three names exactly as ToString writes them; anything else gives NoTables.
        /// </summary>
        private void GetShowReportType(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowReportType"))
                {
                    switch (section["ShowReportType"])
                    {
                        case "NoTables":
                            ShowReportType = Services.ShowReportType.NoTables;
                            break;
                        case "ShowTables":
                            ShowReportType = Services.ShowReportType.ShowTables;
                            break;
                        case "ShowBars":
                            ShowReportType = Services.ShowReportType.ShowBars;
                            break;
                        default:
                            ShowReportType = Services.ShowReportType.NoTables;
                            break;
                    }
                }
                else { ShowReportType = Services.ShowReportType.NoTables; }
            }
            catch { ShowReportType = Services.ShowReportType.NoTables; }
        }

        /// <summary>
        /// Splits on commas without trimming, so the count comes from the stored text. For example,
        /// "a,,b" gives three notes with an empty middle one, and an empty value gives one empty
        /// note rather than ten.
        /// </summary>
        private void GetNotes(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Notes"))
                {
                    var spl = section["Notes"].Split(',');
                    Notes = spl.ToList();
                }
                else
                {
                    Notes = new List<string> { "", "", "", "", "", "", "", "", "", "" };
                }
            }
            catch
            {
                Notes = new List<string> { "", "", "", "", "", "", "", "", "", "" };
            }
        }

        /// <summary>
        /// Builds one type per comma-separated item. The names listed are recognised in any case,
        /// and anything else, including an empty item, becomes None, so the count always equals
        /// the number of items.
        /// </summary>
        private void GetNoteTypes(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("NoteTypes"))
                {
                    var spl = section["NoteTypes"].Split(',');
                    NoteTypes = new List<Services.NoteType>();
                    foreach (var nt in spl)
                    {
                        // Save writes the names as NoteType.ToString gives them ("OriginEast").
                        switch (nt.ToUpperInvariant())
                        {
                            case "NONE":
                                NoteTypes.Add(Services.NoteType.None);
                                break;
                            case "NOTE":
                                NoteTypes.Add(Services.NoteType.Note);
                                break;
                            case "ORIGINEAST":
                                NoteTypes.Add(Services.NoteType.OriginEast);
                                break;
                            case "ORIGINNORTH":
                                NoteTypes.Add(Services.NoteType.OriginNorth);
                                break;
                            case "VIEWDIRECTION":
                                NoteTypes.Add(Services.NoteType.ViewDirection);
                                break;
                            default:
                                NoteTypes.Add(Services.NoteType.None);
                                break;
                        }
                    }
                }
                else
                {
                    // Without the key, this gives the same ten None entries as the defaults, and
                    // the catch below does the same.
                    NoteTypes = new List<Services.NoteType> { Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None };
                }
            }
            catch
            {
                NoteTypes = new List<Services.NoteType> { Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None, Services.NoteType.None };
            }
        }

        /// <summary>
        /// A value without a comma becomes a one-item list, so an empty stored value gives a list
        /// holding one empty string rather than an empty list. With commas, items are kept in order
        /// and untrimmed.
        /// </summary>
        private void GetSelectedColumns(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelectedColumns"))
                {
                    var spl = section["SelectedColumns"];
                    if (spl.Contains(","))
                    {
                        SelectedColumns = spl.Split(',').ToList();
                    }
                    else
                    {
                        SelectedColumns = new List<string> { spl };
                    }
                }
                else
                {
                    SelectedColumns = new List<string>();
                }
            }
            catch
            {
                SelectedColumns = new List<string>();
            }
        }

        /// <summary>
        /// Reads the "SelectedResults" key into SelectedReportResults, with the same splitting and
        /// one-item handling as GetSelectedColumns.
        /// </summary>
        private void GetSelectedResults(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelectedResults"))
                {
                    var spl = section["SelectedResults"];
                    if (spl.Contains(","))
                    {
                        SelectedReportResults = spl.Split(',').ToList();
                    }
                    else
                    {
                        SelectedReportResults = new List<string> { spl };
                    }
                }
                else
                {
                    SelectedReportResults = new List<string>();
                }
            }
            catch
            {
                SelectedReportResults = new List<string>();
            }
        }

        /// <summary>
        /// Same splitting and one-item handling as GetSelectedColumns.
        /// </summary>
        private void GetSelectedWriggleResults(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelectedWriggleResults"))
                {
                    var spl = section["SelectedWriggleResults"];
                    if (spl.Contains(","))
                    {
                        SelectedWriggleResults = spl.Split(',').ToList();
                    }
                    else
                    {
                        SelectedWriggleResults = new List<string> { spl };
                    }
                }
                else
                {
                    SelectedWriggleResults = new List<string>();
                }
            }
            catch
            {
                SelectedWriggleResults = new List<string>();
            }
        }

        /// <summary>
        /// Same splitting and one-item handling as GetSelectedColumns.
        /// </summary>
        private void GetSelectedOverbreakResults(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelectedOverbreakResults"))
                {
                    var spl = section["SelectedOverbreakResults"];
                    if (spl.Contains(","))
                    {
                        SelectedOverbreakResults = spl.Split(',').ToList();
                    }
                    else
                    {
                        SelectedOverbreakResults = new List<string> { spl };
                    }
                }
                else // if the key doesn't exist
                {
                    SelectedOverbreakResults = new List<string>();
                }
            }
            catch
            {
                SelectedOverbreakResults = new List<string>();
            }
        }

        /// <summary>
        /// Stored numbers are points, matching SetSections, while the fallbacks are in centimetres.
        /// A stored 28.35 gives about 1 cm.
        /// </summary>
        private void GetTopMargin(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("TopMargin"))
                {
                    TopMargin = XUnit.FromPoint(Convert.ToDouble(section["TopMargin"]));
                }
                else { TopMargin = XUnit.FromCentimeter(1); }
            }
            catch { TopMargin = XUnit.FromCentimeter(1); }
        }

        /// <summary>
        /// Points from the file; 1 cm when the key is absent or not a number.
        /// </summary>
        private void GetBottomMargin(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("BottomMargin"))
                {
                    BottomMargin = XUnit.FromPoint(Convert.ToDouble(section["BottomMargin"]));
                }
                else { BottomMargin = XUnit.FromCentimeter(1); }
            }
            catch { BottomMargin = XUnit.FromCentimeter(1); }
        }

        /// <summary>
        /// Points from the file; 2.5 cm when the key is absent or not a number.
        /// </summary>
        private void GetLeftMargin(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("LeftMargin"))
                {
                    LeftMargin = XUnit.FromPoint(Convert.ToDouble(section["LeftMargin"]));
                }
                else { LeftMargin = XUnit.FromCentimeter(2.5); }
            }
            catch { LeftMargin = XUnit.FromCentimeter(2.5); }
        }

        /// <summary>
        /// Points from the file; 2.5 cm when the key is absent or not a number.
        /// </summary>
        private void GetRightMargin(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("RightMargin"))
                {
                    RightMargin = XUnit.FromPoint(Convert.ToDouble(section["RightMargin"]));
                }
                else { RightMargin = XUnit.FromCentimeter(2.5); }
            }
            catch { RightMargin = XUnit.FromCentimeter(2.5); }
        }

        /// <summary>
        /// The range check runs after both branches, so a stored 5 or -1 becomes 1, and so does
        /// text that is not an integer.
        /// </summary>
        private void GetSectionDrawingMode(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SectionDrawingMode"))
                {
                    SectionDrawingMode = Convert.ToInt32(section["SectionDrawingMode"]);
                }
                else { SectionDrawingMode = 1; }

                if (SectionDrawingMode > 2 || SectionDrawingMode < 0)
                {
                    SectionDrawingMode = 1;
                }
            }
            catch { SectionDrawingMode = 1; }
        }

        private void GetCenterOffset(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("CenterOffset"))
                {
                    CenterOffset = Convert.ToDouble(section["CenterOffset"]);
                }
                else { CenterOffset = 0; }
            }
            catch { CenterOffset = 0; }
        }

        /// <summary>
        /// A stored 3 or -1 becomes 0 through the range check, and text that is not an integer
        /// becomes 0 through the catch.
        /// </summary>
        private void GetScaleMode(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ScaleMode"))
                {
                    ScaleMode = Convert.ToInt32(section["ScaleMode"]);
                }
                else { ScaleMode = 0; }

                if (ScaleMode > 2 || ScaleMode < 0)
                {
                    ScaleMode = 0;
                }
            }
            catch { ScaleMode = 0; }
        }

        /// <summary>
        /// No range check; the value is used only when ScaleMode is 2. Falls back to 100.
        /// </summary>
        private void GetHorizontalScale(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("HorizontalScale"))
                {
                    HorizontalScale = Convert.ToDouble(section["HorizontalScale"]);
                }
                else { HorizontalScale = 100; }
            }
            catch { HorizontalScale = 100; }
        }

        /// <summary>
        /// No range check; the value is used only when ScaleMode is 2. Falls back to 100.
        /// </summary>
        private void GetVerticalScale(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("VerticalScale"))
                {
                    VerticalScale = Convert.ToDouble(section["VerticalScale"]);
                }
                else { VerticalScale = 100; }
            }
            catch { VerticalScale = 100; }
        }

        /// <summary>
        /// Values outside 0 to 2 become 1, the same as an absent key.
        /// </summary>
        private void GetAutoScaleMode(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("AutoScaleMode"))
                {
                    AutoScaleMode = Convert.ToInt32(section["AutoScaleMode"]);
                }
                else { AutoScaleMode = 1; }

                if (AutoScaleMode > 2 || AutoScaleMode < 0)
                {
                    AutoScaleMode = 1;
                }
            }
            catch { AutoScaleMode = 1; }
        }

        /// <summary>
        /// Defaults to 1. A stored 2 makes the vertical scale twice the snapped horizontal scale in
        /// AutoScaleMode 1.
        /// </summary>
        private void GetAutoScaleXMulti(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("AutoScaleXMulti"))
                {
                    AutoScaleXMulti = Convert.ToDouble(section["AutoScaleXMulti"]);
                }
                else { AutoScaleXMulti = 1; }
            }
            catch { AutoScaleXMulti = 1; }
        }

        /// <summary>
        /// Starts from an empty list and adds each converted item in file order, without sorting.
        /// If any item fails to convert, the catch replaces the whole list with the default,
        /// discarding entries already read.
        /// </summary>
        private void GetAutoScales(KeyDataCollection section)
        {
            try
            {
                AutoScales = new List<double>();

                if (section.ContainsKey("AutoScales"))
                {
                    var values = section["AutoScales"].Split(',');

                    foreach (string value in values)
                    {
                        AutoScales.Add(Convert.ToDouble(value));
                    }
                }
                else
                {
                    AutoScales = (new double[] { 0.1, 0.2, 0.5, .75, 1, 2, 4, 10, 12.5, 20, 25, 40, 50, 100, 125, 150, 200, 250, 400, 500, 750, 800, 1000, 1250, 2000, 2500, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 20000, 25000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 200000, 250000, 300000, 400000, 600000, 700000, 800000, 900000, 1000000, 2000000, 2500000, 3000000, 4000000, 5000000, 6000000, 7000000, 8000000, 9000000 }).ToList();
                }
            }
            catch
            {
                AutoScales = (new double[] { 0.1, 0.2, 0.5, .75, 1, 2, 4, 10, 12.5, 20, 25, 40, 50, 100, 125, 150, 200, 250, 400, 500, 750, 800, 1000, 1250, 2000, 2500, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 20000, 25000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 200000, 250000, 300000, 400000, 600000, 700000, 800000, 900000, 1000000, 2000000, 2500000, 3000000, 4000000, 5000000, 6000000, 7000000, 8000000, 9000000 }).ToList();
            }
        }

        /// <summary>
        /// A stored 0 is kept, and GetScaleForSection then returns without setting its outputs.
        /// </summary>
        private void GetPlotWidth(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PlotWidth"))
                {
                    PlotWidth = Convert.ToDouble(section["PlotWidth"]);
                }
                else { PlotWidth = 0.159294432746039; }
            }
            catch { PlotWidth = 0.159294432746039; }
        }

        /// <summary>
        /// Same as PlotWidth: a stored 0 makes GetScaleForSection return early.
        /// </summary>
        private void GetPlotHeight(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PlotHeight"))
                {
                    PlotHeight = Convert.ToDouble(section["PlotHeight"]);
                }
                else { PlotHeight = 0.20709969736735; }
            }
            catch { PlotHeight = 0.20709969736735; }
        }

        /// <summary>
        /// Falls back to -10 when the key is absent or not a number.
        /// </summary>
        private void GetMinOffset(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("MinOffset"))
                {
                    MinOffset = Convert.ToDouble(section["MinOffset"]);
                }
                else { MinOffset = -10; }
            }
            catch { MinOffset = -10; }
        }

        /// <summary>
        /// Falls back to 10 when the key is absent or not a number.
        /// </summary>
        private void GetMaxOffset(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("MaxOffset"))
                {
                    MaxOffset = Convert.ToDouble(section["MaxOffset"]);
                }
                else { MaxOffset = 10; }
            }
            catch { MaxOffset = 10; }
        }

        /// <summary>
        /// Falls back to 0.2 when the key is absent or not a number.
        /// </summary>
        private void GetSweepDistance(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SweepDistance"))
                {
                    SweepDistance = Convert.ToDouble(section["SweepDistance"]);
                }
                else { SweepDistance = 0.2; }
            }
            catch { SweepDistance = 0.2; }
        }

        /// <summary>
        /// Only "1" gives true; an absent or other value gives false.
        /// </summary>
        private void GetShowClearances(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowClearances")) { ShowClearances = (section["ShowClearances"] == "1"); }
                else { ShowClearances = false; }
            }
            catch { ShowClearances = false; }
        }

        #endregion

        /// <summary>
        /// Sets scaleX and scaleY for drawing a section with the given bounds. ScaleMode 2 takes
        /// the manual scales. ScaleMode 0 and 1 compute the scale the section needs for the plot
        /// size and, for AutoScaleMode 0 to 2, round it up through AutoScales.
        /// </summary>
        public void GetScaleForSection(Bounds sectionBounds, ref double scaleX, ref double scaleY)
        {
            // With either plot dimension at 0, the outputs keep whatever values the caller passed
            // in, since the division below would need a non-zero divisor.
            if (PlotHeight == 0 || PlotWidth == 0) { return; }

            // From here the outputs are always overwritten, and they stay 0 when ScaleMode is not
            // 0, 1 or 2.
            scaleX = 0;
            scaleY = 0;
            if (ScaleMode == 2)
            {
                scaleX = HorizontalScale;
                scaleY = VerticalScale;
            }
            else if ((ScaleMode == 0) || (ScaleMode == 1))
            {
                // Raw scale is section size over plot size. For example, a section 30 wide with
                // the default PlotWidth of about 0.1593 gives about 188.3.
                scaleX = sectionBounds.Size.X / PlotWidth;
                scaleY = sectionBounds.Size.Y / PlotHeight;

                // An AutoScaleMode outside 0 to 2 leaves the raw, unrounded values from the two
                // lines above.
                if (AutoScaleMode == 0)
                {
                    // Finds the first neighbouring pair with low ≤ value ≤ high and takes high, so
                    // 188.3 between 150 and 200 becomes 200. An exact entry such as 100 stays 100
                    // because the pair (50, 100) matches first. A value matching no pair takes the
                    // last entry, and an empty list leaves the raw value.
                    for (int i = 0; i < AutoScales.Count; i++)
                    {
                        if (i + 1 >= AutoScales.Count)
                        {
                            scaleX = AutoScales.Last();
                            break;
                        }
                        double low = AutoScales[i];
                        double high = AutoScales[i + 1];
                        if (scaleX >= low && scaleX <= high)
                        {
                            scaleX = high;
                            break;
                        }
                    }
                    // Same search for the vertical scale, done independently, so the two axes may
                    // land on different entries.
                    for (int i = 0; i < AutoScales.Count; i++)
                    {
                        if (i + 1 >= AutoScales.Count)
                        {
                            scaleY = AutoScales.Last();
                            break;
                        }
                        double low = AutoScales[i];
                        double high = AutoScales[i + 1];
                        if (scaleY >= low && scaleY <= high)
                        {
                            scaleY = high;
                            break;
                        }
                    }
                }
                else if (AutoScaleMode == 1)
                {
                    // Only the width scale is rounded up through the list; the height-based raw
                    // scale is discarded. The vertical scale becomes the rounded value times
                    // AutoScaleXMulti, for example 200 × 1 = 200.
                    for (int i = 0; i < AutoScales.Count; i++)
                    {
                        if (i + 1 >= AutoScales.Count)
                        {
                            scaleX = AutoScales.Last();
                            break;
                        }
                        double low = AutoScales[i];
                        double high = AutoScales[i + 1];
                        if (scaleX >= low && scaleX <= high)
                        {
                            scaleX = high;
                            break;
                        }
                    }
                    scaleY = scaleX * AutoScaleXMulti;
                }
                else if (AutoScaleMode == 2)
                {
                    // The larger raw scale is rounded up once and used for both axes. For example,
                    // raw scales of 188.3 and 120 take 188.3, which becomes 200, so both outputs
                    // are 200.
                    double tempScale = Math.Max(scaleX, scaleY);
                    for (int i = 0; i < AutoScales.Count; i++)
                    {
                        if (i + 1 >= AutoScales.Count)
                        {
                            tempScale = AutoScales.Last();
                            break;
                        }
                        double low = AutoScales[i];
                        double high = AutoScales[i + 1];
                        if (tempScale >= low && tempScale <= high)
                        {
                            tempScale = high;
                            break;
                        }
                    }
                    scaleX = tempScale;
                    scaleY = tempScale;
                }
            }
        }
    }
}
