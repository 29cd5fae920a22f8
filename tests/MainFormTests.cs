/*
 * Drives the main window through its named controls and menu items, then checks the enabled state,
 * the title and what Save writes to disk. Find searches the menu strip's items first and then
 * every control of the form, and UpdateTests uses it too. The editing test works on a temporary
 * copy from SaveFileTests.CopyOfSample. After the form is disposed, it reads that copy back with a
 * fresh SaveFile, so the asserts check the file and not the window's memory.
 */
using System.Linq;
using System.Windows.Forms;
using Fenvato.Controls;
using Fenvato.Fallout;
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
            // Only top-level controls are searched for the menu strip, and if none is named
            // menuStrip, indexing the empty result throws.
            var menu = (MenuStrip)form.Controls.Find("menuStrip", false)[0];
            // A menu item of the wrong type casts to null and falls through to the control search;
            // if that finds nothing either, the [0] throws instead of returning null.
            return FindItem(menu.Items, name) as T ?? form.Controls.Find(name, true)[0] as T;
        }

        private static ToolStripItem FindItem(ToolStripItemCollection items, string name)
        {
            // Depth first: each item is matched before its drop-down, and FirstOrDefault stops the
            // lazy Select at the first hit; the result is null when nothing matches.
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

        [Fact]
        public void EditsInTheWindowAreWhatSaveWrites()
        {
            var file = SaveFileTests.CopyOfSample();
            using (var form = new MainForm(file))
            {
                form.Show();
                Find<TextBox>(form, "vaultNameTextBox").Text = "202";
                Find<NumericUpDown>(form, "capsUpDown").Value = 4321;
                var list = Find<LogicList>(form, "dwellerList");
                // Selecting the second dweller, Ben Kale in the sample, points the detail boxes at
                // him, and the list's text follows the first-name edit.
                list.Items[1].Selected = true;
                Find<TextBox>(form, "firstNameTextBox").Text = "Bo";
                Find<NumericUpDown>(form, "sUpDown").Value = 8;
                Assert.Equal("Bo Kale", list.Items[1].Text);

                Find<ToolStripMenuItem>(form, "saveMenuItem").PerformClick();
            }

            var saved = new SaveFile(file);
            Assert.Equal("202", saved.VaultName);
            Assert.Equal(4321.0, saved.Resources.Caps);
            // Energy was not edited, so it keeps the sample's 640.25. Ada's strength of 3 and
            // Ben's perception of 6 show that only the edited fields changed.
            Assert.Equal(640.25, saved.Resources.Energy);
            Assert.Equal(new[] { "Ada", "Bo" }, saved.Dwellers.Select(d => d.FirstName));
            Assert.Equal(8, saved.Dwellers[1].Special.S.Level);
            Assert.Equal(6, saved.Dwellers[1].Special.P.Level);
            Assert.Equal(3, saved.Dwellers[0].Special.S.Level);
        }

        [Fact]
        public void MaxSpecialShowsTenForTheSelectedDweller()
        {
            using (var form = new MainForm(SaveFileTests.Sample))
            {
                form.Show();
                var maxSpecial = Find<ToolStripMenuItem>(form, "maxSpecialMenuItem");
                // Disabled until a dweller is selected.
                Assert.False(maxSpecial.Enabled);

                Find<LogicList>(form, "dwellerList").Items[0].Selected = true;
                maxSpecial.PerformClick();

                // Assert.All walks the characters of "special", so it checks sUpDown, pUpDown and
                // so on through lUpDown.
                Assert.All("special", stat => Assert.Equal(10, Find<NumericUpDown>(form, stat + "UpDown").Value));
            }
        }
    }
}
