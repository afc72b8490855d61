using SCMM.Steam.Data.Models.Enums;

namespace SCMM.Web.Data.Models
{
    public enum RuntimeType
    {
        Server,
        WebAssembly
    }

    public class AppDetailedDTO
    {
        public ulong Id { get; set; }

        public string Name { get; set; }

        public SteamAppFeatureFlags FeatureFlags { get; set; }
    }

    public class ProfileDTO
    {
        public bool ItemIncludeMarketFees { get; set; }
    }

    /// <summary>
    /// The market's sales on one day: how many and what they were worth.
    /// </summary>
    public class MarketSalesStatisticDTO
    {
        public DateTime Date { get; set; }

        public long Sales { get; set; }

        public long Value { get; set; }
    }
}
