/*
 * Shows its text as a clickable link: the text is underlined while the pointer is over it, drawn
 * in ActiveLinkColor while a mouse button is held, and set back to LinkColor on release.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenvato.Controls
{
    public sealed class LogicLink : Label
    {
        #region fields

        public Color ActiveLinkColor { get; set; } = Color.SteelBlue;

        /// <summary>
        /// Backs LinkColor; OnMouseUp restores this value, so a ForeColor set directly is replaced
        /// after the next click.
        /// </summary>
        private Color _color = Color.SteelBlue;
        #endregion

        #region properties

        public LogicLink()
        {
            Cursor = Cursors.Hand;
            ForeColor = Color.SteelBlue;
        }

        public Color LinkColor
        {
            get { return _color; }
            set
            {
                _color = value;
                ForeColor = value;
            }
        }

        #endregion

        #region methods
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // The new Font replaces the whole style with Underline alone, and OnMouseLeave sets it
            // back to Regular.
            Font = new Font(Font.FontFamily, Font.Size, FontStyle.Underline);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Font = new Font(Font.FontFamily, Font.Size, FontStyle.Regular);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ForeColor = ActiveLinkColor;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ForeColor = _color;
        }

        /// <summary>
        /// Only forwards to the base; the attribute hides it from the property grid, leaving
        /// LinkColor as the one to set.
        /// </summary>
        [Browsable(false)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
        #endregion
    }
}
