using System.Linq;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fenvato.Fallout
{
	public partial class SaveFile
	{
		public void ImportDweller(string file)
		{
			// Read the json payload into a JObject
			var payload = File.ReadAllText(file);

			// Needed to manipulate the JSON
			// https://www.newtonsoft.com/json/help/html/QueryingLINQtoJSON.htm

			int nextId = Dwellers.Max(x => x.Id) + 1;
			dynamic dweller = JObject.Parse(payload);
			// Replace the file's serializeId with one past the highest current Id; Max throws if
			// there are no dwellers.
			dweller.serializeId = nextId;
			((JArray)Json.dwellers.dwellers).Add(dweller);
			// Reload so the list includes the imported dweller.
			LoadDwellers();
		}

		public void ExportDweller(string file, int dwellerId)
		{
			// Used to make the export easier to manipulate
			// https://www.newtonsoft.com/json/help/html/QueryingLINQtoJSON.htm

			JArray dwellers = Json.dwellers.dwellers;
			// First throws when no dweller has this serializeId.
			dynamic dweller = dwellers.First((x) => ((dynamic)x).serializeId == dwellerId);

			// Save the json payload to a file
			string payload = ((JObject)dweller).ToString();
			File.WriteAllText(file, payload);
		}

		public Resources Resources { get; private set; }

	}
}
