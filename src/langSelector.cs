/*
 * Offers the names of the languages enum in a list; picking one stores it as the language setting,
 * saves the settings and closes the form.
 */
using MetroFramework.Forms;
using System;

namespace startOMSI
{
    public partial class langSelector : MetroForm
    {
        public langSelector()
        {
            InitializeComponent();
            languagesLB.Items.AddRange(Enum.GetNames(typeof(startOMSI.languages)));
        }

        private void languagesLB_SelectedIndexChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.language = languagesLB.SelectedItem.ToString();
            Properties.Settings.Default.Save();
            this.Close();
        }
    }
}
