using System.ComponentModel;
using System.Windows.Forms;

namespace Fenvato.Controls
{
    public class LogicLabel : Label
    {
        #region mouse events

        private const int WmLButtonDblClk = 0x0203;

        #endregion
        #region field(s)

        private IDataObject _clipboardData;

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
            // Puts the saved clipboard back, then forgets it so a later double-click never reuses a
            // stale value. With nothing saved the clipboard is left as it is.
            if (_clipboardData?.GetFormats().Length > 0) Clipboard.SetDataObject(_clipboardData, true);
            _clipboardData = null;
            base.OnDoubleClick(e);
        }

        protected override void WndProc(ref Message m)
        {
            // With copying off, a copy of the clipboard, in every format it holds, is taken as this
            // message arrives, before base processing. OnDoubleClick can then write it back.
            if (!CopyTextOnDoubleClick)
            {
                switch (m.Msg)
                {
                    case WmLButtonDblClk :
                        IDataObject dataObject = Clipboard.GetDataObject();
                        if (dataObject != null)
                        {
                            _clipboardData = new DataObject();
                            foreach (string format in dataObject.GetFormats(false))
                                _clipboardData.SetData(format, dataObject.GetData(format));
                        }
                        break;
                }
            }
            base.WndProc(ref m);
        }

        #endregion
    }
}
