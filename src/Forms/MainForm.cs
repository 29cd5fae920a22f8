using System;
using System.IO;
using System.Windows.Forms;
using Fenvato.Fallout;

namespace Fenvato.Forms
{
    /// <summary>
    /// The editor's main window: opens a vault save, shows it for editing and saves it.
    /// </summary>
    public class MainForm : Form
    {
        private const string Title = "Vault editor";
        private const string SaveFilter = "Vault save (*.sav)|*.sav|Vault JSON (*.json)|*.json";

        private readonly SaveFile _save = new SaveFile();

        private MenuStrip menuStrip;
        private ToolStripMenuItem saveMenuItem;
        private ToolStripMenuItem saveAsMenuItem;

        public MainForm()
        {
            InitializeComponent();
            _save.SaveLoad += (sender, e) => ShowSave();
        }

        /// <summary>
        /// Opens with the save at <paramref name="file"/> loaded.
        /// </summary>
        public MainForm(string file) : this()
        {
            _save.Load(file);
        }

        private void InitializeComponent()
        {
            saveMenuItem = new ToolStripMenuItem("&Save", null, (sender, e) => _save.Save(), "saveMenuItem")
                { ShortcutKeys = Keys.Control | Keys.S, Enabled = false };
            saveAsMenuItem = new ToolStripMenuItem("Save &As...", null, OnSaveAs, "saveAsMenuItem") { Enabled = false };

            menuStrip = new MenuStrip { Name = "menuStrip" };
            menuStrip.Items.Add(new ToolStripMenuItem("&File", null, new ToolStripItem[]
            {
                new ToolStripMenuItem("&Open...", null, OnOpen, "openMenuItem") { ShortcutKeys = Keys.Control | Keys.O },
                saveMenuItem,
                saveAsMenuItem,
                new ToolStripSeparator(),
                new ToolStripMenuItem("E&xit", null, (sender, e) => Close(), "exitMenuItem")
            }));

            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            ClientSize = new System.Drawing.Size(800, 464);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = Title;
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

        /// <summary>
        /// Runs on SaveFile.SaveLoad, each time a save is opened.
        /// </summary>
        private void ShowSave()
        {
            Text = Path.GetFileName(_save.Path) + " - " + Title;
            saveMenuItem.Enabled = saveAsMenuItem.Enabled = true;
        }
    }
}
