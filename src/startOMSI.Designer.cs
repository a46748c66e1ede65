namespace startOMSI
{
    partial class startOMSI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(startOMSI));
            this.labelLog = new MetroFramework.Controls.MetroLabel();
            this.kep = new MetroFramework.Controls.MetroPanel();
            this.btnLanguage = new MetroFramework.Controls.MetroButton();
            this.btnStartOmsi = new MetroFramework.Controls.MetroTile();
            this.btnCommitChanges = new MetroFramework.Controls.MetroTile();
            this.btnEnAllMap = new MetroFramework.Controls.MetroButton();
            this.btnDisAllMap = new MetroFramework.Controls.MetroButton();
            this.mapImagePanel = new MetroFramework.Controls.MetroPanel();
            this.busesLB = new Calrovik.CustomCheckedListBox();
            this.mapsLB = new Calrovik.CustomCheckedListBox();
            this.SuspendLayout();
            // 
            // labelLog
            // 
            resources.ApplyResources(this.labelLog, "labelLog");
            this.labelLog.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.labelLog.Name = "labelLog";
            this.labelLog.UseCustomForeColor = true;
            // 
            // kep
            // 
            resources.ApplyResources(this.kep, "kep");
            this.kep.HorizontalScrollbarBarColor = true;
            this.kep.HorizontalScrollbarHighlightOnWheel = false;
            this.kep.HorizontalScrollbarSize = 10;
            this.kep.Name = "kep";
            this.kep.VerticalScrollbarBarColor = true;
            this.kep.VerticalScrollbarHighlightOnWheel = false;
            this.kep.VerticalScrollbarSize = 10;
            // 
            // btnLanguage
            // 
            resources.ApplyResources(this.btnLanguage, "btnLanguage");
            this.btnLanguage.Name = "btnLanguage";
            this.btnLanguage.UseSelectable = true;
            this.btnLanguage.Click += new System.EventHandler(this.language_Click);
            // 
            // btnStartOmsi
            // 
            this.btnStartOmsi.ActiveControl = null;
            resources.ApplyResources(this.btnStartOmsi, "btnStartOmsi");
            this.btnStartOmsi.Name = "btnStartOmsi";
            this.btnStartOmsi.UseSelectable = true;
            this.btnStartOmsi.Click += new System.EventHandler(this.btnStartOmsi_Click);
            // 
            // btnCommitChanges
            // 
            this.btnCommitChanges.ActiveControl = null;
            resources.ApplyResources(this.btnCommitChanges, "btnCommitChanges");
            this.btnCommitChanges.Name = "btnCommitChanges";
            this.btnCommitChanges.UseSelectable = true;
            this.btnCommitChanges.Click += new System.EventHandler(this.btnCommitChanges_Click);
            // 
            // btnEnAllMap
            // 
            resources.ApplyResources(this.btnEnAllMap, "btnEnAllMap");
            this.btnEnAllMap.Name = "btnEnAllMap";
            this.btnEnAllMap.UseSelectable = true;
            this.btnEnAllMap.Click += new System.EventHandler(this.btnEnAllMap_Click);
            // 
            // btnDisAllMap
            // 
            resources.ApplyResources(this.btnDisAllMap, "btnDisAllMap");
            this.btnDisAllMap.Name = "btnDisAllMap";
            this.btnDisAllMap.UseSelectable = true;
            this.btnDisAllMap.Click += new System.EventHandler(this.btnDisAllMap_Click);
            // 
            // mapImagePanel
            // 
            resources.ApplyResources(this.mapImagePanel, "mapImagePanel");
            this.mapImagePanel.HorizontalScrollbarBarColor = true;
            this.mapImagePanel.HorizontalScrollbarHighlightOnWheel = false;
            this.mapImagePanel.HorizontalScrollbarSize = 10;
            this.mapImagePanel.Name = "mapImagePanel";
            this.mapImagePanel.VerticalScrollbarBarColor = true;
            this.mapImagePanel.VerticalScrollbarHighlightOnWheel = false;
            this.mapImagePanel.VerticalScrollbarSize = 10;
            // 
            // busesLB
            // 
            this.busesLB.DrawFocusedIndicator = false;
            this.busesLB.FormattingEnabled = true;
            resources.ApplyResources(this.busesLB, "busesLB");
            this.busesLB.Name = "busesLB";
            this.busesLB.GetBackColor += new Calrovik.CustomCheckedListBox.GetColorDelegate(this.busesLB_GetBackColor);
            this.busesLB.SelectedIndexChanged += new System.EventHandler(this.busesLB_SelectedIndexChanged);
            // 
            // mapsLB
            // 
            this.mapsLB.DrawFocusedIndicator = false;
            this.mapsLB.FormattingEnabled = true;
            resources.ApplyResources(this.mapsLB, "mapsLB");
            this.mapsLB.Name = "mapsLB";
            this.mapsLB.GetBackColor += new Calrovik.CustomCheckedListBox.GetColorDelegate(this.mapsLB_GetBackColor);
            this.mapsLB.SelectedIndexChanged += new System.EventHandler(this.mapsLB_SelectedIndexChanged);
            // 
            // startOMSI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mapImagePanel);
            this.Controls.Add(this.busesLB);
            this.Controls.Add(this.mapsLB);
            this.Controls.Add(this.btnStartOmsi);
            this.Controls.Add(this.btnCommitChanges);
            this.Controls.Add(this.btnEnAllMap);
            this.Controls.Add(this.btnDisAllMap);
            this.Controls.Add(this.btnLanguage);
            this.Controls.Add(this.kep);
            this.Controls.Add(this.labelLog);
            this.MaximizeBox = false;
            this.Name = "startOMSI";
            this.Resizable = false;
            this.Activated += new System.EventHandler(this.refreshOnEnter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private MetroFramework.Controls.MetroLabel labelLog;
        private MetroFramework.Controls.MetroPanel kep;
        private MetroFramework.Controls.MetroButton btnLanguage;
        private MetroFramework.Controls.MetroTile btnStartOmsi;
        private MetroFramework.Controls.MetroTile btnCommitChanges;
        private MetroFramework.Controls.MetroButton btnEnAllMap;
        private MetroFramework.Controls.MetroButton btnDisAllMap;
        private Calrovik.CustomCheckedListBox mapsLB;
        private Calrovik.CustomCheckedListBox busesLB;
        private MetroFramework.Controls.MetroPanel mapImagePanel;
    }
}
