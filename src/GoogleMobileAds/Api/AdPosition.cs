namespace GoogleMobileAds.Api
{
    // Represents the different positions within the GameObject parent.
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
