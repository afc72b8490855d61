using System.ComponentModel.DataAnnotations;
using SCMM.Steam.Data.Models.Enums;

namespace SCMM.Steam.Data.Models.Enums
{
    [Flags]
    public enum SteamAppFeatureFlags
    {
        None = 0,
        HasPricingStatistics = 1
    }

    public enum MarketType
    {
        [Display(Name = "Steam Store")]
        SteamStore,

        [Display(Name = "Steam Community Market")]
        SteamCommunityMarket,

        [Display(Name = "Skin Trader")]
        SkinTrader,

        [Display(Name = "Skin Swap")]
        SkinSwap,

        [Display(Name = "Dice Pot")]
        DicePot
    }
}

namespace SCMM.Steam.Data.Models.Extensions
{
    public static class MarketTypeExtensions
    {
        /// <summary>
        /// Casino sites sell items for their own coins, won or bought at the site's house price.
        /// </summary>
        public static bool IsCasino(this MarketType marketType) => marketType == MarketType.DicePot;
    }

    public static class RustExtensions
    {
        /// <summary>
        /// "Large Wood Box" becomes "large.wood.box", the name of the item type's generic image.
        /// </summary>
        public static string RustItemTypeToShortName(string itemType) => itemType?.ToLowerInvariant().Replace(' ', '.');
    }
}
