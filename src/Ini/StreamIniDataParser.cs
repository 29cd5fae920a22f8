/*
 * Reads IniData from a StreamReader by loading the rest of the stream as text for the wrapped
 * IniDataParser. It writes IniData to a StreamWriter as its ToString form, optionally through a
 * formatter.
 */
using System;
using System.IO;
using IniParser.Model;
using IniParser.Model.Formatting;
using IniParser.Parser;

namespace Fenvato.Ini
{
	////////////////////////////////////////////////////////////
	public class StreamIniDataParser
	{
		/// <summary>
		/// Defaults to a new parser with its default configuration.
		/// </summary>
		public StreamIniDataParser()
			: this(new IniDataParser())
		{ }


		////////////////////////////////////////////////////////////
		public StreamIniDataParser(IniDataParser parser)
		{
			Parser = parser;
		}

		////////////////////////////////////////////////////////////
		public IniDataParser Parser { get; protected set; }


		////////////////////////////////////////////////////////////
		public IniData ReadData(StreamReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			return Parser.Parse(reader.ReadToEnd());
		}

		////////////////////////////////////////////////////////////
		public void WriteData(StreamWriter writer, IniData iniData)
		{
			if (iniData == null)
				throw new ArgumentNullException("iniData");

			if (writer == null)
				throw new ArgumentNullException("writer");

			// The writer is neither flushed nor closed here; the caller owns it and must flush
			// before the text reaches the stream.
			writer.Write(iniData.ToString());
		}

		////////////////////////////////////////////////////////////
		public void WriteData(StreamWriter writer, IniData iniData, IIniDataFormatter formatter)
		{
			// When several arguments are null, formatter is reported first.
			if (formatter == null)
				throw new ArgumentNullException("formatter");

			if (iniData == null)
				throw new ArgumentNullException("iniData");

			if (writer == null)
				throw new ArgumentNullException("writer");

			writer.Write(iniData.ToString(formatter));
		}
	}
}
