/*
 * Loads and saves a game save held as a JSON document, either encrypted with a fixed key (.sav) or
 * as plain text (.json). Load parses the file into _json, records Path, then unpacks resources and
 * dwellers and raises SaveLoad. Save first writes resources and dwellers back into _json, then
 * serializes it and raises SaveSave. Both methods catch every exception and report it in a message
 * box instead of rethrowing.
 */
namespace Fenvato.Fallout {
    using Fenvato.Cryptography;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Save file operations and data
    /// </summary>
    public partial class SaveFile
    {
        /// <summary>
        /// Passed to Crypto.Crypt as the key for both decrypting on load and encrypting on save, so
        /// the two must match.
        /// </summary>
        private const string key = "PlayerData";

        /// <summary>
        /// Get-only, so callers change the contents of this one list rather than replacing it.
        /// </summary>
        public List<Dweller> Dwellers { get; } =
            new List<Dweller>();

        /// <summary>
        /// Resource has been located, opened and serialized.
        /// </summary>
        public event EventHandler SaveLoad;

        /// <summary>
        /// Resource has been serialized and saved.
        /// </summary>
        public event EventHandler SaveSave;

        public SaveFile() { }

        /// <summary>
        /// Initialize a new SaveFile instance with the specified file path.
        /// </summary>
        public SaveFile(string file)
        {
            // Failures are reported by Load's message box, so construction itself never throws for
            // a bad file.
            Load(file);
        }

        public void Save(string file)
        {
            // The null-conditional guards a null path, as when Save() runs before any Load has set
            // Path.
            var ext = System.IO.Path.GetExtension(file)?.ToLowerInvariant();
            try
            {
                // These run before serializing so that the written document carries the current
                // in-memory resources and dwellers.
                SaveResources();
                SaveDwellers();

                // The extension comparison ignores case. Any other extension writes nothing,
                // but SaveSave still fires.
                switch (ext)
                {
                    case ".sav":
                        string json =
                            Crypto.Crypt(
                                CryptMode.Encrypt,
                                _json.ToString(),
                                key
                            );
                        File.WriteAllText(file, json);
                        break;
                    case ".json":
                        File.WriteAllText(file, _json.ToString());
                        break;
                }

                // Event arguments are always null; handlers must not read them.
                SaveSave?.Invoke(this, null);
            }
            catch (Exception ex)
            {
                // Under a debugger the raw message and stack trace are shown first, followed by
                // the user-facing error.
                if (Debugger.IsAttached)
                    MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));

                MessageBox.Show(string.Format(
                    "Something went wrong when trying to save \"{0}\".",
                        System.IO.Path.GetFileName(file)),
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                );
            }
        }

        public void Save()
        {
            Save(Path);
        }

        public void Load(string file)
        {
            // A missing file returns silently: no message, no event, and Path and _json keep their
            // previous values.
            if (!File.Exists(file))
                return;

            var ext = System.IO.Path.GetExtension(file).ToLowerInvariant();
            try
            {
                var json = File.ReadAllText(file);
                // For any other extension _json is left as it was, yet Path is still updated and
                // loading continues.
                switch (ext)
                {
                    case ".sav":
                        var decrypt =
                            Crypto.Crypt(
                                CryptMode.Decrypt,
                                json,
                                key
                            );
                        _json = JObject.Parse(decrypt);
                        break;
                    case ".json":
                        _json = JObject.Parse(json);
                        break;
                }

                // Set only after parsing succeeds, so a malformed file leaves Path unchanged; an
                // exception from LoadResources or LoadDwellers comes after this point.
                Path = file;

                LoadResources();
                LoadDwellers();

                SaveLoad?.Invoke(this, null);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(string.Format(
                        "{0}\r\n\r\n{1}",
                        ex.Message, ex.StackTrace
                    ));

                MessageBox.Show(string.Format(
                    "Unable to load \"{0}\".\r\n" + (ext == ".sav"
                        ? "Invalid Fallout Shelter save file."
                        : "Invalid save json document."),
                     System.IO.Path.GetFileName(file)),
                     "Error",
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Error
                 );
            }
        }

        public string VaultName
        {
            // Reads and writes vault.VaultName in the document reached through Json.
            get => Json.vault.VaultName;
            set => Json.vault.VaultName = value;
        }
    }
}
