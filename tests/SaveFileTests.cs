/*
 * Checks SaveFile against the sample save: the values it reads, the encrypted .sav round trip,
 * writing resources back into the JSON, and exporting and importing a dweller. Sample is the copy
 * in data next to the test binaries. Tests that write to disk use CopyOfSample, which makes a new
 * random temporary folder on each call. The assembly attribute below turns off parallel runs for
 * every test class in this assembly, the window tests included.
 */
using System.IO;
using System.Linq;
using Fenvato.Fallout;
using Newtonsoft.Json.Linq;
using Xunit;

// Windows Forms under Mono is driven from one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenvato.Tests
{
    public class SaveFileTests
    {
        public static string Sample => Path.Combine(System.AppContext.BaseDirectory, "data", "vault.json");

        /// <summary>
        /// A copy of the sample save in a new temporary folder, so a test may overwrite it.
        /// </summary>
        public static string CopyOfSample(string extension = ".json")
        {
            // GetRandomFileName gives each call its own folder, so File.Copy never meets an
            // existing vault.json.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, "vault.json");
            File.Copy(Sample, file);
            if (extension == ".json")
                return file;
            // For another extension, such as .sav, the JSON copy is loaded and saved as vault.sav
            // beside it, and that path is returned. The test below expects such a .sav to come out
            // encrypted.
            var copy = Path.ChangeExtension(file, extension);
            new SaveFile(file).Save(copy);
            return copy;
        }

        [Fact]
        public void OpeningJsonGivesVaultNameResourcesAndDwellers()
        {
            var save = new SaveFile(Sample);

            Assert.Equal("101", save.VaultName);
            Assert.Equal(1500.0, save.Resources.Caps);
            Assert.Equal(640.25, save.Resources.Energy);
            Assert.Equal(320.5, save.Resources.Food);
            Assert.Equal(410.0, save.Resources.Water);
            Assert.Equal(7, save.Resources.Stimpaks);
            Assert.Equal(4, save.Resources.RadAway);
            Assert.Equal(2, save.Resources.LunchBoxes);
            Assert.Equal(1, save.Resources.MrHandies);

            // Dwellers keep the file's order, and their ids 1 and 4 show that ids need not be
            // consecutive.
            Assert.Equal(new[] { "Ada Moss", "Ben Kale" }, save.Dwellers.Select(d => d.FirstName + " " + d.LastName));
            var ben = save.Dwellers[1];
            Assert.Equal(4, ben.Id);
            Assert.Equal(Gender.Male, ben.Gender);
            Assert.Equal(75.5, ben.Happiness);
            Assert.Equal(105.0, ben.MaxHealth);
            Assert.Equal(2.5, ben.Radiation);
            // Levels are listed in S, P, E, C, I, A, L order.
            Assert.Equal(new[] { 1, 6, 1, 1, 2, 1, 9 }, new[] { ben.Special.S, ben.Special.P, ben.Special.E, ben.Special.C, ben.Special.I, ben.Special.A, ben.Special.L }.Select(s => s.Level));
            Assert.Equal(70, ben.Special.L.Experience);
            Assert.Equal("LabCoat", ben.Outfit.Id);
            Assert.Equal("Weapon", ben.Weapon.Type);
        }

        [Fact]
        public void SavWritesEncryptedTextThatLoadsBackAndJsonStaysPlain()
        {
            var sav = CopyOfSample(".sav");
            var text = File.ReadAllText(sav);
            Assert.DoesNotContain("VaultName", text);
            Assert.Throws<Newtonsoft.Json.JsonReaderException>(() => JObject.Parse(text));

            var loaded = new SaveFile(sav);
            Assert.Equal(sav, loaded.Path);
            // Both sides go through JObject.ToString, so only the content is compared and
            // formatting differences don't matter.
            Assert.Equal(JObject.Parse(File.ReadAllText(Sample)).ToString(), loaded.Json.ToString());

            // vault.sav becomes vault.copy.json in the same folder. Saved under a .json name, the
            // same data is written as plain JSON.
            var json = Path.ChangeExtension(sav, ".copy.json");
            loaded.Save(json);
            Assert.Equal("101", (string)JObject.Parse(File.ReadAllText(json))["vault"]["VaultName"]);
        }

        [Fact]
        public void SaveResourcesRewritesLunchBoxesAndHandiesAndKeepsOtherTypes()
        {
            var save = new SaveFile(Sample);
            save.Resources.LunchBoxes = 1;
            save.Resources.MrHandies = 3;
            save.Resources.Caps = 99;

            // Changes to Resources reach Json only through SaveResources. save.Json is dynamic, so
            // the paths below are resolved only at run time.
            save.SaveResources();

            Assert.Equal(new[] { 2, 0, 1, 1, 1 }, ((JArray)save.Json.vault.LunchBoxesByType).Select(x => (int)x));
            // Caps are written to the Nuka field under vault.storage.resources.
            Assert.Equal(99.0, (double)save.Json.vault.storage.resources.Nuka);
        }

        [Fact]
        public void ExportedDwellerImportsWithTheNextFreeId()
        {
            var file = SaveFileTests.CopyOfSample();
            var exported = Path.ChangeExtension(file, ".ada.json");
            var save = new SaveFile(file);

            // The 1 is Ada's Id, not a list index, since index 1 would be Ben. Ids 2 and 3 are
            // unused, yet the import gets 5, one past the highest id 4.
            save.ExportDweller(exported, 1);
            save.ImportDweller(exported);

            Assert.Equal(new[] { 1, 4, 5 }, save.Dwellers.Select(d => d.Id));
            var imported = save.Dwellers[2];
            Assert.Equal("Ada Moss", imported.FirstName + " " + imported.LastName);
            Assert.Equal(5, imported.Special.C.Level);
            Assert.Equal("jumpsuit", imported.Outfit.Id);
        }
    }
}
