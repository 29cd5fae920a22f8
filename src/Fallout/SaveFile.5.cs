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
        /// Replaces the whole Resources object on each call, so any edits made to the previous one
        /// are dropped.
        /// </summary>
        public void LoadResources()
        {
            // Caps are read from the Nuka field. Box type 0 counts as a lunch box and 1 as a Mr
            // Handy; any other value is counted in neither.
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
        #endregion
    }
}
