namespace DorlaVia.Adverts
{
    /// <summary>
    /// Banner size asked of a provider; the game only asks for the normal one.
    /// </summary>
    public enum BannerSize
    {
        Normal
    }
}
