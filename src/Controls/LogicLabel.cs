using System.ComponentModel;
using System.Windows.Forms;

namespace Fenvato.Controls
{
    public class LogicLabel : Label
    {
        #region mouse events

        private const int WmLButtonClick = 0x0203;

        #endregion
        #region field(s)

        private string _clipboardText;

        #endregion

        #region properties

        [DefaultValue(false)]
        [Description(@"Overrides default behavior of Label to copy label text to clipboard on double click.")]
        public bool CopyTextOnDoubleClick
        {
            get;
            set;
        }

        #endregion

        #region method(s)

        protected override void OnDoubleClick(System.EventArgs e)
        {
            // Puts the saved text back, then forgets it so a later double-click never reuses a
            // stale value. With nothing saved the clipboard is left as it is.
            if (!string.IsNullOrEmpty(_clipboardText)) Clipboard.SetData(DataFormats.Text, _clipboardText);
            _clipboardText = null;
            base.OnDoubleClick(e);
        }

        protected override void WndProc(ref Message m)
        {
            // With copying off, the clipboard text is read as this message arrives, before base
            // processing. OnDoubleClick can then write it back.
            if (!CopyTextOnDoubleClick)
            {
                switch (m.Msg)
                {
                    case WmLButtonClick :
                        IDataObject dataObject = Clipboard.GetDataObject();
                        if (dataObject.GetDataPresent(DataFormats.Text))
                            _clipboardText = (string)dataObject.GetData(DataFormats.Text);
                        break;
                }
            }
            base.WndProc(ref m);
        }

        #endregion
    }
}
