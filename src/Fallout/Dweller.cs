namespace Fenvato.Fallout
{
    /// <summary>
    /// A dweller of the vault, as LoadDwellers reads it from the save and SaveDwellers writes it
    /// back.
    /// </summary>
    public class Dweller
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Gender Gender { get; set; }
        public double Happiness { get; set; }
        public double Health { get; set; }
        public double MaxHealth { get; set; }
        public double Radiation { get; set; }
        public Special Special { get; set; }
        public Item Outfit { get; set; }
        public Item Weapon { get; set; }
    }
}
