using Newtonsoft.Json;

namespace Fenvato.Fallout
{
    /// <summary>
    /// An equipped outfit or weapon, serialized under the save's own field names.
    /// </summary>
    public class Item
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
