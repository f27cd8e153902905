/*
 * Edits the footer of a section report: a drawing number, three plot titles, ten note rows and a
 * logo image. The constructors build the controls, fill in localized text, then load the values
 * from a SectionReportSettings object. Each note row pairs a combo box with a text box, and the
 * combo's selection decides whether the row holds free text or one of three read-only values
 * supplied by the caller. Pressing OK copies every row, the titles and the logo path back into the
 * same Settings object, and fills Notes and NoteTypes so that list position i belongs to row i+1.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using PrileLin.Services;
using PrileLin.Settings;

namespace PrileLin.Forms
{
    public partial class ReportFooterDialog : Form
    {
        /// <summary>
        /// The caller's object is edited in place, and only on the OK path. SetupForm reads it, and
        /// GetValuesFromEntries overwrites its lists, titles and logo path.
        /// </summary>
        public SectionReportSettings Settings { get; set; }
        public bool Cancelled = true;
        /// <summary>
        /// Kept outside Settings. It is shown in entryDrawingNumber and replaced with that text on
        /// OK, so callers read it back after the dialog closes.
        /// </summary>
        public string DrawingNumber = "";

        /// <summary>
        /// Display text from the caller. A row whose combo selects one of these shows it read-only,
        /// and OK stores it in place of the entry's text. The parameterless constructor leaves all
        /// three null.
        /// </summary>
        string viewDirection;
        string originE;
        string originN;

        /// <summary>
        /// Builds the controls and localized text but does not call SetupForm and leaves Settings
        /// unset, so no combo has a selection and every entry starts empty.
        /// </summary>
        public ReportFooterDialog()
        {
            // Setup the dialog.
            this.InitializeComponent();
            this.SetupText();
        }

        public ReportFooterDialog(string viewDirection, string originE, string originN,
                                  SectionReportSettings settings)
        {
            // Setup the dialog.
            this.InitializeComponent();
            // SetupText must come first: it adds the four items to each combo, and setting
            // SelectedIndex 1 to 3 on an empty combo throws ArgumentOutOfRangeException.
            this.SetupText();

            // Store user values.
            this.viewDirection = viewDirection;
            this.originE = originE;
            this.originN = originN;
            // The fields are stored before SetupForm because it reads them. DrawingNumber keeps
            // its empty default in this overload.
            this.Settings = settings;

            // Setup the form.
            this.SetupForm();
        }

        public ReportFooterDialog(string viewDirection, string originE, string originN, string drawingNumber, SectionReportSettings settings)
        {
            // Setup the dialog.
            this.InitializeComponent();
            this.SetupText();

            // Store user values.
            this.viewDirection = viewDirection;
            this.originE = originE;
            this.originN = originN;
            // Shown in entryDrawingNumber by SetupForm.
            DrawingNumber = drawingNumber;
            this.Settings = settings;

            // Setup the form.
            this.SetupForm();
        }

        /// <summary>
        /// Needs at least ten items in Settings.NoteTypes. Settings.Notes must also have an item at
        /// each index whose type maps to combo index 0, because SetValueForNote reads Notes only
        /// for those rows.
        /// </summary>
        void SetupForm()
        {
            // Set combo box saved values.
            this.comboNote1.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[0]);
            this.comboNote2.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[1]);
            this.comboNote3.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[2]);
            this.comboNote4.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[3]);
            this.comboNote5.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[4]);
            this.comboNote6.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[5]);
            this.comboNote7.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[6]);
            this.comboNote8.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[7]);
            this.comboNote9.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[8]);
            this.comboNote10.SelectedIndex = this.GetIndexFromCollection(this.Settings.NoteTypes[9]);
            // Called directly because the SelectedIndexChanged handlers are not wired yet, so
            // setting the selections above did not fill the entries.
            this.SetValueForNote(this.comboNote1, this.entryNote1, 0);
            this.SetValueForNote(this.comboNote2, this.entryNote2, 1);
            this.SetValueForNote(this.comboNote3, this.entryNote3, 2);
            this.SetValueForNote(this.comboNote4, this.entryNote4, 3);
            this.SetValueForNote(this.comboNote5, this.entryNote5, 4);
            this.SetValueForNote(this.comboNote6, this.entryNote6, 5);
            this.SetValueForNote(this.comboNote7, this.entryNote7, 6);
            this.SetValueForNote(this.comboNote8, this.entryNote8, 7);
            this.SetValueForNote(this.comboNote9, this.entryNote9, 8);
            this.SetValueForNote(this.comboNote10, this.entryNote10, 9);

            // Wire up events.
            this.comboNote1.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;
            // Wired only after the saved selections are applied. From here on, each user change
            // refills the matching entry through comboNote_SelectedIndexChanged.
            this.comboNote2.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;
            this.comboNote3.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;
            this.comboNote4.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;
            this.comboNote5.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;
            this.comboNote6.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;
            this.comboNote7.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;
            this.comboNote8.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;
            this.comboNote9.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;
            this.comboNote10.SelectedIndexChanged += this.comboNote_SelectedIndexChanged;

            // Set entries.
            this.entryDrawingNumber.Text = DrawingNumber;
            this.entryPlotTitle1.Text = this.Settings.Title1;
            this.entryPlotTitle2.Text = this.Settings.Title2;
            this.entryPlotTitle3.Text = this.Settings.Title3;

            // Apply footer logo.
            if (System.IO.File.Exists(this.Settings.FooterLogoPath))
            {
                // The image is loaded only when the file exists. A missing path leaves the picture
                // empty while entryLogo still shows it, and OK saves it back unchanged.
                this.pictureLogo.Image = new System.Drawing.Bitmap(this.Settings.FooterLogoPath);
            }

            // Set label.
            this.entryLogo.Text = this.Settings.FooterLogoPath;
        }

        /// <summary>
        /// The same label text is used for the Notes heading and as the base of each combo's first
        /// item, which gets the row number appended.
        /// </summary>
        void SetupText()
        {
            // Set window title.
            this.Text = Program.Language["RF_0001"];

            // Set window group labels.
            this.groupFooter.Text = Program.Language["RF_0002"] + @":";

            // Set window labels.
            this.labelDrawingNumber.Text = Program.Language["RF_0003"] + @":";
            this.labelNotes.Text = Program.Language["RF_0005"] + @":";
            this.labelPlotTitle.Text = Program.Language["RF_0004"] + @":";
            this.labelLogo.Text = Program.Language["RF_0006"] + @":";

            // Create combo box collections.
            var note = Program.Language["RF_0005"];
            // These locals hide the fields of the same names. They are localized item captions,
            // not the caller's values.
            var originE = Program.Language["RF_0007"];
            var originN = Program.Language["RF_0008"];
            var viewDirection = Program.Language["RF_0009"];

            // Set combo box text labels.
            this.comboNote1.Items.Clear();
            // Item order is the contract for every row: 0 is a free note, 1 is origin east, 2 is
            // origin north, 3 is view direction. All four switches in this class use these
            // numbers.
            this.comboNote1.Items.Add(note + @" 1");
            this.comboNote1.Items.Add(originE);
            this.comboNote1.Items.Add(originN);
            this.comboNote1.Items.Add(viewDirection);
            this.comboNote2.Items.Clear();
            this.comboNote2.Items.Add(note + @" 2");
            this.comboNote2.Items.Add(originE);
            this.comboNote2.Items.Add(originN);
            this.comboNote2.Items.Add(viewDirection);
            this.comboNote3.Items.Clear();
            this.comboNote3.Items.Add(note + @" 3");
            this.comboNote3.Items.Add(originE);
            this.comboNote3.Items.Add(originN);
            this.comboNote3.Items.Add(viewDirection);
            this.comboNote4.Items.Clear();
            this.comboNote4.Items.Add(note + @" 4");
            this.comboNote4.Items.Add(originE);
            this.comboNote4.Items.Add(originN);
            this.comboNote4.Items.Add(viewDirection);
            this.comboNote5.Items.Clear();
            this.comboNote5.Items.Add(note + @" 5");
            this.comboNote5.Items.Add(originE);
            this.comboNote5.Items.Add(originN);
            this.comboNote5.Items.Add(viewDirection);
            this.comboNote6.Items.Clear();
            this.comboNote6.Items.Add(note + @" 6");
            this.comboNote6.Items.Add(originE);
            this.comboNote6.Items.Add(originN);
            this.comboNote6.Items.Add(viewDirection);
            this.comboNote7.Items.Clear();
            this.comboNote7.Items.Add(note + @" 7");
            this.comboNote7.Items.Add(originE);
            this.comboNote7.Items.Add(originN);
            this.comboNote7.Items.Add(viewDirection);
            this.comboNote8.Items.Clear();
            this.comboNote8.Items.Add(note + @" 8");
            this.comboNote8.Items.Add(originE);
            this.comboNote8.Items.Add(originN);
            this.comboNote8.Items.Add(viewDirection);
            this.comboNote9.Items.Clear();
            this.comboNote9.Items.Add(note + @" 9");
            this.comboNote9.Items.Add(originE);
            this.comboNote9.Items.Add(originN);
            this.comboNote9.Items.Add(viewDirection);
            this.comboNote10.Items.Clear();
            this.comboNote10.Items.Add(note + @" 10");
            this.comboNote10.Items.Add(originE);
            this.comboNote10.Items.Add(originN);
            this.comboNote10.Items.Add(viewDirection);

            // Set button texts.
            this.buttonOk.Text = Program.Language["MB_OK"];
            this.buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        /// <summary>
        /// Settings and DrawingNumber are written before DialogResult is set. When the form is
        /// shown with ShowDialog, setting DialogResult closes it.
        /// </summary>
        void buttonOk_Click(object sender, EventArgs e)
        {
            // Get values from entries.
            this.GetValuesFromEntries();

            // Raise flag.
            this.DialogResult = DialogResult.OK;
        }

        void buttonCancel_Click(object sender, EventArgs e)
        {
            // The Cancel button is also the form's CancelButton and carries DialogResult.Cancel,
            // so Escape ends the dialog the same way. Nothing is written to Settings.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Lets the user pick a new logo file. It updates only the preview and entryLogo;
        /// Settings.FooterLogoPath changes only when OK is pressed.
        /// </summary>
        void buttonChangeFooter_Click(object sender, EventArgs e)
        {
            // Create dialog
            var dialog = new OpenFileDialog();
            dialog.Title = Program.Language["RF_0006"];
            // When ProjectPath is null, the dialog opens in its default folder.
            if (ApplicationSettings.Window.ProjectPath != null)
            {
                dialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }
            // Offers JPEG, bitmap, PNG and TIF images plus all files.
            dialog.Filter = "JPEG File (*.jpg;) | *.jpg; | Bitmap Files (*.bmp;) | *.bmp; | PNG Files (*.png;) | *.png | TIF Files (*.tif;) | *.tif; | All Files (*.*;) | *.*;";

            // Exit check.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                // Cancelling the picker keeps the previous image and path.
                return;
            }

            // Apply footer logo.
            if (System.IO.File.Exists(dialog.FileName))
            {
                this.pictureLogo.Image = new System.Drawing.Bitmap(dialog.FileName);
            }

            // Set label.
            this.entryLogo.Text = dialog.FileName;
        }

        /// <summary>
        /// Works out the row from the combo's name, finds that row's entry and refills it.
        /// Switching back to a free note reloads the saved Settings.Notes value, so text typed
        /// before switching away is not kept.
        /// </summary>
        void comboNote_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cast source.
            var combo = sender as ComboBox;

            // Find note entry index.
            var index = this.GetIndexFromName(combo.Name);

            // Set entry.
            TextBox entry = this.GetEntryFromIndex(index);
            // GetIndexFromName returns -1 for a name with no trailing number, and
            // GetEntryFromIndex returns null for -1 or any index above 9, so such a sender changes
            // nothing.
            if (entry == null)
            {
                return;
            }

            // Determine what the entry should be.
            switch (combo.SelectedIndex)
            {
                case 0: // Note
                    // Reads the note saved when the dialog opened, not the current entry text.
                    entry.Text = this.Settings.Notes[index];
                    entry.ReadOnly = false;
                    break;
                case 1: // Origin East
                    entry.Text = this.originE;
                    entry.ReadOnly = true;
                    break;
                case 2: // Origin North
                    entry.Text = this.originN;
                    entry.ReadOnly = true;
                    break;
                case 3: // View Direction
                    entry.Text = this.viewDirection;
                    entry.ReadOnly = true;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds both lists from scratch in row order, one append to each per row, so position i
        /// of Notes and NoteTypes both describe row i+1. SetupForm relies on this pairing the next
        /// time it loads these settings.
        /// </summary>
        void GetValuesFromEntries()
        {
            // Clear old values.
            this.Settings.Notes.Clear();
            this.Settings.NoteTypes.Clear();

            // Store values.
            this.GetValueFromEntry(this.comboNote1, this.entryNote1);
            this.GetValueFromEntry(this.comboNote2, this.entryNote2);
            this.GetValueFromEntry(this.comboNote3, this.entryNote3);
            this.GetValueFromEntry(this.comboNote4, this.entryNote4);
            this.GetValueFromEntry(this.comboNote5, this.entryNote5);
            this.GetValueFromEntry(this.comboNote6, this.entryNote6);
            this.GetValueFromEntry(this.comboNote7, this.entryNote7);
            this.GetValueFromEntry(this.comboNote8, this.entryNote8);
            this.GetValueFromEntry(this.comboNote9, this.entryNote9);
            this.GetValueFromEntry(this.comboNote10, this.entryNote10);

            // Store values.
            this.DrawingNumber = this.entryDrawingNumber.Text;
            this.Settings.Title1 = this.entryPlotTitle1.Text;
            this.Settings.Title2 = this.entryPlotTitle2.Text;
            this.Settings.Title3 = this.entryPlotTitle3.Text;
            this.Settings.FooterLogoPath = this.entryLogo.Text;
        }

        /// <summary>
        /// Appends one value and its matching type. If the combo has no selection (SelectedIndex
        /// -1), no case matches and nothing is added, so later rows land one position earlier in
        /// both lists.
        /// </summary>
        void GetValueFromEntry(ComboBox combo, TextBox entry)
        {
            // Get information from combo box.
            switch (combo.SelectedIndex)
            {
                case 0: // Note
                    this.Settings.Notes.Add(entry.Text);
                    this.Settings.NoteTypes.Add(NoteType.Note);
                    break;

                case 1: // Origin East
                    // Stores the caller's text rather than the entry's. They match, since the
                    // entry is read-only in this mode.
                    this.Settings.Notes.Add(this.originE);
                    this.Settings.NoteTypes.Add(NoteType.OriginEast);
                    break;

                case 2: // Origin North
                    this.Settings.Notes.Add(this.originN);
                    this.Settings.NoteTypes.Add(NoteType.OriginNorth);
                    break;

                case 3: // View Direction
                    this.Settings.Notes.Add(this.viewDirection);
                    this.Settings.NoteTypes.Add(NoteType.ViewDirection);
                    break;
            }
        }

        /// <summary>
        /// Turns a saved type back into a combo index. A type without a case falls back to 0, which
        /// shows the row as a free note.
        /// </summary>
        int GetIndexFromCollection(NoteType noteType)
        {
            // Map note type to combo box index.
            switch (noteType)
            {
                case NoteType.Note:
                    return 0;
                case NoteType.OriginEast:
                    return 1;
                case NoteType.OriginNorth:
                    return 2;
                case NoteType.ViewDirection:
                    return 3;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Works on the control's name, for example "comboNote10". Reversed, it reads
        /// "01etoNobmoc"; TakeWhile keeps "01", and reversing that gives "10".
        /// </summary>
        int GetIndexFromName(string name)
        {
            // Take the trailing number of the control name.
            var number = new string(name.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());
            double value = 0d;
            // With no trailing digits the string is empty, parsing fails, and -1 is returned.
            if (!double.TryParse(number, out value))
            {
                return -1;
            }

            // Converts the one-based control number to a zero-based index: "10" gives 10 - 1 = 9.
            return (int)(value - 1d);
        }

        /// <summary>
        /// Valid for indexes 0 to 9 only; any other value returns null.
        /// </summary>
        TextBox GetEntryFromIndex(int index)
        {
            // Find the note entry.
            switch (index)
            {
                case 0:
                    return this.entryNote1;
                case 1:
                    return this.entryNote2;
                case 2:
                    return this.entryNote3;
                case 3:
                    return this.entryNote4;
                case 4:
                    return this.entryNote5;
                case 5:
                    return this.entryNote6;
                case 6:
                    return this.entryNote7;
                case 7:
                    return this.entryNote8;
                case 8:
                    return this.entryNote9;
                case 9:
                    return this.entryNote10;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The same mapping as the selection handler, but the caller passes the row index instead
        /// of deriving it from the control name. With no selection, the entry is left as it is.
        /// </summary>
        void SetValueForNote(ComboBox combo, TextBox entry, int index)
        {
            // Determine what the entry should be.
            switch (combo.SelectedIndex)
            {
                case 0: // Note
                    entry.Text = this.Settings.Notes[index];
                    entry.ReadOnly = false;
                    break;
                case 1: // Origin East
                    entry.Text = this.originE;
                    entry.ReadOnly = true;
                    break;
                case 2: // Origin North
                    entry.Text = this.originN;
                    entry.ReadOnly = true;
                    break;
                case 3: // View Direction
                    entry.Text = this.viewDirection;
                    entry.ReadOnly = true;
                    break;
            }
        }
    }
}
