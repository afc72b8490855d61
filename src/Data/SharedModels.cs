/*
 * Money and count formatting that pages share, driven by the currency's prefix, suffix and scale,
 * plus the display names of enum values.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Reflection;

namespace SCMM.Shared.Data.Models
{
    public class CurrencyDetailedDTO
    {
        public string Name { get; set; }

        public string PrefixText { get; set; }

        public string SuffixText { get; set; }

        /// <summary>
        /// Prices are whole numbers of the currency's smallest unit; 2 means 1150 is 11.50.
        /// </summary>
        public int Scale { get; set; }
    }
}

namespace SCMM.Shared.Data.Models.Extensions
{
    public static class DisplayExtensions
    {
        /// <summary>
        /// Invariant culture keeps separators the same on every client: 1234567 gives "1,234,567".
        /// </summary>
        public static string ToQuantityString(this long quantity) => quantity.ToString("#,##0", CultureInfo.InvariantCulture);

        /// <summary>
        /// Integer division truncates, so 1 of 3 gives "33%"; a total of zero throws
        /// DivideByZeroException.
        /// </summary>
        public static string ToPercentageString(this long value, long total) => $"{value * 100 / total}%";

        /// <summary>
        /// Dense drops the zero fraction, so 1100 is "$11" rather than "$11.00".
        /// </summary>
        public static string ToPriceString(this SCMM.Shared.Data.Models.CurrencyDetailedDTO currency, long price, bool dense)
        {
            // With Scale 2, 1150 becomes 11.50, formatted "N2" as "11.50" or densely as "11.5".
            var value = price / (decimal)Math.Pow(10, currency.Scale);
            var format = dense ? "#,##0.##" : $"N{currency.Scale}";
            return $"{currency.PrefixText}{value.ToString(format, CultureInfo.InvariantCulture)}{currency.SuffixText}";
        }

        /// <summary>
        /// Falls back to the value's name when it has no Display attribute or is not a single named
        /// field.
        /// </summary>
        public static string GetDisplayName(this Enum value) =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>()?.Name ?? value.ToString();
    }
}
