namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender constants used to specify the gender of the user
    /// </summary>
    public enum Gender { Unknown, Male, Female };
}
