// Stand-in for the MetroFramework UI library, which no package registry serves: only the types and
// members that startOMSI uses, each on top of the Windows Forms control it extends.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework
{
    public enum MetroLabelSize
    {
        Small,
        Medium,
        Tall
    }
}

namespace MetroFramework.Drawing
{
}

namespace MetroFramework.Forms
{
    public class MetroForm : Form
    {
        public bool Resizable
        {
            get { return FormBorderStyle == FormBorderStyle.Sizable; }
            set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
        }

        // A MetroForm draws its title inside the window.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font title = new Font(Font.FontFamily, 18f))
            {
                TextRenderer.DrawText(e.Graphics, Text, title, new Point(20, 15), ForeColor);
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}

namespace MetroFramework.Controls
{
    public class MetroLabel : Label
    {
        private MetroLabelSize fontSize = MetroLabelSize.Medium;

        public MetroLabelSize FontSize
        {
            get { return fontSize; }
            set
            {
                fontSize = value;
                Font = new Font(Font.FontFamily, value == MetroLabelSize.Small ? 9f : value == MetroLabelSize.Medium ? 11f : 14f);
            }
        }

        public bool UseCustomForeColor { get; set; }

        public override Color ForeColor
        {
            // Without UseCustomForeColor this stub always gives black, whereas MetroFramework
            // takes the label colour from the current theme.
            get { return UseCustomForeColor ? base.ForeColor : Color.Black; }
            set { base.ForeColor = value; }
        }
    }

    public class MetroPanel : Panel
    {
        /// <summary>
        /// These scrollbar properties only store their values in this stub; the real MetroPanel
        /// applies them to the scrollbars it draws.
        /// </summary>
        public bool HorizontalScrollbarBarColor { get; set; }
        public bool HorizontalScrollbarHighlightOnWheel { get; set; }
        public int HorizontalScrollbarSize { get; set; }
        public bool VerticalScrollbarBarColor { get; set; }
        public bool VerticalScrollbarHighlightOnWheel { get; set; }
        public int VerticalScrollbarSize { get; set; }
    }

    public class MetroButton : Button
    {
        public bool UseSelectable
        {
            get { return GetStyle(ControlStyles.Selectable); }
            set { SetStyle(ControlStyles.Selectable, value); }
        }
    }

    public class MetroTile : MetroButton
    {
        private Control activeControl;

        public Control ActiveControl
        {
            get { return activeControl; }
            set
            {
                if (activeControl != null)
                {
                    Controls.Remove(activeControl);
                }
                activeControl = value;
                if (value != null)
                {
                    Controls.Add(value);
                }
            }
        }
    }
}
