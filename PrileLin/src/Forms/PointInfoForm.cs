/*
 * Shows a fixed list of caption and value rows for one picked point, built once in the
 * constructor. Each numeric value passes through ToText, and AddRow appends one row to the table
 * per call, so the rows appear in call order. The colour swatch is set from the same three bytes
 * that the RGB row prints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrileLin.Controls;

namespace PrileLin.Forms
{
    /// <summary>
    /// A small window beside the mouse with the details of a picked point: coordinates, colour,
    /// code, chainage and offset from the alignment, and offset from the design shape. A value of
    /// 1e20 means "none" and shows as NA. The caller places it (Location) and shows it modeless.
    /// </summary>
    public class PointInfoForm : Form
    {
        private TableLayoutPanel tableValues;
        private Panel panelColor;
        private BELMETOButton buttonClose;

        public PointInfoForm(double x, double y, double z, byte r, byte g, byte b, string code,
            double shapeOffset, double chainage, double offset)
        {
            InitializeComponent();

            AddRow(Program.Language["CO_X"], ToText(x));
            AddRow(Program.Language["CO_Y"], ToText(y));
            AddRow(Program.Language["CO_Z"], ToText(z));
            AddRow(Program.Language["CO_CODE"], string.IsNullOrEmpty(code) ? Program.Language.NA : code);
            AddRow(Program.Language["CO_CHAINAGE"], ToText(chainage));
            AddRow(Program.Language["CO_OFFSET"], ToText(offset));
            AddRow("Shape Offset", ToText(shapeOffset));
            // The bytes are printed as plain numbers, for example 255, 128, 0.
            AddRow("RGB", r + ", " + g + ", " + b);
            panelColor.BackColor = Color.FromArgb(r, g, b);

            buttonClose.Text = Program.Language["MB_OK"];
        }

        private static string ToText(double value)
        {
            // An exact comparison, so only the 1e20 sentinel itself shows as NA.
            return value == 1e20 ? Program.Language.NA : ApplicationSettings.Window.GetDecimalString(value);
        }

        private void AddRow(string caption, string value)
        {
            // The postfix increment returns the old count as the new row's index, then grows the
            // table: the first call fills row 0 and leaves RowCount at 1.
            int row = tableValues.RowCount++;
            tableValues.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // The caption goes in column 0 and the value in column 1 of the same row.
            tableValues.Controls.Add(new Label { Text = caption + ":", AutoSize = true, Margin = new Padding(3, 4, 12, 4) }, 0, row);
            tableValues.Controls.Add(new Label { Text = value, AutoSize = true, Margin = new Padding(3, 4, 3, 4) }, 1, row);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.tableValues = new System.Windows.Forms.TableLayoutPanel();
            this.panelColor = new System.Windows.Forms.Panel();
            this.buttonClose = new PrileLin.Controls.BELMETOButton();
            this.SuspendLayout();
            // 
            // tableValues
            // 
            this.tableValues.AutoSize = true;
            this.tableValues.ColumnCount = 2;
            this.tableValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableValues.Location = new System.Drawing.Point(8, 8);
            this.tableValues.Name = "tableValues";
            this.tableValues.RowCount = 0;
            this.tableValues.Size = new System.Drawing.Size(200, 180);
            this.tableValues.TabIndex = 0;
            // 
            // panelColor
            // 
            this.panelColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelColor.Location = new System.Drawing.Point(12, 200);
            this.panelColor.Name = "panelColor";
            this.panelColor.Size = new System.Drawing.Size(25, 25);
            this.panelColor.TabIndex = 1;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Location = new System.Drawing.Point(147, 200);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 25);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "OK";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // PointInfoForm
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(234, 237);
            this.Controls.Add(this.tableValues);
            this.Controls.Add(this.panelColor);
            this.Controls.Add(this.buttonClose);
            this.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PointInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            // The caller sets Location to the mouse position.
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Point";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
