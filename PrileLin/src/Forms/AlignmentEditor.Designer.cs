namespace PrileLin.Forms
{
    partial class AlignmentEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.AlignmentView = new PrileLin.Views.AlignmentView();
            this.SuspendLayout();
            // 
            // AlignmentView
            // 
            this.AlignmentView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AlignmentView.Location = new System.Drawing.Point(3, 63);
            this.AlignmentView.Name = "AlignmentView";
            this.AlignmentView.Size = new System.Drawing.Size(800, 451);
            this.AlignmentView.TabIndex = 0;
            this.AlignmentView.ViewContainer = null;
            this.AlignmentView.Load += new System.EventHandler(this.AlignmentView_Load);
            // 
            // AlignmentEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(41)))), ((int)(((byte)(51)))));
            this.ClientSize = new System.Drawing.Size(800, 503);
            this.Controls.Add(this.AlignmentView);
            this.Name = "AlignmentEditor";
            this.Text = "AlignmentEditor";
            this.ResumeLayout(false);

        }

        private PrileLin.Views.AlignmentView AlignmentView;
    }
}
