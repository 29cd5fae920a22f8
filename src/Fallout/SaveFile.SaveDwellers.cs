using Newtonsoft.Json.Linq;

namespace Fenvato.Fallout
{
    public partial class SaveFile
    {
        /// <summary>
        /// Writes edits into the loaded JSON in place, matching entries by serializeId; Dweller
        /// objects with no entry in the save are not added.
        /// </summary>
        public void SaveDwellers()
        {
            foreach (dynamic _jupdweller in _json.dwellers.dwellers)
            {
                // Every save entry needs a Dweller with the same Id, or Find returns null and the
                // next line throws.
                Dweller currentDweller = Dwellers.Find(x => x.Id == (int)(_jupdweller.serializeId));
                _jupdweller.name = currentDweller.FirstName;
                _jupdweller.lastName = currentDweller.LastName;
                _jupdweller.gender = (int)(currentDweller.Gender);
                _jupdweller.happiness.happinessValue = currentDweller.Happiness;
                _jupdweller.health.healthValue = currentDweller.Health;
                _jupdweller.health.radiationValue = currentDweller.Radiation;
                // Slots 1 to 7 hold the seven attributes in S, P, E, C, I, A, L order; slot 0
                // keeps its loaded values.
                _jupdweller.stats.stats[1].value = currentDweller.Special.S.Level;
                _jupdweller.stats.stats[2].value = currentDweller.Special.P.Level;
                _jupdweller.stats.stats[3].value = currentDweller.Special.E.Level;
                _jupdweller.stats.stats[4].value = currentDweller.Special.C.Level;
                _jupdweller.stats.stats[5].value = currentDweller.Special.I.Level;
                _jupdweller.stats.stats[6].value = currentDweller.Special.A.Level;
                _jupdweller.stats.stats[7].value = currentDweller.Special.L.Level;
                _jupdweller.stats.stats[1].mod = currentDweller.Special.S.Modifier;
                _jupdweller.stats.stats[2].mod = currentDweller.Special.P.Modifier;
                _jupdweller.stats.stats[3].mod = currentDweller.Special.E.Modifier;
                _jupdweller.stats.stats[4].mod = currentDweller.Special.C.Modifier;
                _jupdweller.stats.stats[5].mod = currentDweller.Special.I.Modifier;
                _jupdweller.stats.stats[6].mod = currentDweller.Special.A.Modifier;
                _jupdweller.stats.stats[7].mod = currentDweller.Special.L.Modifier;
                _jupdweller.stats.stats[1].exp = currentDweller.Special.S.Experience;
                _jupdweller.stats.stats[2].exp = currentDweller.Special.P.Experience;
                _jupdweller.stats.stats[3].exp = currentDweller.Special.E.Experience;
                _jupdweller.stats.stats[4].exp = currentDweller.Special.C.Experience;
                _jupdweller.stats.stats[5].exp = currentDweller.Special.I.Experience;
                _jupdweller.stats.stats[6].exp = currentDweller.Special.A.Experience;
                _jupdweller.stats.stats[7].exp = currentDweller.Special.L.Experience;
                // Replaces the whole equipped object with one serialized from Outfit, so save
                // fields it lacks are dropped.
                _jupdweller.equipedOutfit = JObject.FromObject(currentDweller.Outfit);
                _jupdweller.equipedWeapon = JObject.FromObject(currentDweller.Weapon);
            }
        }
    }
}
