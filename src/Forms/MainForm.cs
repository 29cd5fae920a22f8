/*
 * Builds a fixed-size window whose fields and dweller list read from and write into one SaveFile
 * model. When the save raises SaveLoad, ShowSave copies the model into the controls and
 * ShowDwellers rebuilds the list. Choosing a list entry makes ShowDweller fill the dweller fields.
 * Change handlers write into the model unless _showing is set, which the Show methods set while
 * they fill controls. Import and export call WriteEdits first, so SaveFile works from JSON that
 * already holds the edits.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Fenvato.Controls;
using Fenvato.Fallout;
using Fenvato.Utilities;

namespace Fenvato.Forms
{
    /// <summary>
    /// The editor's main window: opens a vault save, shows it for editing and saves it. Edits go
    /// straight into the SaveFile's model, which Save writes back.
    /// </summary>
    public class MainForm : Form
    {
        private const string Title = "Vault editor";
        private const string SaveFilter = "Vault save (*.sav)|*.sav|Vault JSON (*.json)|*.json";
        private const string DwellerFilter = "Dweller JSON (*.json)|*.json";
        private const int RowHeight = 26;
        private const string UpdatePage = "http://updates.example/files/fosse/";

        private readonly SaveFile _save = new SaveFile();

        /// <summary>
        /// Set while the window fills its fields from the save, so that doing so writes nothing
        /// back.
        /// </summary>
        private bool _showing;

        private MenuStrip menuStrip;
        private ToolStripMenuItem saveMenuItem;
        private ToolStripMenuItem saveAsMenuItem;
        private ToolStripMenuItem dwellerMenuItem;
        private ToolStripMenuItem maxSpecialMenuItem;
        private ToolStripMenuItem exportDwellerMenuItem;
        private LogicPanel vaultPanel;
        private TextBox vaultNameTextBox;
        private LogicPanel resourcesPanel;
        private NumericUpDown capsUpDown, energyUpDown, foodUpDown, waterUpDown;
        private NumericUpDown stimpaksUpDown, radAwayUpDown, lunchBoxesUpDown, mrHandiesUpDown;
        private LogicList dwellerList;
        private LogicPanel dwellerPanel;
        private TextBox firstNameTextBox, lastNameTextBox, outfitTextBox, weaponTextBox;
        private ComboBox genderComboBox;
        private NumericUpDown happinessUpDown, healthUpDown, radiationUpDown;
        private NumericUpDown[] specialUpDowns;
        private LogicLink updateLink;

        public MainForm()
        {
            InitializeComponent();
            // Attached once; each later Load, whether from either constructor or from Open,
            // refreshes the whole window through it.
            _save.SaveLoad += (sender, e) => ShowSave();
        }

        /// <summary>
        /// Opens with the save at <paramref name="file"/> loaded.
        /// </summary>
        public MainForm(string file) : this()
        {
            // Chaining to this() builds the controls and attaches SaveLoad first, so this load is
            // shown at once.
            _save.Load(file);
        }

        /// <summary>
        /// The list is single-select, and each entry's Tag is the model's own Dweller, so edits
        /// made through this property change the save.
        /// </summary>
        private Dweller SelectedDweller =>
            dwellerList.SelectedItems.Count > 0 ? (Dweller)dwellerList.SelectedItems[0].Tag : null;

        /// <summary>
        /// Lays out the controls at fixed pixel positions and wires each field to its model
        /// property. Resource fields write to _save.Resources; name, gender, outfit and weapon go
        /// through EditDweller; the other dweller fields use SelectedDweller directly. The SPECIAL
        /// loop copies i into stat because each lambda would otherwise read the loop's final value,
        /// 7, which is past the end of the stats array. Save-dependent controls start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            saveMenuItem = new ToolStripMenuItem("&Save", null, (sender, e) => _save.Save(), "saveMenuItem")
                { ShortcutKeys = Keys.Control | Keys.S };
            saveAsMenuItem = new ToolStripMenuItem("Save &As...", null, OnSaveAs, "saveAsMenuItem");
            maxSpecialMenuItem = new ToolStripMenuItem("&Max SPECIAL", null, OnMaxSpecial, "maxSpecialMenuItem");
            exportDwellerMenuItem = new ToolStripMenuItem("&Export dweller...", null, OnExportDweller, "exportDwellerMenuItem");
            dwellerMenuItem = new ToolStripMenuItem("&Dweller", null, new ToolStripItem[]
            {
                maxSpecialMenuItem,
                new ToolStripMenuItem("&Import dweller...", null, OnImportDweller, "importDwellerMenuItem"),
                exportDwellerMenuItem
            }) { Name = "dwellerMenuItem" };

            menuStrip = new MenuStrip { Name = "menuStrip" };
            menuStrip.Items.Add(new ToolStripMenuItem("&File", null, new ToolStripItem[]
            {
                new ToolStripMenuItem("&Open...", null, OnOpen, "openMenuItem") { ShortcutKeys = Keys.Control | Keys.O },
                saveMenuItem,
                saveAsMenuItem,
                new ToolStripSeparator(),
                new ToolStripMenuItem("E&xit", null, (sender, e) => Close(), "exitMenuItem")
            }));
            menuStrip.Items.Add(dwellerMenuItem);

            vaultPanel = Group("vaultPanel", null, new Rectangle(8, 32, 784, 36));
            vaultNameTextBox = Field(vaultPanel, "Vault name", 0, 0, new TextBox { Name = "vaultNameTextBox", Width = 200 });
            vaultNameTextBox.TextChanged += (sender, e) => { if (!_showing) _save.VaultName = vaultNameTextBox.Text; };

            resourcesPanel = Group("resourcesPanel", "Resources", new Rectangle(8, 94, 200, 8 * RowHeight + 12));
            capsUpDown = Number(resourcesPanel, "Caps", 0, 0, 0, int.MaxValue, value => _save.Resources.Caps = (double)value);
            energyUpDown = Number(resourcesPanel, "Energy", 1, 0, 0, int.MaxValue, value => _save.Resources.Energy = (double)value);
            foodUpDown = Number(resourcesPanel, "Food", 2, 0, 0, int.MaxValue, value => _save.Resources.Food = (double)value);
            waterUpDown = Number(resourcesPanel, "Water", 3, 0, 0, int.MaxValue, value => _save.Resources.Water = (double)value);
            stimpaksUpDown = Number(resourcesPanel, "Stimpaks", 4, 0, 0, int.MaxValue, value => _save.Resources.Stimpaks = (int)value);
            radAwayUpDown = Number(resourcesPanel, "RadAway", 5, 0, 0, int.MaxValue, value => _save.Resources.RadAway = (int)value);
            lunchBoxesUpDown = Number(resourcesPanel, "Lunch boxes", 6, 0, 0, int.MaxValue, value => _save.Resources.LunchBoxes = (int)value);
            mrHandiesUpDown = Number(resourcesPanel, "Mr Handies", 7, 0, 0, int.MaxValue, value => _save.Resources.MrHandies = (int)value);

            Controls.Add(new LogicLabel { Text = "Dwellers", Location = new Point(216, 76), AutoSize = true });
            dwellerList = new LogicList
            {
                Name = "dwellerList",
                Bounds = new Rectangle(216, 94, 200, 360),
                FullRowSelect = true,
                HideSelection = false,
                MultiSelect = false,
                HeaderStyle = ColumnHeaderStyle.None
            };
            dwellerList.Columns.Add("Name", 176);
            dwellerList.SelectedIndexChanged += (sender, e) => ShowDweller();
            Controls.Add(dwellerList);

            dwellerPanel = Group("dwellerPanel", "Dweller", new Rectangle(424, 94, 368, 8 * RowHeight + 12));
            firstNameTextBox = Field(dwellerPanel, "First name", 0, 0, new TextBox { Name = "firstNameTextBox", Width = 90 });
            firstNameTextBox.TextChanged += (sender, e) => EditDweller(dweller => dweller.FirstName = firstNameTextBox.Text);
            lastNameTextBox = Field(dwellerPanel, "Last name", 1, 0, new TextBox { Name = "lastNameTextBox", Width = 90 });
            lastNameTextBox.TextChanged += (sender, e) => EditDweller(dweller => dweller.LastName = lastNameTextBox.Text);
            genderComboBox = Field(dwellerPanel, "Gender", 2, 0, new ComboBox { Name = "genderComboBox", Width = 90, DropDownStyle = ComboBoxStyle.DropDownList });
            genderComboBox.Items.AddRange(new object[] { Gender.Female, Gender.Male });
            genderComboBox.SelectedIndexChanged += (sender, e) => EditDweller(dweller => dweller.Gender = (Gender)genderComboBox.SelectedItem);
            happinessUpDown = Number(dwellerPanel, "Happiness", 3, 0, 0, 100, value => SelectedDweller.Happiness = (double)value);
            healthUpDown = Number(dwellerPanel, "Health", 4, 0, 0, int.MaxValue, value => SelectedDweller.Health = (double)value);
            radiationUpDown = Number(dwellerPanel, "Radiation", 5, 0, 0, int.MaxValue, value => SelectedDweller.Radiation = (double)value);
            outfitTextBox = Field(dwellerPanel, "Outfit", 6, 0, new TextBox { Name = "outfitTextBox", Width = 90 });
            outfitTextBox.TextChanged += (sender, e) => EditDweller(dweller => dweller.Outfit.Id = outfitTextBox.Text);
            weaponTextBox = Field(dwellerPanel, "Weapon", 7, 0, new TextBox { Name = "weaponTextBox", Width = 90 });
            weaponTextBox.TextChanged += (sender, e) => EditDweller(dweller => dweller.Weapon.Id = weaponTextBox.Text);

            specialUpDowns = new NumericUpDown[7];
            for (int i = 0; i < 7; i++)
            {
                int stat = i;
                specialUpDowns[i] = Number(dwellerPanel, "SPECIAL"[i].ToString(), i, 1, 1, 10, value => Stats(SelectedDweller)[stat].Level = (int)value);
            }
            foreach (var upDown in new[] { energyUpDown, foodUpDown, waterUpDown, happinessUpDown, healthUpDown, radiationUpDown })
                upDown.DecimalPlaces = 2;

            updateLink = new LogicLink { Name = "updateLink", Location = new Point(8, 440), AutoSize = true, Visible = false };
            updateLink.Click += (sender, e) => Process.Start(UpdatePage);
            Controls.Add(updateLink);

            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            ClientSize = new Size(800, 464);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = Title;
            ShowSaveEnabled(false);
            ShowDweller();
        }

        /// <summary>
        /// A frame, with its caption above it when it has one.
        /// </summary>
        private LogicPanel Group(string name, string caption, Rectangle bounds)
        {
            // A caption sits 18 pixels above the frame, outside it; the vault panel passes null
            // and gets none.
            if (caption != null)
                Controls.Add(new LogicLabel { Text = caption, Location = new Point(bounds.X, bounds.Y - 18), AutoSize = true });

            var panel = new LogicPanel { Name = name, Bounds = bounds };
            Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// Puts a captioned field in a frame, at a row of its left or right column.
        /// </summary>
        private static T Field<T>(LogicPanel panel, string caption, int row, int column, T field) where T : Control
        {
            // Column 1 holds the one-letter SPECIAL captions, so its field sits 24 pixels from its
            // caption, against 84 in column 0. For row 2, column 1, the label is at (208, 62) and
            // the field at (232, 58); the label is 4 pixels lower so its text lines up with the
            // field's.
            var left = 8 + column * 200;
            panel.Controls.Add(new LogicLabel { Text = caption, Location = new Point(left, 10 + row * RowHeight), AutoSize = true });
            field.Location = new Point(left + (column == 0 ? 84 : 24), 6 + row * RowHeight);
            panel.Controls.Add(field);
            return field;
        }

        /// <summary>
        /// A number field whose edits are handed to <paramref name="set"/>, named after its
        /// caption in camel case: "Lunch boxes" gives lunchBoxesUpDown.
        /// </summary>
        private NumericUpDown Number(LogicPanel panel, string caption, int row, int column, decimal minimum, decimal maximum, Action<decimal> set)
        {
            // The SPECIAL caption "S" gives "sUpDown", since Substring(1) of a one-letter word is
            // empty.
            var upDown = Field(panel, caption, row, column, new NumericUpDown
            {
                Name = string.Concat(caption.Split(' ').Select((word, i) =>
                    (i == 0 ? char.ToLower(word[0]) : char.ToUpper(word[0])) + word.Substring(1))) + "UpDown",
                Minimum = minimum,
                Maximum = maximum,
                Width = column == 0 ? 90 : 50
            });
            upDown.ValueChanged += (sender, e) => { if (!_showing) set(upDown.Value); };
            return upDown;
        }

        /// <summary>
        /// Same order as the "SPECIAL" captions, so index i here and in specialUpDowns is the same
        /// stat. The array is new on each call but holds the dweller's own Stat objects.
        /// </summary>
        private static Stat[] Stats(Dweller dweller)
        {
            var special = dweller.Special;
            return new[] { special.S, special.P, special.E, special.C, special.I, special.A, special.L };
        }

        private static string FullName(Dweller dweller)
        {
            return dweller.FirstName + " " + dweller.LastName;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The update site is asked off the window's thread, so a missing site holds nothing up.
            Task.Run(() => CheckForUpdate());
        }

        /// <summary>
        /// Shows the update link when the update site publishes a newer version than this one.
        /// </summary>
        private void CheckForUpdate()
        {
            // With no update site the published version is 0.0.0, so the link stays hidden.
            var published = App.UploadVersion;
            // Runs on a thread-pool thread, so the link is changed on the window's thread through
            // BeginInvoke.
            if (published > App.CurrentVersion)
                BeginInvoke(new Action(() =>
                {
                    updateLink.Text = "Version " + published + " is available";
                    updateLink.Visible = true;
                }));
        }

        private void OnOpen(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Vault save (*.sav;*.json)|*.sav;*.json" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _save.Load(dialog.FileName);
        }

        private void OnSaveAs(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = SaveFilter })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _save.Save(dialog.FileName);
        }

        private void OnMaxSpecial(object sender, EventArgs e)
        {
            // The fields do not follow model changes on their own, so the dweller is shown again
            // to refill them.
            SelectedDweller.MaxSpecial();
            ShowDweller();
        }

        private void OnImportDweller(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = DwellerFilter })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // ImportDweller reloads the dwellers from the JSON, so the edits go there first.
                WriteEdits();
                _save.ImportDweller(dialog.FileName);
                // Rebuilding leaves nothing selected, so the dweller fields stay disabled until a
                // new choice is made.
                ShowDwellers();
            }
        }

        private void OnExportDweller(object sender, EventArgs e)
        {
            var dweller = SelectedDweller;
            using (var dialog = new SaveFileDialog { Filter = DwellerFilter, FileName = FullName(dweller) })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // ExportDweller copies from the JSON, so the edits go there first.
                WriteEdits();
                // The dweller is named by Id, not by its list position.
                _save.ExportDweller(dialog.FileName, dweller.Id);
            }
        }

        private void WriteEdits()
        {
            _save.SaveResources();
            _save.SaveDwellers();
        }

        /// <summary>
        /// Runs on SaveFile.SaveLoad, each time a save is opened.
        /// </summary>
        private void ShowSave()
        {
            Text = Path.GetFileName(_save.Path) + " - " + Title;
            ShowSaveEnabled(true);

            // Held across all resource fields, so neither their new values nor any clamping by
            // SetValue is written back. It is cleared before ShowDwellers, which sets it again
            // through ShowDweller.
            _showing = true;
            vaultNameTextBox.Text = _save.VaultName;
            var resources = _save.Resources;
            SetValue(capsUpDown, resources.Caps);
            SetValue(energyUpDown, resources.Energy);
            SetValue(foodUpDown, resources.Food);
            SetValue(waterUpDown, resources.Water);
            SetValue(stimpaksUpDown, resources.Stimpaks);
            SetValue(radAwayUpDown, resources.RadAway);
            SetValue(lunchBoxesUpDown, resources.LunchBoxes);
            SetValue(mrHandiesUpDown, resources.MrHandies);
            _showing = false;

            ShowDwellers();
        }

        private void ShowSaveEnabled(bool loaded)
        {
            saveMenuItem.Enabled = saveAsMenuItem.Enabled = dwellerMenuItem.Enabled = loaded;
            vaultPanel.Enabled = resourcesPanel.Enabled = loaded;
        }

        private void ShowDwellers()
        {
            // The true arguments keep LogicList's ItemCollection in step with the shown items, as
            // LogicListRaisesItemEventsAfterItemsChanged traces.
            dwellerList.ClearItems(true);
            foreach (var dweller in _save.Dwellers)
                dwellerList.AddItem(new ListViewItem(FullName(dweller)) { Tag = dweller }, true);
            ShowDweller();
        }

        /// <summary>
        /// Fills the dweller fields from the selected dweller; with none they are unavailable.
        /// </summary>
        private void ShowDweller()
        {
            var dweller = SelectedDweller;
            // Right after a save loads or the list is rebuilt nothing is selected, so this
            // disables the fields and the two dweller menu items.
            dwellerPanel.Enabled = maxSpecialMenuItem.Enabled = exportDwellerMenuItem.Enabled = dweller != null;
            if (dweller == null)
                return;

            _showing = true;
            firstNameTextBox.Text = dweller.FirstName;
            lastNameTextBox.Text = dweller.LastName;
            genderComboBox.SelectedItem = dweller.Gender;
            SetValue(happinessUpDown, dweller.Happiness);
            // Set before the value so Health is clamped to this dweller's MaxHealth, not the
            // previous one's. When the new Maximum is below Value, the control lowers Value
            // itself, and _showing keeps that from reaching the model.
            healthUpDown.Maximum = (decimal)dweller.MaxHealth;
            SetValue(healthUpDown, dweller.Health);
            SetValue(radiationUpDown, dweller.Radiation);
            outfitTextBox.Text = dweller.Outfit.Id;
            weaponTextBox.Text = dweller.Weapon.Id;
            var stats = Stats(dweller);
            for (int i = 0; i < stats.Length; i++)
                SetValue(specialUpDowns[i], stats[i].Level);
            _showing = false;
        }

        /// <summary>
        /// Hands an edit of a dweller field to the selected dweller, and keeps its list entry on
        /// its name.
        /// </summary>
        private void EditDweller(Action<Dweller> edit)
        {
            // This way, filling the fields in ShowDweller or ShowSave neither writes back nor
            // renames the list entry.
            if (_showing)
                return;

            edit(SelectedDweller);
            // Rewritten after every edit, including gender, outfit and weapon edits, which leave
            // the name as it was.
            dwellerList.SelectedItems[0].Text = FullName(SelectedDweller);
        }

        private static void SetValue(NumericUpDown upDown, double value)
        {
            // Assigning a Value outside Minimum..Maximum throws, so it is clamped first: a
            // happiness of 120.5 against Maximum 100 shows 100, and a negative radiation shows 0.
            upDown.Value = Math.Max(upDown.Minimum, Math.Min(upDown.Maximum, (decimal)value));
        }
    }
}
