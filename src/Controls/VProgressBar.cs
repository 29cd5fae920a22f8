/*
 * A ProgressBar whose native window is created with one extra style bit set.
 */
using System.Windows.Forms;

namespace Fenvato.Controls
{
    public class VProgressBar : ProgressBar
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // OR-ing keeps every style bit the base class asks for.
                cp.Style |= 0x04;
                return cp;
            }
        }
    }
}
