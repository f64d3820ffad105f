namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The positions on the screen where a banner can be shown
    /// </summary>
    public enum AdPosition {
        /// <summary>
        /// Implicit values run 0 to 6 in this order, so reordering changes every stored or passed
        /// value.
        /// </summary>
        Top, Bottom,
        TopLeft, TopRight, BottomLeft, BottomRight,
        Center
    };
}
