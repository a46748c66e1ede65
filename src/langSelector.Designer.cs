namespace startOMSI
{
    partial class langSelector
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.languagesLB = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // languagesLB
            // 
            this.languagesLB.FormattingEnabled = true;
            this.languagesLB.Location = new System.Drawing.Point(23, 63);
            this.languagesLB.Name = "languagesLB";
            this.languagesLB.Size = new System.Drawing.Size(314, 56);
            this.languagesLB.SelectedIndexChanged += new System.EventHandler(this.languagesLB_SelectedIndexChanged);
            // 
            // langSelector
            // 
            this.ClientSize = new System.Drawing.Size(360, 140);
            this.Controls.Add(this.languagesLB);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "langSelector";
            this.Resizable = false;
            this.Text = "Language / Sprache / Nyelv";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListBox languagesLB;
    }
}
