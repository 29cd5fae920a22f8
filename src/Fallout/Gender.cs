namespace Fenvato.Fallout
{
    /// <summary>
    /// The values the save stores in a dweller's gender field.
    /// </summary>
    public enum Gender
    {
        Female = 1,
        Male = 2
    }
}
