using System.Linq;
using System.Windows.Forms;
using Fenvato.Forms;
using Xunit;

namespace Fenvato.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// A control or menu item of the window by its Name (Mono's ToolStripItemCollection.Find
        /// does not look into drop-downs).
        /// </summary>
        public static T Find<T>(Form form, string name) where T : class
        {
            var menu = (MenuStrip)form.Controls.Find("menuStrip", false)[0];
            return FindItem(menu.Items, name) as T ?? form.Controls.Find(name, true)[0] as T;
        }

        private static ToolStripItem FindItem(ToolStripItemCollection items, string name)
        {
            return items.Cast<ToolStripItem>()
                .Select(item => item.Name == name ? item : item is ToolStripMenuItem menu ? FindItem(menu.DropDownItems, name) : null)
                .FirstOrDefault(item => item != null);
        }

        [Fact]
        public void OpensWithTheSaveLoadedAndSaveAvailable()
        {
            using (var empty = new MainForm())
                Assert.False(Find<ToolStripMenuItem>(empty, "saveMenuItem").Enabled);

            using (var form = new MainForm(SaveFileTests.Sample))
            {
                Assert.True(Find<ToolStripMenuItem>(form, "saveMenuItem").Enabled);
                Assert.True(Find<ToolStripMenuItem>(form, "saveAsMenuItem").Enabled);
                Assert.Contains("vault.json", form.Text);
            }
        }
    }
}
