namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the positions for on screen adView display.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Represents the top and horizontally centered position.
        /// </summary>
        Top,

        /// <summary>
        /// Represents the bottom and horizontally centered position.
        /// </summary>
        Bottom,

        /// <summary>
        /// Represents the top and horizontally left aligned position.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Represents the top and horizontally right aligned position.
        /// </summary>
        TopRight,

        /// <summary>
        /// Represents the bottom and horizontally left aligned position.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Represents the bottom and horizontally right aligned position.
        /// </summary>
        BottomRight,
    }
}
