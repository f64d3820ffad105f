namespace DorlaVia.Adverts
{
    /// <summary>
    /// Where a banner is placed. None is used by providers that ignore the position; All is the
    /// default for hiding.
    /// </summary>
    public enum BannerPosition
    {
        None,
        All,
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
