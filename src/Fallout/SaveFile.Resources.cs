/*
 * Copies vault resource amounts between the parsed save JSON and a Resources object: LoadResources
 * fills Resources from Json.vault, and SaveResources writes it back into the same fields, so
 * Resources must be set first.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Fenvato.Fallout
{
    /// <summary>
    /// Object representing a Fallout save file
    /// </summary>
    public partial class SaveFile
    {
        #region Imported Inventory Functions

        /// <summary>
        /// Lunch boxes and Mr Handies are counted by type code in LunchBoxesByType; for [0, 1, 0,
        /// 2] this gives 2 lunch boxes and 1 Mr Handy, and the 2 is ignored.
        /// </summary>
        public void LoadResources()
        {
            Resources = new Resources
            {
                Caps = (double)Json.vault.storage.resources.Nuka,
                Energy = (double)Json.vault.storage.resources.Energy,
                Food = (double)Json.vault.storage.resources.Food,
                Water = (double)Json.vault.storage.resources.Water,
                Stimpaks = (int)Json.vault.storage.resources.StimPack,
                RadAway = (int)Json.vault.storage.resources.RadAway,
                LunchBoxes = ((JArray)Json.vault.LunchBoxesByType).Count(x => (int)x == 0),
                MrHandies = ((JArray)Json.vault.LunchBoxesByType).Count(x => (int)x == 1),
            };
        }

        /// <summary>
        /// Writes Resources back where LoadResources reads them. Lunch boxes and Mr Handies are
        /// rewritten as that many entries of 0 and 1; entries of other types are kept.
        /// </summary>
        public void SaveResources()
        {
            // Caps goes back into the Nuka field, which is where LoadResources reads it.
            Json.vault.storage.resources.Nuka = Resources.Caps;
            Json.vault.storage.resources.Energy = Resources.Energy;
            Json.vault.storage.resources.Food = Resources.Food;
            Json.vault.storage.resources.Water = Resources.Water;
            Json.vault.storage.resources.StimPack = Resources.Stimpaks;
            Json.vault.storage.resources.RadAway = Resources.RadAway;

            // Kept entries go first, then the zeros, then the ones, so the order is not preserved:
            // [1, 2, 0, 0] with 3 lunch boxes and 0 Mr Handies becomes [2, 0, 0, 0].
            var others = ((JArray)Json.vault.LunchBoxesByType).Select(x => (int)x).Where(x => x != 0 && x != 1);
            Json.vault.LunchBoxesByType = new JArray(others
                .Concat(Enumerable.Repeat(0, Resources.LunchBoxes))
                .Concat(Enumerable.Repeat(1, Resources.MrHandies)));
        }
        #endregion
    }
}
