// Stand-in for Calrovik.CustomCheckedListBox, which no package registry serves: a CheckedListBox
// that paints each row's background with the colour its GetBackColor event returns.
using System.Drawing;
using System.Windows.Forms;

namespace Calrovik
{
    public class CustomCheckedListBox : CheckedListBox
    {
        public delegate Color GetColorDelegate(CustomCheckedListBox listbox, DrawItemEventArgs e);

        public event GetColorDelegate GetBackColor;

        public bool DrawFocusedIndicator { get; set; } = true;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Color back = GetBackColor == null ? e.BackColor : GetBackColor(this, e);
            if (back.A == 0)
            {
                back = BackColor;
            }
            DrawItemState state = DrawFocusedIndicator ? e.State : e.State & ~DrawItemState.Focus;
            base.OnDrawItem(new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, state, e.ForeColor, back));
        }
    }
}
