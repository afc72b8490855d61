/*
 * Builds parts of an item's detail view by hand with RenderTreeBuilder: sales-chart annotations
 * for the days on which items of the item's collection were accepted, and one clickable buy-price
 * block per market. RenderMarketItemSalesAnnotations groups accepted items by date and passes each
 * group to RenderAcceptedItemGroup, which renders one tooltip chip per item through
 * RenderAcceptedItemIcon. RenderBuyPrice wraps a summary line from RenderBuyPriceSummary and a
 * details line from RenderBuyPriceDetails. The summary compares its own total with the cheapest
 * available price, using GetBuyPriceTotal. Every HTML element and markup string built here carries
 * the CssScope attribute.
 */
using MudBlazor;
using SCMM.Shared.Data.Models.Extensions;
using SCMM.Steam.Data.Models.Enums;
using SCMM.Steam.Data.Models.Extensions;
using SCMM.Web.Data.Models.UI.Item;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Charts;

namespace SCMM.Web.Client.Shared.Components.Items
{
    public partial class ItemDescriptionDetails
        : PersistentComponent
    {
        /// <summary>
        /// Added as a valueless attribute so that scoped style rules matching this attribute also
        /// apply to the hand-built elements.
        /// </summary>
        private const string CssScope = "b-2dkpsbc6p2";

        /// <summary>
        /// Supplies AcceptedItems for the chart annotations. When it is null or has no accepted
        /// items, no annotations are rendered.
        /// </summary>
        private ItemCollectionDTO Collection;

        /// <summary>
        /// Annotations are only placed on dates that have a point in this series.
        /// </summary>
        private IEnumerable<ItemSalesChartPointDTO> MarketItemSalesChartData;

        private void RenderMarketItemSalesAnnotations(RenderTreeBuilder builder)
        {
            // Returns early when annotations are switched off or the collection is null or has no
            // accepted items.
            if (!MarketItemSalesAnnotations || Collection?.AcceptedItems?.Any() != true)
            {
                return;
            }

            // Keeps items that have an acceptance time whose calendar date matches a chart point,
            // then groups them by that date. For example, two items accepted at 10:00 and 18:00 on
            // the same day form one group and share one annotation.
            var acceptedItemGroups = Collection.AcceptedItems
                .Where(x => x.TimeAccepted.HasValue && MarketItemSalesChartData.Any(y => y.Date == x.TimeAccepted.Value.Date))
                .GroupBy(x => x.TimeAccepted.Value.Date);

            foreach (var itemGroup in acceptedItemGroups)
            {
                // The filter above ensures a point exists for the key, so the annotation is
                // anchored at that point's date and its median price on the price axis.
                var salesPoint = MarketItemSalesChartData.FirstOrDefault(x => x.Date == itemGroup.Key);
                // Sequence numbers are fixed constants. They must stay unique and unchanged so
                // that Blazor can diff the render tree between renders.
                builder.OpenComponent<ChartAnnotation>(1358);
                builder.AddComponentParameter(1359, "YAxisName", "PriceAxis");
                builder.AddComponentParameter(1360, "X", salesPoint?.Date);
                // The median is passed as a string, as this Y parameter is set here.
                builder.AddComponentParameter(1361, "Y", salesPoint?.Median.ToString());
                builder.AddComponentParameter(1362, "CoordinateUnits", Units.Point);
                builder.AddComponentParameter(1363, "Region", Regions.Series);
                // Each annotation's template captures its own group, so every annotation lists
                // only the items accepted on its date.
                builder.AddAttribute(1364, "ContentTemplate", (RenderFragment)(contentBuilder => RenderAcceptedItemGroup(contentBuilder, itemGroup)));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Renders a vertical stack with one small chip per item in the group, each inside a
        /// tooltip naming the accepted item.
        /// </summary>
        private void RenderAcceptedItemGroup(RenderTreeBuilder builder, IGrouping<DateTime, ItemDescriptionWithPriceDTO> itemGroup)
        {
            builder.OpenElement(1365, "div");
            builder.AddAttribute(1366, "class", "d-flex flex-column");
            builder.AddAttribute(1367, CssScope);
            foreach (var item in itemGroup)
            {
                builder.OpenComponent<MudTooltip>(1368);
                builder.AddComponentParameter(1369, "Text", $"{item.Name} was accepted");
                // The nested lambdas capture the loop variable item, which is a fresh variable on
                // each iteration, so each chip shows its own item.
                builder.AddAttribute(1370, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    tooltipBuilder.OpenComponent<MudChip<string>>(1371);
                    tooltipBuilder.AddComponentParameter(1372, "Size", Size.Small);
                    tooltipBuilder.AddComponentParameter(1373, "Class", "pa-1");
                    tooltipBuilder.AddComponentParameter(1374, "Style", "height:auto");
                    tooltipBuilder.AddAttribute(1375, "ChildContent", (RenderFragment)(chipBuilder => RenderAcceptedItemIcon(chipBuilder, item)));
                    tooltipBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a 3em icon with the hover-zoom classes.
        /// </summary>
        private void RenderAcceptedItemIcon(RenderTreeBuilder builder, ItemDescriptionWithPriceDTO item)
        {
            builder.OpenElement(1376, "div");
            builder.AddAttribute(1377, "class", "hover-zoom hover-zoom-extra");
            builder.AddAttribute(1378, CssScope);
            builder.OpenElement(1379, "img");
            builder.AddAttribute(1380, "src", item.IconUrl);
            // If the icon fails to load, it switches to a fallback image chosen by the item's
            // type. onerror is cleared first so that a failing fallback does not fire the handler
            // again.
            builder.AddAttribute(1381, "onerror", $"this.onerror=null; this.src='/images/app/{State.AppId}/items/{RustExtensions.RustItemTypeToShortName(item.ItemType)}.png'");
            builder.AddAttribute(1382, "alt", item.Name);
            builder.AddAttribute(1383, "style", "width:3em; height:3em");
            builder.AddAttribute(1384, CssScope);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one market's buy option: a summary line with price and badges, then a details
        /// line.
        /// </summary>
        private void RenderBuyPrice(RenderTreeBuilder builder, ItemMarketPriceDTO price)
        {
            builder.OpenElement(796, "div");
            // The click handler is attached whatever the availability. Only the styling and text
            // colour change with IsAvailable.
            builder.AddAttribute(797, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => BuyItem(price)));
            // When the price is unavailable, the concatenation with null leaves just the padding
            // classes.
            builder.AddAttribute(798, "class", "py-4 px-6 " + (price.IsAvailable ? "hover-darken clickable" : null));
            builder.AddAttribute(799, CssScope);
            builder.OpenComponent<MudText>(800);
            builder.AddComponentParameter(801, "Typo", Typo.h6);
            builder.AddComponentParameter(802, "Color", price.IsAvailable ? MudBlazor.Color.Inherit : MudBlazor.Color.Secondary);
            builder.AddComponentParameter(803, "Class", "d-flex align-center");
            builder.AddAttribute(804, "ChildContent", (RenderFragment)(textBuilder => RenderBuyPriceSummary(textBuilder, price)));
            builder.CloseComponent();
            builder.OpenComponent<MudText>(889);
            builder.AddComponentParameter(890, "Typo", Typo.button);
            builder.AddComponentParameter(891, "Color", MudBlazor.Color.Secondary);
            builder.AddAttribute(892, "ChildContent", (RenderFragment)(textBuilder => RenderBuyPriceDetails(textBuilder, price)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void RenderBuyPriceSummary(RenderTreeBuilder builder, ItemMarketPriceDTO price)
        {
            // The fee is added only when the profile includes market fees. For example, a price of
            // 1000 with a fee of 150 gives 1150 with fees included and 1000 without.
            var totalPrice = price.Price + (State.Profile.ItemIncludeMarketFees ? price.Fee : 0L);

            builder.OpenElement(805, "img");
            // The market icon path uses the lower-cased enum name of the market type.
            builder.AddAttribute(806, "src", $"/images/app/{State.App.Id}/markets/{price.MarketType.ToString().ToLower()}.png");
            builder.AddAttribute(807, "alt", price.MarketType.GetDisplayName());
            builder.AddAttribute(808, "title", price.MarketType.GetDisplayName());
            builder.AddAttribute(809, "style", "width:1.3em; height:1.3em");
            builder.AddAttribute(810, CssScope);
            builder.CloseElement();

            // A total of zero or less is shown as "Unavailable" instead of an amount and badges.
            if (totalPrice > 0)
            {
                builder.OpenElement(811, "span");
                builder.AddAttribute(812, "class", "pl-2");
                builder.AddAttribute(813, CssScope);
                builder.AddContent(814, State.Currency.ToPriceString(totalPrice, false));
                builder.CloseElement();

                // Shows the fee tooltip icon when a house price exists, or when fees are included
                // and the fee is non-zero.
                if (price.HousePrice != null || (price.Fee != 0 && State.Profile.ItemIncludeMarketFees))
                {
                    builder.OpenComponent<MudTooltip>(815);
                    builder.AddAttribute(816, "TooltipContent", (RenderFragment)(tooltipBuilder => RenderBuyPriceFeeTooltip(tooltipBuilder, price)));
                    builder.AddAttribute(864, "ChildContent", (RenderFragment)(iconBuilder =>
                        iconBuilder.AddMarkupContent(865, $"<i class=\"fa fa-fw fa-comment-dollar ml-1\" {CssScope}></i>")));
                    builder.CloseComponent();
                }

                // Casino-type markets get an extra dice icon with its own tooltip.
                if (price.MarketType.IsCasino())
                {
                    builder.OpenComponent<MudTooltip>(866);
                    builder.AddAttribute(867, "TooltipContent", (RenderFragment)(tooltipBuilder => RenderBuyPriceCasinoTooltip(tooltipBuilder, price)));
                    builder.AddAttribute(879, "ChildContent", (RenderFragment)(iconBuilder =>
                        iconBuilder.AddMarkupContent(880, $"<i class=\"fa fa-fw fa-dice ml-1\" {CssScope}></i>")));
                    builder.CloseComponent();
                }
            }
            else
            {
                builder.AddMarkupContent(881, $"<span class=\"pl-2\" {CssScope}>Unavailable</span>");
            }

            // The Steam Store price and zero totals are left out of the Best Deal check.
            if (totalPrice > 0 && price.MarketType != MarketType.SteamStore)
            {
                // The cheapest total among available prices, each computed by GetBuyPriceTotal.
                // When prices tie, every market whose total equals this minimum gets the chip.
                var bestPrice = Item.BuyPrices
                    .Where(x => x.IsAvailable)
                    .Min(x => GetBuyPriceTotal(x));
                if (totalPrice == bestPrice)
                {
                    builder.OpenComponent<MudChip<string>>(882);
                    builder.AddComponentParameter(883, "Size", Size.Small);
                    builder.AddComponentParameter(884, "Text", "Best Deal");
                    builder.AddComponentParameter(885, "Color", MudBlazor.Color.Success);
                    builder.AddComponentParameter(886, "Variant", Variant.Filled);
                    builder.AddComponentParameter(887, "Class", "ma-0 ml-2");
                    builder.CloseComponent();
                }
            }
        }

        /// <summary>
        /// Plain data for one timeline entry: its time, colour, icon, title and subtitle.
        /// </summary>
        private class TimelineEvent
        {
            public DateTimeOffset Timestamp { get; set; }

            public MudBlazor.Color Color { get; set; }

            public string Icon { get; set; }

            public string Title { get; set; }

            public string Subtitle { get; set; }
        }

        /// <summary>
        /// One named value for a chart, with its fill colour.
        /// </summary>
        private class ChartData
        {
            public string Name { get; set; }

            public double Value { get; set; }

            /// <summary>
            /// The value is truncated to a whole number before formatting. For example, Name "Sold"
            /// with Value 12.7 gives "Sold (" followed by 12 formatted by ToQuantityString and ")".
            /// </summary>
            public string Label => $"{Name} ({((long)Value).ToQuantityString()})";

            public string Fill { get; set; }
        }
    }
}
