namespace Fenvato.Fallout
{
    /// <summary>
    /// One entry of a dweller's stats: the save's value, mod and exp.
    /// </summary>
    public class Stat
    {
        public Stat(int level, int modifier, int experience)
        {
            Level = level;
            Modifier = modifier;
            Experience = experience;
        }

        public int Level { get; set; }
        public int Modifier { get; set; }
        public int Experience { get; set; }
    }
}
