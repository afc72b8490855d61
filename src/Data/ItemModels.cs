/*
 * Shapes of the item data the API returns as JSON: a description, its price on each market, its
 * collection, its daily sales points and its sales count. Prices and fees are whole numbers of the
 * currency's smallest unit, shown through the currency's ToPriceString.
 */
using SCMM.Steam.Data.Models.Enums;

namespace SCMM.Web.Data.Models.UI.Item
{
    public class ItemDescriptionWithPriceDTO
    {
        public ulong Id { get; set; }

        public string Name { get; set; }

        public string IconUrl { get; set; }

        public string ItemType { get; set; }

        public DateTimeOffset? TimeAccepted { get; set; }
    }

    public class ItemDetailedDTO : ItemDescriptionWithPriceDTO
    {
        public string ItemCollection { get; set; }

        public IEnumerable<ItemMarketPriceDTO> BuyPrices { get; set; }
    }

    public class ItemMarketPriceDTO
    {
        public MarketType MarketType { get; set; }

        public long Price { get; set; }

        /// <summary>
        /// Added to Price only when the profile includes market fees.
        /// </summary>
        public long Fee { get; set; }

        public long? HousePrice { get; set; }

        public long? Supply { get; set; }

        public bool IsAvailable { get; set; }

        public string Url { get; set; }
    }

    public class ItemCollectionDTO
    {
        public string Name { get; set; }

        public IEnumerable<ItemDescriptionWithPriceDTO> AcceptedItems { get; set; }
    }

    public class ItemSalesChartPointDTO
    {
        /// <summary>
        /// Read by name as the sales chart's X value, with Median as its Y.
        /// </summary>
        public DateTime Date { get; set; }

        public long Median { get; set; }

        public long Volume { get; set; }
    }

    /// <summary>
    /// An item and how many times it has sold.
    /// </summary>
    public class ItemSalesStatisticDTO
    {
        public ItemDetailedDTO Item { get; set; }

        public long Sales { get; set; }
    }
}
