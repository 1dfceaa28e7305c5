namespace GoogleMobileAds.Api
{
    // Represents the different gender options that are available when making an ad request.
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
