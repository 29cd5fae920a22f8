/*
 * Keeps an INI file on disk in step with an in-memory IniData that is parsed once at construction,
 * after the directory and an empty file are created if missing. Every mutating call edits that
 * data and then rewrites the whole file, so memory and disk match after each Set, Add or Remove.
 * Get and Set create missing sections and keys on demand, and they convert values to and from
 * strings through TypeConverter. The checks throw only when a caller passes throwException as
 * true.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using IniParser;
using IniParser.Model;

namespace Fenvato.Ini
{
	////////////////////////////////////////////////////////////
	public class IniFile
	{
		////////////////////////////////////////////////////////////
		public IniFile(string iniFile, bool allowDuplicateKeys = true)
		{
			_iniPath = new FileInfo(iniFile);
			Initialize(allowDuplicateKeys);
		}

		////////////////////////////////////////////////////////////
		public IniFile(FileInfo iniFile, bool allowDuplicateKeys = true)
		{
			_iniPath = iniFile;
			Initialize(allowDuplicateKeys);
		}

		////////////////////////////////////////////////////////////
		private void Initialize(bool allowDuplicateKeys)
		{
			_parser = new FileIniDataParser();
			// This is set before ReadFile below because it governs how the existing file is
			// parsed.
			_parser.Parser.Configuration.AllowDuplicateKeys = allowDuplicateKeys;

			// Just incase if this IniFile is being created the first time, the required directories and file will be created.
			if (_iniPath.Directory != null && !_iniPath.Directory.Exists)
				Directory.CreateDirectory(_iniPath.DirectoryName);

			// File.Create returns an open stream, and closing it frees the handle so the parser
			// can read the new empty file.
			if (!_iniPath.Exists)
				File.Create(_iniPath.FullName).Close();


			// Later reads use _data only, so edits made to the file by others after construction
			// are not seen.
			_data = _parser.ReadFile(_iniPath.FullName);
		}



		////////////////////////////////////////////////////////////
		// Checks //////////////////////////////////////////////////
		////////////////////////////////////////////////////////////
		private void CheckSection(bool throwException, string section)
		{
			if (throwException)
			{
				if (!SectionExists(section))
					throw new SectionNotFoundException("Section '" + section + "' could not be found.");
			}
		}

		////////////////////////////////////////////////////////////
		private void CheckKey(bool throwException, string section, string key)
		{
			// The section is checked first, so a missing section raises SectionNotFoundException
			// rather than KeyNotFoundException.
			CheckSection(throwException, section);

			if (throwException)
			{
				if (!KeyExists(section, key))
					throw new KeyNotFoundException("Key '" + key + "' could not be found.");
			}
		}

		////////////////////////////////////////////////////////////
		private void CheckAddData(string section, string key)
		{
			// Guarantees that _data[section][key] can be indexed; a new key starts as an empty
			// string, and each addition saves the file.
			if (!SectionExists(section))
				AddSection(section);

			if (!KeyExists(section, key))
				AddKey(section, key, "");
		}

		////////////////////////////////////////////////////////////
		// Update File /////////////////////////////////////////////
		////////////////////////////////////////////////////////////
		private void UpdateFile()
		{
			_parser.WriteFile(_iniPath.FullName, _data, null);
		}



		////////////////////////////////////////////////////////////
		// Getting, Setting, etc ///////////////////////////////////
		////////////////////////////////////////////////////////////
		public T Get<T>(string section, string key, object defaultValue = null)
		{
			CheckAddData(section, key);
			// An empty stored value plus a default stores and saves the default, so
			// Get<int>("Window", "Width", 800) on a new file writes Width=800 and returns 800.
			if (_data[section][key] == string.Empty && defaultValue != null)
				Set(section, key, defaultValue);

			// T needs a TypeConverter that can parse strings, and the stored text is converted
			// again on each call.
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
			return (T)converter.ConvertFromString(_data[section][key]);
		}

		////////////////////////////////////////////////////////////
		public void Set(string section, string key, object value)
		{
			CheckAddData(section, key);

			TypeConverter converter = value == null ? null : TypeDescriptor.GetConverter(value.GetType());

			if (value == null)
				_data[section][key] = "";

			else
			{
				// BooleanConverter yields "True" or "False", and lowering stores "true" or
				// "false".
				if (value is bool)
				{
					var val = converter.ConvertToString(value);

					if (val != null)
						_data[section][key] = val.ToLower();
				}

				else
					_data[section][key] = converter.ConvertToString(value);
			}

			UpdateFile();
		}

		////////////////////////////////////////////////////////////
		public bool SectionExists(string section)
		{
			return _data.Sections.ContainsSection(section);
		}

		////////////////////////////////////////////////////////////
		public bool KeyExists(string section, string key)
		{
			// Within this class it runs only after the section has been confirmed or created.
			return _data[section].ContainsKey(key);
		}

		////////////////////////////////////////////////////////////
		public void AddSection(string section)
		{
			_data.Sections.AddSection(section);
			UpdateFile();
		}

		////////////////////////////////////////////////////////////
		public void RemoveSection(string section, bool throwException = false)
		{
			CheckSection(throwException, section);
			_data.Sections.RemoveSection(section);
			UpdateFile();
		}

		////////////////////////////////////////////////////////////
		public void AddKey(string section, string key, string value = "")
		{
			if (!SectionExists(section))
				AddSection(section);

			_data[section].AddKey(key, value);
			UpdateFile();
		}

		////////////////////////////////////////////////////////////
		public void RemoveKey(string section, string key, bool throwException = false)
		{
			CheckKey(throwException, section, key);
			_data[section].RemoveKey(key);
			UpdateFile();
		}

		////////////////////////////////////////////////////////////
		public void RemoveAllKeys(string section, bool throwException = false)
		{
			CheckSection(throwException, section);
			_data[section].RemoveAllKeys();
			UpdateFile();
		}

		////////////////////////////////////////////////////////////
		public KeyDataCollection GetKeys(string section, bool throwException = false)
		{
			CheckSection(throwException, section);
			// The live collection is returned, so edits made through it reach the file only when a
			// later mutating call saves.
			return _data[section];
		}


		////////////////////////////////////////////////////////////
		// Private Data ////////////////////////////////////////////
		////////////////////////////////////////////////////////////
		private readonly FileInfo		_iniPath;
		private FileIniDataParser		_parser;
		private IniData		_data;
	}
}
