/*
 * A double-buffered panel that paints a solid border in BorderColor around its client area after
 * the normal painting.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Fenvato.Controls
{
    public sealed class LogicPanel : Panel
    {
        public Color BorderColor { get; set; } = Color.FromArgb(130, 135, 144);

        public LogicPanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Drawn after base.OnPaint so it sits on top; a new BorderColor shows at the next
            // repaint.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
        }
    }
}
