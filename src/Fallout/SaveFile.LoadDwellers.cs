/*
 * Rebuilds the Dwellers collection from the parsed save data in _json by turning each entry under
 * dwellers.dwellers into a Dweller. Fields are read through dynamic member access and cast to
 * their target types, while the outfit and weapon objects are converted with Newtonsoft's
 * ToObject.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fenvato.Fallout {
    public partial class SaveFile {
        public void LoadDwellers() {
            // Clearing first makes a repeated call replace the list rather than append duplicates.
            Dwellers.Clear();
            foreach(var obj in _json.dwellers.dwellers) {
                // The stats array is read from index 1 to 7, mapped in order to S through L, so
                // index 0 is never used. Each Stat receives value, mod and exp.
                var dwlr = new Dweller {
                    Id = (int)obj.serializeId,
                    FirstName = obj.name,
                    LastName = obj.lastName,
                    Gender = (Gender)(int)obj.gender,
                    Happiness = obj.happiness.happinessValue,
                    Health = obj.health.healthValue,
                    MaxHealth = obj.health.maxHealth,
                    Radiation = obj.health.radiationValue,
                    Special = new Special {
                   		S = new Stat((int)obj.stats.stats[1].value, (int)obj.stats.stats[1].mod, (int)obj.stats.stats[1].exp),
                   		P = new Stat((int)obj.stats.stats[2].value, (int)obj.stats.stats[2].mod, (int)obj.stats.stats[2].exp),
                   		E = new Stat((int)obj.stats.stats[3].value, (int)obj.stats.stats[3].mod, (int)obj.stats.stats[3].exp),
                   		C = new Stat((int)obj.stats.stats[4].value, (int)obj.stats.stats[4].mod, (int)obj.stats.stats[4].exp),
                   		I = new Stat((int)obj.stats.stats[5].value, (int)obj.stats.stats[5].mod, (int)obj.stats.stats[5].exp),
                   		A = new Stat((int)obj.stats.stats[6].value, (int)obj.stats.stats[6].mod, (int)obj.stats.stats[6].exp),
                   		L = new Stat((int)obj.stats.stats[7].value, (int)obj.stats.stats[7].mod, (int)obj.stats.stats[7].exp),
                    },
                    Outfit = ((JObject)obj.equipedOutfit).ToObject<Item>(),
                    Weapon =  ((JObject)obj.equipedWeapon).ToObject<Item>()
                };
                // Dwellers are added in the same order as the JSON array.
                Dwellers.Add(dwlr);
            }
        }
    }
}
