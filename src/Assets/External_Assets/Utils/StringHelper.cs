/*
 * Static helpers that split a price string into its number and its currency text, and shorten
 * large numbers for display with invariant-culture formats.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Assets.External_Assets.Utils
{
    public static class StringHelper
    {
        /// <summary>
        /// Matches every character that is not a digit, comma or period, so "$1,234.56" becomes
        /// "1,234.56".
        /// </summary>
        public static string REGEX_PARSE_NUMBER = @"[^\d\,.]";

        public static string GetPriceStringFromMarketPriceAndCurrency(String marketPriceAndCurrency) {
            return Regex.Replace(marketPriceAndCurrency, REGEX_PARSE_NUMBER, String.Empty);
        }

        public static string GetCurrencySymbol(String source) {
            return Regex.Replace(source, @"[ ,.0123456789]+", String.Empty);
        }

        /// <summary>
        /// True when the first character left after removing spaces, commas and periods is not
        /// numeric, e.g. "€ 5" but not "5 €"; empty input gives false.
        /// </summary>
        public static bool IsCurrencyLeading(String source) {
            string clean = Regex.Replace(source, @"[ ,.]+", String.Empty);
            if(clean.Length > 0){
                return !Char.IsNumber(clean, 0);
            }

            return false;
        }

        /// <summary>
        /// Each comma right before the decimal point divides by 1000, so 1500 gives "1.5K", 2000
        /// gives "2K" and 2500000 gives "2.5M".
        /// </summary>
        public static string FormatNumberToShortString(double value)
        {
            if (value >= 1000000000)
            {
                return value.ToString("0,,,.#B", System.Globalization.CultureInfo.InvariantCulture);
            }
            if (value >= 1000000)
            {
                return value.ToString("0,,.#M", System.Globalization.CultureInfo.InvariantCulture);
            }

            if (value >= 1000)
            {
                return value.ToString("0,.#K", System.Globalization.CultureInfo.InvariantCulture);
            }

            return value.ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture);
        }
    }  
}
