namespace Assets.External_Assets.Utils
{
    public static class IntExtensions
    {
        /// <summary>
        /// The int form of StringHelper.FormatNumberToShortString: 1500 gives "1.5K".
        /// </summary>
        public static string FormatNumberToShortString(this int value)
        {
            return StringHelper.FormatNumberToShortString(value);
        }
    }
}
