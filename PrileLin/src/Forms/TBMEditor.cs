using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BELMETO.Models;

namespace PrileLin.Forms
{
    /// <summary>
    /// Edits the machines of the machine template file named by the "template file" setting: each
    /// machine's ID, centre offsets, shield radius, start chainage and length, and its control
    /// points in the machine frame. OK writes the set back to that file (asking for a name when
    /// there is none yet) and records the file and its folder in the settings, so the TBM screen
    /// reloads its machine list from it. Cancel leaves the file as it was.
    /// </summary>
    public partial class TBMEditor : Form
    {
        private const string TemplateFilter = "TBM Machine Templates (*.tbm)|*.tbm|All Files (*.*)|*.*";

        private TunnelMachines Machines = new TunnelMachines();

        private string TemplateFile = "";

        /// <summary>
        /// The machine whose values the entry boxes and the point grid show; null when none.
        /// </summary>
        private TBMControlPoints shownMachine;

        /// <summary>
        /// Set while the machine list is changed in code, so its change handler does not store or
        /// show a machine.
        /// </summary>
        private bool updatingList;

        public TBMEditor()
        {
            InitializeComponent();
            SetupText();

            string file = RegistryHelper.GetSetting("TBM Control", "template file", "");
            if (file != "" && File.Exists(file))
            {
                Machines.ReadFile(file);
                TemplateFile = file;
            }

            labelFile.Text = TemplateFile;
            PopulateMachines(Machines.CurrentMachine);
        }

        private void SetupText()
        {
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        /// <summary>
        /// Lists the machine IDs and shows the machine with the given ID, else the first one.
        /// </summary>
        private void PopulateMachines(string selectID)
        {
            updatingList = true;
            listMachines.Items.Clear();
            foreach (TBMControlPoints machine in Machines.MachineCoordinateSets)
            {
                listMachines.Items.Add(machine.TBMID);
            }

            int index = listMachines.Items.IndexOf(selectID);
            if (index < 0 && listMachines.Items.Count > 0)
            {
                index = 0;
            }
            listMachines.SelectedIndex = index;
            updatingList = false;

            ShowMachine(index < 0 ? null : Machines.MachineCoordinateSets[index]);
        }

        /// <summary>
        /// Fills the entry boxes and the point grid from the machine; null empties and disables
        /// them.
        /// </summary>
        private void ShowMachine(TBMControlPoints machine)
        {
            shownMachine = machine;
            groupMachine.Enabled = machine != null;
            gridPoints.Rows.Clear();

            if (machine == null)
            {
                entryID.Text = "";
                entryCentreOffsetX.Text = "";
                entryCentreOffsetY.Text = "";
                entryShieldRadius.Text = "";
                entryStartChainage.Text = "";
                entryLength.Text = "";
                return;
            }

            entryID.Text = machine.TBMID;
            entryCentreOffsetX.Text = machine.CentreOffsetX.ToString();
            entryCentreOffsetY.Text = machine.CentreOffsetY.ToString();
            entryShieldRadius.Text = machine.ShieldRadius.ToString();
            entryStartChainage.Text = machine.StartChainage.ToString();
            entryLength.Text = machine.TBMLength.ToString();

            foreach (DTMPoint point in machine.Points)
            {
                gridPoints.Rows.Add(point.PointID, point.X.ToString(), point.Y.ToString(), point.Z.ToString());
            }
        }

        /// <summary>
        /// Copies the entry boxes and the point grid into the shown machine. Every value is checked
        /// first: an empty ID or a number that does not parse shows a warning naming the field and
        /// changes nothing. Grid rows left wholly empty are skipped. A renamed current machine stays
        /// the current machine.
        /// </summary>
        private bool StoreMachine()
        {
            if (shownMachine == null)
            {
                return true;
            }

            string id = entryID.Text.Trim();
            if (id == "")
            {
                return Invalid(labelID.Text);
            }

            double centreOffsetX, centreOffsetY, shieldRadius, startChainage, length;
            if (!double.TryParse(entryCentreOffsetX.Text, out centreOffsetX)) return Invalid(labelCentreOffsetX.Text);
            if (!double.TryParse(entryCentreOffsetY.Text, out centreOffsetY)) return Invalid(labelCentreOffsetY.Text);
            if (!double.TryParse(entryShieldRadius.Text, out shieldRadius)) return Invalid(labelShieldRadius.Text);
            if (!double.TryParse(entryStartChainage.Text, out startChainage)) return Invalid(labelStartChainage.Text);
            if (!double.TryParse(entryLength.Text, out length)) return Invalid(labelLength.Text);

            List<DTMPoint> points = new List<DTMPoint>();
            foreach (DataGridViewRow row in gridPoints.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }

                string[] cells = new string[4];
                bool empty = true;
                for (int i = 0; i < 4; i++)
                {
                    cells[i] = row.Cells[i].Value == null ? "" : row.Cells[i].Value.ToString().Trim();
                    empty &= cells[i] == "";
                }
                if (empty)
                {
                    continue;
                }

                double x, y, z;
                if (cells[0] == "") return Invalid(gridPoints.Columns[0].HeaderText);
                if (!double.TryParse(cells[1], out x)) return Invalid(gridPoints.Columns[1].HeaderText + " (" + cells[0] + ")");
                if (!double.TryParse(cells[2], out y)) return Invalid(gridPoints.Columns[2].HeaderText + " (" + cells[0] + ")");
                if (!double.TryParse(cells[3], out z)) return Invalid(gridPoints.Columns[3].HeaderText + " (" + cells[0] + ")");

                DTMPoint point = new DTMPoint(x, y, z);
                point.PointID = cells[0];
                points.Add(point);
            }

            if (Machines.CurrentMachine == shownMachine.TBMID)
            {
                Machines.CurrentMachine = id;
            }

            shownMachine.TBMID = id;
            shownMachine.CentreOffsetX = centreOffsetX;
            shownMachine.CentreOffsetY = centreOffsetY;
            shownMachine.ShieldRadius = shieldRadius;
            shownMachine.StartChainage = startChainage;
            shownMachine.TBMLength = length;
            shownMachine.Points = points;

            int index = Machines.MachineCoordinateSets.IndexOf(shownMachine);
            if (index >= 0 && index < listMachines.Items.Count && listMachines.Items[index].ToString() != id)
            {
                updatingList = true;
                listMachines.Items[index] = id;
                updatingList = false;
            }
            return true;
        }

