namespace Fenvato.Fallout
{
    /// <summary>
    /// The seven SPECIAL stats of a dweller.
    /// </summary>
    public class Special
    {
        public Stat S { get; set; }
        public Stat P { get; set; }
        public Stat E { get; set; }
        public Stat C { get; set; }
        public Stat I { get; set; }
        public Stat A { get; set; }
        public Stat L { get; set; }
    }
}
