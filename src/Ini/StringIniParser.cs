/*
 * Obsolete string counterpart of StreamIniDataParser: ParseString hands text to the wrapped
 * IniDataParser and WriteString returns IniData's default ToString form.
 */
using System;
using IniParser.Model;
using IniParser.Parser;

namespace Fenvato.Ini
{
	////////////////////////////////////////////////////////////
	/// <remarks>
	/// The older and obsolete method for parsing string.
	/// </remarks>
	[Obsolete("Use class IniDataParser instead. See remarks comments in this class.")]
	public class StringIniParser
	{
		/// <summary>
		/// Chains to a newly created default IniDataParser.
		/// </summary>
		public StringIniParser()
			: this(new IniDataParser())
		{ }


		////////////////////////////////////////////////////////////
		public StringIniParser(IniDataParser parser)
		{
			Parser = parser;
		}

		////////////////////////////////////////////////////////////
		public IniDataParser Parser { get; protected set; }


		////////////////////////////////////////////////////////////
		public IniData ParseString(string dataStr)
		{
			return Parser.Parse(dataStr);
		}

		////////////////////////////////////////////////////////////
		public string WriteString(IniData iniData)
		{
			// There is no null check here, so a null iniData raises NullReferenceException.
			return iniData.ToString();
		}
	}
}