        private bool Invalid(string field)
        {
            BELMETOMessageBox.Show(string.Format(Program.Language["MB_0069"], field.TrimEnd(':')),
                Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Writes the machine set to the file and makes it the template file of the TBM screen.
        /// </summary>
        private void WriteTemplate(string file)
        {
            Machines.WriteFile(file);
            TemplateFile = file;
            labelFile.Text = file;
            RegistryHelper.SaveSetting("TBM Control", "template file", file);
            RegistryHelper.SaveSetting("TBM Control", "template directory", Path.GetDirectoryName(file));
        }

        /// <summary>
        /// Asks for a file name for the template; empty when the dialog is cancelled.
        /// </summary>
        private string AskTemplateFile()
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Title = Text;
                sfd.Filter = TemplateFilter;
                sfd.InitialDirectory = RegistryHelper.GetSetting("TBM Control", "template directory", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                if (TemplateFile != "")
                {
                    sfd.FileName = Path.GetFileName(TemplateFile);
                }
                return sfd.ShowDialog() == DialogResult.OK ? sfd.FileName : "";
            }
        }

        /// <summary>
        /// A machine whose entries do not check out stays selected.
        /// </summary>
        private void listMachines_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (updatingList)
            {
                return;
            }

            int index = listMachines.SelectedIndex;
            if (index >= 0 && index < Machines.MachineCoordinateSets.Count && Machines.MachineCoordinateSets[index] == shownMachine)
            {
                return;
            }

            if (!StoreMachine())
            {
                updatingList = true;
                listMachines.SelectedIndex = Machines.MachineCoordinateSets.IndexOf(shownMachine);
                updatingList = false;
                return;
            }

            ShowMachine(index < 0 ? null : Machines.MachineCoordinateSets[index]);
        }

        private void buttonAddMachine_Click(object sender, EventArgs e)
        {
            if (!StoreMachine())
            {
                return;
            }

            TBMControlPoints machine = new TBMControlPoints();
            machine.TBMID = "TBM " + (Machines.MachineCoordinateSets.Count + 1);
            Machines.MachineCoordinateSets.Add(machine);
            PopulateMachines(machine.TBMID);
        }

        /// <summary>
        /// Removing the current machine leaves the set without one, so the TBM screen picks one
        /// when it reloads the file.
        /// </summary>
        private void buttonRemoveMachine_Click(object sender, EventArgs e)
        {
            if (shownMachine == null)
            {
                return;
            }

            if (Machines.CurrentMachine == shownMachine.TBMID)
            {
                Machines.CurrentMachine = "";
            }

            int index = Machines.MachineCoordinateSets.IndexOf(shownMachine);
            Machines.MachineCoordinateSets.Remove(shownMachine);
            shownMachine = null;

            index = Math.Min(index, Machines.MachineCoordinateSets.Count - 1);
            PopulateMachines(index < 0 ? "" : Machines.MachineCoordinateSets[index].TBMID);
        }

        /// <summary>
        /// Replaces the set with the one read from the chosen file, which becomes the template file
        /// of the TBM screen. Edits not yet written are dropped.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = Text;
                ofd.Filter = TemplateFilter;
                ofd.Multiselect = false;
                ofd.InitialDirectory = RegistryHelper.GetSetting("TBM Control", "template directory", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                if (ofd.ShowDialog() != DialogResult.OK || !File.Exists(ofd.FileName))
                {
                    return;
                }

                shownMachine = null;
                Machines = new TunnelMachines();
                Machines.ReadFile(ofd.FileName);
                TemplateFile = ofd.FileName;
                labelFile.Text = TemplateFile;
                RegistryHelper.SaveSetting("TBM Control", "template file", TemplateFile);
                RegistryHelper.SaveSetting("TBM Control", "template directory", Path.GetDirectoryName(TemplateFile));
                PopulateMachines(Machines.CurrentMachine);
            }
        }

        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            if (!StoreMachine())
            {
                return;
            }

            string file = AskTemplateFile();
            if (file != "")
            {
                WriteTemplate(file);
            }
        }

        /// <summary>
        /// The dialog stays open when an entry does not check out or no file name is given.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (!StoreMachine())
            {
                return;
            }

            string file = TemplateFile != "" ? TemplateFile : AskTemplateFile();
            if (file == "")
            {
                return;
            }

            WriteTemplate(file);
            DialogResult = DialogResult.OK;
        }
    }
}
