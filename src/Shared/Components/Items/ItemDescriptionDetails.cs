/*
 * Details for one item, which it gets as a parameter. It loads the item's collection and daily
 * sales, either from state persisted by the prerender or from the API, and hands both back to the
 * persisted state when that state is saved. The render shows one buy price line per market, a
 * switch for the chart's annotations, and a line chart of median price by date once the sales have
 * arrived. Totals and tooltips read the fee rule and currency from the app state, and BuyItem
 * opens a market's page through the external navigation service.
 */
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SCMM.Shared.Data.Models.Extensions;
using SCMM.Web.Client.Services;
using SCMM.Web.Data.Models.UI.Item;
using Syncfusion.Blazor.Charts;

namespace SCMM.Web.Client.Shared.Components.Items
{
    /// <summary>
    /// An item's buy prices, a row a market, then its daily median sales chart with the accepted
    /// items of its collection on the days they were accepted.
    /// </summary>
    public partial class ItemDescriptionDetails
    {
        [Inject]
        private AppState State { get; set; }

        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        private ExternalNavigationManager ExternalNavigationManager { get; set; }

        [Parameter]
        public ItemDetailedDTO Item { get; set; }

        /// <summary>
        /// Shows the collection's accepted items on the sales chart; the switch above it turns them off.
        /// </summary>
        private bool MarketItemSalesAnnotations { get; set; } = true;

        /// <summary>
        /// Keys include the item id, so details for different items never take each other's
        /// persisted data.
        /// </summary>
        private string CollectionKey => $"{Item.Id}-{nameof(Collection)}";

        private string MarketItemSalesChartDataKey => $"{Item.Id}-{nameof(MarketItemSalesChartData)}";

        protected override async Task OnLoadStateAsync()
        {
            // On a miss, Collection is reset to its default and stays null when the item belongs
            // to no collection.
            if (!ApplicationState.TryTakeFromJson(CollectionKey, out Collection) && Item.ItemCollection != null)
            {
                // Escaping keeps a name with spaces or slashes in one path segment: "Large Wood
                // Box" goes as "Large%20Wood%20Box".
                Collection = await Http.GetFromJsonAsync<ItemCollectionDTO>($"api/item/collection/{Uri.EscapeDataString(Item.ItemCollection)}");
            }
            // Unlike the collection, sales are fetched on any miss.
            if (!ApplicationState.TryTakeFromJson(MarketItemSalesChartDataKey, out MarketItemSalesChartData))
            {
                MarketItemSalesChartData = await Http.GetFromJsonAsync<ItemSalesChartPointDTO[]>($"api/item/{Item.Id}/sales");
            }
        }

