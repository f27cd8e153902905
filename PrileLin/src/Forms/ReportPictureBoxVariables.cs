/*
 * Shows a dialog for choosing what fills each of five report picture slots (bottom left 1 and 2,
 * middle right, top right, title) and what text goes in each. Each slot pairs a combo box, giving
 * the note type, with a text box showing the resulting text; the two find each other through their
 * control Name strings and share a slot index from 0 to 4. Free comment text typed in a slot is
 * kept in noteStrings, so switching a slot away from Comment and back restores it. On OK the form
 * rebuilds Notes and NoteTypes from the controls and clears Cancelled; the caller reads these
 * after the dialog closes.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using PrileLin.Services;

namespace PrileLin.Forms
{

    public partial class ReportPictureBoxVariables : Form
    {
        /// <summary>
        /// Per-slot comment text, one entry per slot 0–4. It is only written while a slot's combo
        /// shows Comment, so text typed earlier survives when the slot switches to another type.
        /// </summary>
        private List<string> noteStrings = new List<string>{"","","","",""};
        /// <summary>
        /// Note text per slot, in slot order 0–4. The constructor that takes lists needs at least
        /// five entries here and in NoteTypes, or SetupNotes throws on indexing.
        /// </summary>
        public List<string> Notes = new List<string>();
        public List<NoteType> NoteTypes = new List<NoteType>();

        /// <summary>
        /// Stays true unless OK is pressed, so closing the window by any other means also counts as
        /// cancelled.
        /// </summary>
        public bool Cancelled = true;

        private string projectName = "";
        private string spl = "";
        private string shapeName = "";
        private string tunnelChainage = "";

        public ReportPictureBoxVariables()
        {
            InitializeComponent();
            SetupText();
        }

        /// <summary>
        /// Order matters: SetupText must replace the combo items before SetupNotes selects indices,
        /// or the selected index would point into the designer's English item list.
        /// </summary>
        public ReportPictureBoxVariables(List<string> notes, List<NoteType> noteTypes, string projectName="", string spl="", string shapeName="", string tunnelChainage = "")
        {
            InitializeComponent();

            this.Notes = notes;
            this.NoteTypes = noteTypes;
            this.projectName = projectName;
            this.spl = spl;
            this.shapeName = shapeName;
            this.tunnelChainage = tunnelChainage;

            SetupText();
            SetupNotes();
        }

        /// <summary>
        /// Each handler is attached before SelectedIndex is set, so selecting the stored type runs
        /// comboButton_SelectedIndexChanged and fills the text box. The next line then overwrites
        /// that text with the stored note for every type; a Comment slot also records it in
        /// noteStrings through entryButton_TextChanged. SetNoteFromNoteType finally seeds
        /// noteStrings for the slot.
        /// </summary>
        private void SetupNotes()
        {
            entryBottomLeft1.TextChanged += entryButton_TextChanged;
            comboBottomLeft1.SelectedIndexChanged += comboButton_SelectedIndexChanged;
            comboBottomLeft1.SelectedIndex = GetIndexFromNoteType(NoteTypes[0]);
            entryBottomLeft1.Text = Notes[0];
            SetNoteFromNoteType(NoteTypes[0], 0);

            // Bottom left entry 2 and combobox
            entryBottomLeft2.TextChanged += entryButton_TextChanged;
            comboBottomLeft2.SelectedIndexChanged += comboButton_SelectedIndexChanged;
            comboBottomLeft2.SelectedIndex = GetIndexFromNoteType(NoteTypes[1]);
            entryBottomLeft2.Text = Notes[1];
            SetNoteFromNoteType(NoteTypes[1], 1);

            // Middle right entry and combobox
            entryMiddleRight.TextChanged += entryButton_TextChanged;
            comboMiddleRight.SelectedIndexChanged += comboButton_SelectedIndexChanged;
            comboMiddleRight.SelectedIndex = GetIndexFromNoteType(NoteTypes[2]);
            entryMiddleRight.Text = Notes[2];
            SetNoteFromNoteType(NoteTypes[2], 2);

            // Top right entry and combobox
            entryTopRight.TextChanged += entryButton_TextChanged;
            comboTopRight.SelectedIndexChanged += comboButton_SelectedIndexChanged;
            comboTopRight.SelectedIndex = GetIndexFromNoteType(NoteTypes[3]);
            entryTopRight.Text = Notes[3];
            SetNoteFromNoteType(NoteTypes[3], 3);

            // Title entry and combobox
            entryTitle.TextChanged += entryButton_TextChanged;
            comboTitle.SelectedIndexChanged += comboButton_SelectedIndexChanged;
            comboTitle.SelectedIndex = GetIndexFromNoteType(NoteTypes[4]);
            entryTitle.Text = Notes[4];
            SetNoteFromNoteType(NoteTypes[4], 4);
        }
        /// <summary>
        /// Sets the text of the form's controls to the required language
        /// </summary>
        private void SetupText()
        {
            // Language keys are looked up on every construction; the combo item order built below
            // must stay None, Comment, Project Name, SPL, Shape Name, Chainage, because the
            // switches on SelectedIndex rely on positions 0–5.
            this.Text = Program.Language["RP_0001"];

            LabelBotLeft1.Text = Program.Language["RP_0002"] + " 1:";
            LabelBotLeft2.Text = Program.Language["RP_0002"] + " 2:";
            LabelMiddleRight.Text = Program.Language["RP_0003"] + ":";
            LabelTopRight.Text = Program.Language["RP_0004"] + ":";
            labelTitle.Text = Program.Language["RP_0005"] + ":";

            string none = Program.Language["MW_0056"];
            string comment = Program.Language["RP_0006"];
            string pName = Program.Language["RP_0007"];
            // This local hides the spl field, so the combo label comes from the language table,
            // not the passed value.
            string spl = Program.Language["RP_0008"];
            string sName = Program.Language["RP_0009"];
            string chainage = Program.Language["PC_0005"] + " " + Program.Language["CO_CHAINAGE"];

            comboBottomLeft1.Items.Clear();
            comboBottomLeft1.Items.Add(none);
            comboBottomLeft1.Items.Add(comment);
            comboBottomLeft1.Items.Add(pName);
            comboBottomLeft1.Items.Add(spl);
            comboBottomLeft1.Items.Add(sName);
            comboBottomLeft1.Items.Add(chainage);

            comboBottomLeft2.Items.Clear();
            comboBottomLeft2.Items.Add(none);
            comboBottomLeft2.Items.Add(comment);
            comboBottomLeft2.Items.Add(pName);
            comboBottomLeft2.Items.Add(spl);
            comboBottomLeft2.Items.Add(sName);
            comboBottomLeft2.Items.Add(chainage);

            comboMiddleRight.Items.Clear();
            comboMiddleRight.Items.Add(none);
            comboMiddleRight.Items.Add(comment);
            comboMiddleRight.Items.Add(pName);
            comboMiddleRight.Items.Add(spl);
            comboMiddleRight.Items.Add(sName);
            comboMiddleRight.Items.Add(chainage);

            comboTopRight.Items.Clear();
            comboTopRight.Items.Add(none);
            comboTopRight.Items.Add(comment);
            comboTopRight.Items.Add(pName);
            comboTopRight.Items.Add(spl);
            comboTopRight.Items.Add(sName);
            comboTopRight.Items.Add(chainage);

            comboTitle.Items.Clear();
            comboTitle.Items.Add(none);
            comboTitle.Items.Add(comment);
            comboTitle.Items.Add(pName);
            comboTitle.Items.Add(spl);
            comboTitle.Items.Add(sName);
            comboTitle.Items.Add(chainage);

            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        /// <summary>
        /// Fires both when SetupNotes sets a selection and when the user picks one. Only Comment
        /// makes the text box editable; every other type shows a fixed value read-only.
        /// </summary>
        private void comboButton_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;

            TextBox entry = GetEntryForComboBox(comboBox.Name);
            int index = GetIndexForComboBox(comboBox.Name);

            switch (comboBox.SelectedIndex)
            {
                case 0: // None
                    entry.Text = "";
                    entry.ReadOnly = true;
                    break;

                case 1: // Comment
                    // Setting the text here raises entryButton_TextChanged while the combo already
                    // reads Comment, which writes the same value back to noteStrings. For the
                    // other cases the combo is not on Comment, so the stored comment text is left
                    // untouched.
                    entry.Text = noteStrings[index];
                    entry.ReadOnly = false;
                    break;

                case 2: // Project Name
                    entry.Text = projectName;
                    entry.ReadOnly = true;
                    break;

                case 3: // SPL
                    entry.Text = spl;
                    entry.ReadOnly = true;
                    break;

                case 4: // Shape Name
                    entry.Text = shapeName;
                    entry.ReadOnly = true;
                    break;

                case 5: // Tunnel Chainage
                    entry.Text = tunnelChainage;
                    entry.ReadOnly = true;
                    break;
            }
        }

        /// <summary>
        /// Keeps noteStrings in step with typing, but only for a slot whose combo is on Comment
        /// (index 1); text shown for other types is never saved as a comment.
        /// </summary>
        private void entryButton_TextChanged(object sender, EventArgs e)
        {
            var entryBox = sender as TextBox;

            ComboBox combo = GetComboForEntry(entryBox.Name);

            if (combo.SelectedIndex == 1) // note
            {
                int index = GetIndexForComboBox(combo.Name);
                noteStrings[index] = entryBox.Text;
            }
        }

        /// <summary>
        /// Fresh lists are built rather than the ones passed in being edited, so the caller's
        /// original lists keep their values. Each note is whatever the text box shows, e.g. the
        /// project name for a Project Name slot or "" for None.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            Notes = new List<string>();
            NoteTypes = new List<NoteType>();

            Notes.Add(entryBottomLeft1.Text);
            Notes.Add(entryBottomLeft2.Text);
            Notes.Add(entryMiddleRight.Text);
            Notes.Add(entryTopRight.Text);
            Notes.Add(entryTitle.Text);

            // With the parameterless constructor no selection is ever made, so SelectedIndex is -1
            // and GetTypeFromIndex returns NoteType.Note for that slot.
            NoteTypes.Add(GetTypeFromIndex(comboBottomLeft1.SelectedIndex));
            NoteTypes.Add(GetTypeFromIndex(comboBottomLeft2.SelectedIndex));
            NoteTypes.Add(GetTypeFromIndex(comboMiddleRight.SelectedIndex));
            NoteTypes.Add(GetTypeFromIndex(comboTopRight.SelectedIndex));
            NoteTypes.Add(GetTypeFromIndex(comboTitle.SelectedIndex));

            Cancelled = false;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            Close();
        }

        /// <summary>
        /// Inverse of GetTypeFromIndex for the six listed types; any other value, such as
        /// NoteType.Note, falls through to 0, shown as None.
        /// </summary>
        private int GetIndexFromNoteType(NoteType noteType)
        {
            switch (noteType)
            {
                case NoteType.None:
                    return 0;
                case NoteType.Comment:
                    return 1;
                case NoteType.ProjectName:
                    return 2;
                case NoteType.Spl:
                    return 3;
                case NoteType.ShapeName:
                    return 4;
                case NoteType.TunnelChainage:
                    return 5;
            }

            return 0;
        }

        /// <summary>
        /// Only a Comment slot starts with its stored text in noteStrings; for the other types it
        /// starts empty, so switching such a slot to Comment shows an empty box.
        /// </summary>
        private void SetNoteFromNoteType(NoteType noteType, int index)
        {
            if (noteType == NoteType.Comment)
            {
                noteStrings[index] = Notes[index];
            }
            else
            {
                noteStrings[index] = "";
            }
        }

        /// <summary>
        /// Matches on the control Name set in the designer; renaming a combo there without updating
        /// these cases makes this return null and the handler throw.
        /// </summary>
        private TextBox GetEntryForComboBox(string name)
        {
            switch (name)
            {
                case "comboBottomLeft1":
                    return entryBottomLeft1;

                case "comboBottomLeft2":
                    return entryBottomLeft2;

                case "comboMiddleRight":
                    return entryMiddleRight;

                case "comboTopRight":
                    return entryTopRight;

                case "comboTitle":
                    return entryTitle;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Slot index 0–4, matching the order in which buttonOk_Click appends to Notes and
        /// NoteTypes; unknown names give -1.
        /// </summary>
        private int GetIndexForComboBox(string name)
        {
            switch (name)
            {
                case "comboBottomLeft1":
                    return 0;

                case "comboBottomLeft2":
                    return 1;

                case "comboMiddleRight":
                    return 2;

                case "comboTopRight":
                    return 3;

                case "comboTitle":
                    return 4;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// Reverse of GetEntryForComboBox, keyed on the text box Name; unknown names give null.
        /// </summary>
        private ComboBox GetComboForEntry(string name)
        {
            switch (name)
            {
                case "entryBottomLeft1":
                    return comboBottomLeft1;

                case "entryBottomLeft2":
                    return comboBottomLeft2;

                case "entryMiddleRight":
                    return comboMiddleRight;

                case "entryTopRight":
                    return comboTopRight;

                case "entryTitle":
                    return comboTitle;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps a combo position back to its type; any index outside 0–5, including -1 for no
        /// selection, becomes NoteType.Note.
        /// </summary>
        private NoteType GetTypeFromIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return NoteType.None;
                case 1:
                    return NoteType.Comment;
                case 2:
                    return NoteType.ProjectName;
                case 3:
                    return NoteType.Spl;
                case 4:
                    return NoteType.ShapeName;
                case 5:
                    return NoteType.TunnelChainage;
                default:
                    return NoteType.Note;

            }
        }
    }
}
