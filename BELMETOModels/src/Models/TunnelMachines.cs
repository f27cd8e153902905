using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace BELMETO.Models
{
    /// <summary>
    /// The machines of the template file and the one currently in use.
    ///
    /// The template file is plain text, one item a line, numbers with a point as the decimal
    /// separator; blank lines and lines it does not know are skipped:
    ///
    ///     CurrentMachine=TBM 1
    ///     [TBM 1]
    ///     CentreOffsetX=0.000
    ///     CentreOffsetY=0.150
    ///     ShieldRadius=3.100
    ///     StartChainage=1250.000
    ///     TBMLength=9.500
    ///     P1,-1.250,-2.000,2.300
    ///     P2,1.250,-2.000,2.300
    ///     [TBM 2]
    ///     ...
    ///
    /// "[ID]" starts a machine; the Name=value lines and the "PointID,X,Y,Z" lines that follow
    /// belong to it (points in the machine frame: X lateral, Y forward along the axis, Z up, origin
    /// at the cutter head). CurrentMachine may stand anywhere.
    /// </summary>
    public class TunnelMachines
    {
        /// <summary>
        /// TBMID of the machine in use; "" when none.
        /// </summary>
        public string CurrentMachine { get; set; } = "";

        public List<TBMControlPoints> MachineCoordinateSets { get; private set; } = new List<TBMControlPoints>();

        /// <summary>
        /// Replaces the machines and the current machine with those of a template file. A current
        /// machine that the file does not hold is dropped ("").
        /// </summary>
        public void ReadFile(string fileName)
        {
            List<TBMControlPoints> machines = new List<TBMControlPoints>();
            string current = "";
            TBMControlPoints machine = null;

            foreach (string text in File.ReadAllLines(fileName))
            {
                string line = text.Trim();
                if (line.Length > 2 && line[0] == '[' && line[line.Length - 1] == ']')
                {
                    machine = new TBMControlPoints { TBMID = line.Substring(1, line.Length - 2) };
                    machines.Add(machine);
                    continue;
                }

                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    string name = line.Substring(0, equals).Trim();
                    string value = line.Substring(equals + 1).Trim();
                    if (name == "CurrentMachine")
                    {
                        current = value;
                        continue;
                    }
                    double number;
                    if (machine != null && TryParse(value, out number))
                    {
                        switch (name)
                        {
                            case "CentreOffsetX": machine.CentreOffsetX = number; continue;
                            case "CentreOffsetY": machine.CentreOffsetY = number; continue;
                            case "ShieldRadius": machine.ShieldRadius = number; continue;
                            case "StartChainage": machine.StartChainage = number; continue;
                            case "TBMLength": machine.TBMLength = number; continue;
                        }
                    }
                }

                string[] parts = line.Split(',');
                double x, y, z;
                if (machine != null && parts.Length >= 4
                    && TryParse(parts[1], out x) && TryParse(parts[2], out y) && TryParse(parts[3], out z))
                {
                    machine.Points.Add(new DTMPoint(x, y, z) { PointID = parts[0].Trim() });
                }
            }

            MachineCoordinateSets = machines;
            CurrentMachine = machines.Exists(m => m.TBMID == current) ? current : "";
        }

        /// <summary>
        /// Writes the machines and the current machine in the layout ReadFile reads.
        /// </summary>
        public void WriteFile(string fileName)
        {
            List<string> lines = new List<string> { "CurrentMachine=" + CurrentMachine };
            foreach (TBMControlPoints machine in MachineCoordinateSets)
            {
                lines.Add("[" + machine.TBMID + "]");
                lines.Add(string.Format(CultureInfo.InvariantCulture, "CentreOffsetX={0:R}", machine.CentreOffsetX));
                lines.Add(string.Format(CultureInfo.InvariantCulture, "CentreOffsetY={0:R}", machine.CentreOffsetY));
                lines.Add(string.Format(CultureInfo.InvariantCulture, "ShieldRadius={0:R}", machine.ShieldRadius));
                lines.Add(string.Format(CultureInfo.InvariantCulture, "StartChainage={0:R}", machine.StartChainage));
                lines.Add(string.Format(CultureInfo.InvariantCulture, "TBMLength={0:R}", machine.TBMLength));
                foreach (DTMPoint point in machine.Points)
                {
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "{0},{1:R},{2:R},{3:R}", point.PointID, point.X, point.Y, point.Z));
                }
            }
            File.WriteAllLines(fileName, lines);
        }

        /// <summary>
        /// The machine with this ID (null if there is none); for "" the current machine, or the
        /// first one when none is current. The machine returned becomes the current one.
        /// </summary>
        public TBMControlPoints GetCurrentMachine(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                id = CurrentMachine;
            }
            TBMControlPoints machine = MachineCoordinateSets.Find(m => m.TBMID == id);
            if (machine == null && string.IsNullOrEmpty(id) && MachineCoordinateSets.Count > 0)
            {
                machine = MachineCoordinateSets[0];
            }
            if (machine != null)
            {
                CurrentMachine = machine.TBMID;
            }
            return machine;
        }

        private static bool TryParse(string text, out double value)
        {
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
