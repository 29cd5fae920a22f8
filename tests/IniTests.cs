/*
 * Tests the IniFile settings file and the stream and string INI parsers. IniFile tests use fresh
 * file names under the temp directory and reopen the file to check that each change was written to
 * disk. The parser tests read the Text constant and compare what they write back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Fenvato.Ini;
using IniParser.Model.Formatting;
using Xunit;

#pragma warning disable 618 // StringIniParser is marked obsolete, and is tested as it stands.

namespace Fenvato.Tests
{
    public class IniTests
    {
        private const string Text = "[Window]\nWidth = 800\nMaximized = false\n";

        [Fact]
        public void IniFileCreatesStoresAndReadsBackSettings()
        {
            // Neither the random folder nor its settings subfolder exists yet, so the assertion
            // after the constructor checks that IniFile creates the whole path and the file.
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "settings", "editor.ini");
            var ini = new IniFile(file);
            Assert.True(File.Exists(file));

            // Width is absent, so the default comes back. The reread below returns 640 with a
            // default of 1, which shows this Get also stored the default in the file.
            Assert.Equal(640, ini.Get<int>("Window", "Width", 640));
            ini.Set("Window", "Maximized", true);
            ini.Set("Window", "Title", "Vault");
            ini.AddKey("Recent", "First", "a.sav");
            ini.RemoveKey("Window", "Title");

            var reread = new IniFile(file);
            Assert.Equal(640, reread.Get<int>("Window", "Width", 1));
            // A bool is stored as the text "true" and reads back as either a string or a bool.
            Assert.Equal("true", reread.Get<string>("Window", "Maximized"));
            Assert.True(reread.Get<bool>("Window", "Maximized"));
            Assert.False(reread.KeyExists("Window", "Title"));
            Assert.Equal("a.sav", reread.GetKeys("Recent")["First"]);

            reread.RemoveSection("Recent");
            Assert.False(new IniFile(file).SectionExists("Recent"));
        }

        [Fact]
        public void IniFileThrowsForWhatIsMissingWhenAsked()
        {
            var ini = new IniFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini"));
            ini.AddKey("Window", "Width", "800");

            // Passing true makes a missing key or section throw, and the exception type tells
            // which of the two was missing.
            Assert.Throws<KeyNotFoundException>(() => ini.RemoveKey("Window", "Height", true));
            Assert.Throws<SectionNotFoundException>(() => ini.RemoveKey("Dialog", "Width", true));
            Assert.Throws<SectionNotFoundException>(() => ini.RemoveSection("Dialog", true));
            Assert.Throws<SectionNotFoundException>(() => ini.GetKeys("Dialog", true));
            // Without the flag, a missing section is ignored and the existing section is left
            // untouched.
            ini.RemoveSection("Dialog");
            Assert.True(ini.KeyExists("Window", "Width"));
        }

        [Fact]
        public void StreamParserReadsAndWritesIniText()
        {
            var parser = new StreamIniDataParser();
            var data = parser.ReadData(new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Text))));
            Assert.Equal("800", data["Window"]["Width"]);

            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                parser.WriteData(writer, data);
                writer.Flush();
                // Without a formatter, the output equals data.ToString(); any byte order mark at
                // the start is trimmed before comparing.
                Assert.Equal(data.ToString(), System.Text.Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF'));

                // The stream is emptied so the next check sees only the formatter's output.
                stream.SetLength(0);
                parser.WriteData(writer, data, new DefaultIniDataFormatter(data.Configuration));
                writer.Flush();
                Assert.Contains("Width", System.Text.Encoding.UTF8.GetString(stream.ToArray()));

                // Null arguments throw before anything is written, so the stream length stays what
                // it was before these calls.
                var written = stream.Length;
                Assert.Equal("formatter", Assert.Throws<ArgumentNullException>(() => parser.WriteData(writer, data, null)).ParamName);
                Assert.Equal("iniData", Assert.Throws<ArgumentNullException>(() => parser.WriteData(writer, null)).ParamName);
                writer.Flush();
                Assert.Equal(written, stream.Length);
            }
            // A null writer is also rejected and named by its parameter.
            Assert.Equal("writer", Assert.Throws<ArgumentNullException>(() => parser.WriteData(null, data)).ParamName);
        }

        [Fact]
        public void StringParserReadsAndWritesIniText()
        {
            var parser = new StringIniParser();
            var data = parser.ParseString(Text);

            Assert.Equal("false", data["Window"]["Maximized"]);
            // Round trip: text written from the parsed data parses back to the same Width.
            Assert.Equal("800", parser.ParseString(parser.WriteString(data))["Window"]["Width"]);
        }
    }
}
