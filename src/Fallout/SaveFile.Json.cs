/*
 * Gives SaveFile a Path settable only inside the class, plus a dynamic Json value.
 */
using System.IO;
using System.IO.Compression;
using Fenvato;
using Fenvato.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fenvato.Fallout
{
	public partial class SaveFile
	{
		public string Path { get; private set; }
		private dynamic _json;
		public dynamic Json
		{
			get
			{
				return _json;
			}
			set
			{
				// Stored as given, unchecked, so null or any object is accepted.
				_json = value;
			}
		}
	}
}
