namespace Fenvato.Fallout
{
    /// <summary>
    /// The vault's stored resources, as LoadResources reads them and SaveResources writes them.
    /// </summary>
    public class Resources
    {
        public double Caps { get; set; }
        public double Energy { get; set; }
        public double Food { get; set; }
        public double Water { get; set; }
        public int Stimpaks { get; set; }
        public int RadAway { get; set; }
        public int LunchBoxes { get; set; }
        public int MrHandies { get; set; }
    }
}
