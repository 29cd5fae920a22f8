/*
 * Exposes a raw window handle as an IWin32Window for WinForms calls that take an owner window.
 */
using System;
using System.Windows.Forms;

namespace SyvoNia.Controls
{
    public class WindowWrapper : IWin32Window
    {
        public IntPtr Handle { get; }

        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }
    }
}