        protected override Task OnPersistStateAsync()
        {
            // Runs when state is persisted, after the prerender's load, so what goes in is what
            // OnLoadStateAsync fetched.
            ApplicationState.PersistAsJson(CollectionKey, Collection);
            ApplicationState.PersistAsJson(MarketItemSalesChartDataKey, MarketItemSalesChartData);
            return Task.CompletedTask;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Outlined", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(prices =>
            {
                // Markets appear in the order the API lists them.
                foreach (var price in Item.BuyPrices)
                {
                    RenderBuyPrice(prices, price);
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudSwitch<bool>>(3);
            builder.AddComponentParameter(4, "Value", MarketItemSalesAnnotations);
            // A callback bound to this component re-renders it, so flipping the switch redraws the
            // chart with or without the annotations.
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, x => MarketItemSalesAnnotations = x));
            builder.AddComponentParameter(6, "Label", "Show the collection's accepted items");
            builder.AddComponentParameter(7, "Color", MudBlazor.Color.Primary);
            builder.AddComponentParameter(8, "Class", "mt-4");
            builder.CloseComponent();

            // Null while the sales request is in flight, since the component renders once when
            // OnLoadStateAsync first awaits.
            if (MarketItemSalesChartData == null)
            {
                builder.OpenComponent<Loading>(9);
                builder.AddComponentParameter(10, "Message", "Loading sales...");
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfChart>(11);
                builder.AddAttribute(12, "ChildContent", (RenderFragment)(chart =>
                {
                    chart.OpenComponent<ChartAxes>(13);
                    chart.AddAttribute(14, "ChildContent", (RenderFragment)(axes =>
                    {
                        axes.OpenComponent<ChartAxis>(15);
                        // The series names this axis in YAxisName, so the two strings must stay
                        // equal.
                        axes.AddComponentParameter(16, "Name", "PriceAxis");
                        axes.CloseComponent();
                    }));
                    chart.CloseComponent();
                    chart.OpenComponent<ChartSeriesCollection>(17);
                    chart.AddAttribute(18, "ChildContent", (RenderFragment)(series =>
                    {
                        series.OpenComponent<Syncfusion.Blazor.Charts.ChartSeries>(19);
                        series.AddComponentParameter(20, "DataSource", MarketItemSalesChartData);
                        // Property names go by nameof, so renaming Date or Median keeps the chart
                        // bound to them.
                        series.AddComponentParameter(21, "XName", nameof(ItemSalesChartPointDTO.Date));
                        series.AddComponentParameter(22, "YName", nameof(ItemSalesChartPointDTO.Median));
                        series.AddComponentParameter(23, "YAxisName", "PriceAxis");
                        series.CloseComponent();
                    }));
                    chart.CloseComponent();
                    chart.OpenComponent<ChartAnnotations>(24);
                    chart.AddAttribute(25, "ChildContent", (RenderFragment)RenderMarketItemSalesAnnotations);
                    chart.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        private async Task BuyItem(ItemMarketPriceDTO price)
        {
            // Each market's link is the Url that came with its price.
            await ExternalNavigationManager.NavigateNewTabAsync(price.Url);
        }

        /// <summary>
        /// The same fee rule as the summary: the price, plus the fee only when the profile includes market fees.
        /// </summary>
        private long GetBuyPriceTotal(ItemMarketPriceDTO price)
        {
            // With Price 1000 and Fee 150, the total is 1150 when fees are included and 1000 when
            // not.
            return price.Price + (State.Profile.ItemIncludeMarketFees ? price.Fee : 0L);
        }

        private void RenderBuyPriceFeeTooltip(RenderTreeBuilder builder, ItemMarketPriceDTO price)
        {
            builder.OpenElement(817, "div");
            builder.AddAttribute(818, "class", "d-flex flex-column");
            builder.OpenElement(819, "span");
            builder.AddContent(820, $"Price: {State.Currency.ToPriceString(price.Price, false)}");
            builder.CloseElement();
            // Uses the same condition as GetBuyPriceTotal, so the price and fee lines add up to
            // the total; a zero fee is left out.
            if (price.Fee != 0 && State.Profile.ItemIncludeMarketFees)
            {
                builder.OpenElement(821, "span");
                builder.AddContent(822, $"Fee: {State.Currency.ToPriceString(price.Fee, false)}");
                builder.CloseElement();
            }
            // Shown for any market that reports one, casino or not.
            if (price.HousePrice != null)
            {
                builder.OpenElement(823, "span");
                builder.AddContent(824, $"House price: {State.Currency.ToPriceString(price.HousePrice.Value, false)}");
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void RenderBuyPriceCasinoTooltip(RenderTreeBuilder builder, ItemMarketPriceDTO price)
        {
            builder.OpenElement(868, "span");
            // DicePot, for one, reads "Dice Pot is a casino site".
            builder.AddContent(869, $"{price.MarketType.GetDisplayName()} is a casino site");
            builder.CloseElement();
        }

        private void RenderBuyPriceDetails(RenderTreeBuilder builder, ItemMarketPriceDTO price)
        {
            builder.AddContent(893, price.MarketType.GetDisplayName());
            if (price.Supply != null)
            {
                builder.OpenElement(894, "span");
                builder.AddAttribute(895, "class", "ml-2");
                // A Supply of 1234 shows as "(1,234 available)"; a null supply shows only the
                // market's name.
                builder.AddContent(896, $"({price.Supply.Value.ToQuantityString()} available)");
                builder.CloseElement();
            }
        }
    }
}
