namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Member order sets the integers 0 to 5, so inserting a member shifts the later values.
    /// </summary>
    public enum AdPosition
    {
        Top, // Top of the screen, centered horizontally.
        Bottom, // Bottom of the screen, centered horizontally.
        TopLeft, // Top-left corner of the screen.
        TopRight, // Top-right corner of the screen.
        BottomLeft, // Bottom-left corner of the screen.
        BottomRight // Bottom-right corner of the screen.
    }
}
