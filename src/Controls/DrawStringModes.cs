namespace Fenvato.Controls
{
    /// <summary>
    /// How GraphicsExtensions.DrawText paints behind the text.
    /// </summary>
    public enum DrawStringMode
    {
        Normal,
        AutoEmboss,
        WhiteOnBlack
    }

    /// <summary>
    /// What GraphicsExtensions.DrawText does with text that does not fit its rectangle.
    /// </summary>
    public enum DrawStringOverflowModes
    {
        None,
        Ellipsis,
        AutoResize,
        SingleLineAllorNothing,
        SingleLineCut,
        SingleLineEllipsis,
        SingleLineResize
    }
}
