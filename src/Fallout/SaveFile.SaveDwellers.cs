/*
 * Writes the in-memory dweller edits back into the loaded save JSON. It walks the JSON dweller
 * list, pairs each entry with the Dweller in Dwellers that has the same id, and overwrites that
 * entry's fields in place. Both _json and Dwellers must already be loaded before this runs.
 */
using Newtonsoft.Json.Linq;

namespace Fenvato.Fallout
{
    public partial class SaveFile
    {
        public void SaveDwellers()
        {
            // Only entries already in the JSON are updated, so an in-memory dweller with no JSON
            // entry is never added.
            foreach (dynamic jsonDweller in _json.dwellers.dwellers)
            {
                // Each JSON entry needs a matching Dweller, because List.Find returns null when
                // none matches and the next line would then throw.
                Dweller currentDweller = Dwellers.Find(x => x.Id == (int)(jsonDweller.serializeId));
                jsonDweller.name = currentDweller.FirstName;
                jsonDweller.lastName = currentDweller.LastName;
                // The gender enum is stored as its integer value.
                jsonDweller.gender = (int)(currentDweller.Gender);
                jsonDweller.happiness.happinessValue = currentDweller.Happiness;
                jsonDweller.health.healthValue = currentDweller.Health;
                jsonDweller.health.radiationValue = currentDweller.Radiation;
                // Positions 1 to 7 of the stats array take S, P, E, C, I, A, L in that order, and
                // position 0 keeps its loaded value.
                jsonDweller.stats.stats[1].value = currentDweller.Special.S.Level;
                jsonDweller.stats.stats[2].value = currentDweller.Special.P.Level;
                jsonDweller.stats.stats[3].value = currentDweller.Special.E.Level;
                jsonDweller.stats.stats[4].value = currentDweller.Special.C.Level;
                jsonDweller.stats.stats[5].value = currentDweller.Special.I.Level;
                jsonDweller.stats.stats[6].value = currentDweller.Special.A.Level;
                jsonDweller.stats.stats[7].value = currentDweller.Special.L.Level;
                jsonDweller.stats.stats[1].mod = currentDweller.Special.S.Modifier;
                jsonDweller.stats.stats[2].mod = currentDweller.Special.P.Modifier;
                jsonDweller.stats.stats[3].mod = currentDweller.Special.E.Modifier;
                jsonDweller.stats.stats[4].mod = currentDweller.Special.C.Modifier;
                jsonDweller.stats.stats[5].mod = currentDweller.Special.I.Modifier;
                jsonDweller.stats.stats[6].mod = currentDweller.Special.A.Modifier;
                jsonDweller.stats.stats[7].mod = currentDweller.Special.L.Modifier;
                jsonDweller.stats.stats[1].exp = currentDweller.Special.S.Experience;
                jsonDweller.stats.stats[2].exp = currentDweller.Special.P.Experience;
                jsonDweller.stats.stats[3].exp = currentDweller.Special.E.Experience;
                jsonDweller.stats.stats[4].exp = currentDweller.Special.C.Experience;
                jsonDweller.stats.stats[5].exp = currentDweller.Special.I.Experience;
                jsonDweller.stats.stats[6].exp = currentDweller.Special.A.Experience;
                jsonDweller.stats.stats[7].exp = currentDweller.Special.L.Experience;
                // The whole outfit and weapon objects are replaced by fresh serializations, so old
                // JSON properties these objects don't produce are lost.
                jsonDweller.equipedOutfit = JObject.FromObject(currentDweller.Outfit);
                jsonDweller.equipedWeapon = JObject.FromObject(currentDweller.Weapon);
            }
        }
    }
}
