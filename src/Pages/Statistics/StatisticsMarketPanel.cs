/*
 * Shows one table row a day with the market's sales count and value, using the base panel for
 * loading and the table.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using SCMM.Shared.Data.Models.Extensions;
using SCMM.Web.Data.Models;

namespace SCMM.Web.Client.Pages.Statistics
{
    /// <summary>
    /// The market's sales a day: how many items sold and what they were worth.
    /// </summary>
    public class StatisticsMarketPanel : StatisticsPanel<MarketSalesStatisticDTO>
    {
        /// <summary>
        /// The currency comes from the app state that Routes loads before any page renders.
        /// </summary>
        [Inject]
        private AppState State { get; set; }

        protected override string Url => "api/stats/market/sales";

        protected override string Icon => "fas fa-fw fa-chart-line";

        protected override string Title => "Sales a day";

        protected override string TableHeader => "<th>Date</th><th>Sales</th><th>Value</th>";

        protected override void RenderRows(RenderTreeBuilder builder)
        {
            foreach (var day in Rows)
            {
                builder.OpenElement(0, "tr");
                builder.OpenElement(1, "td");
                // No culture is given, so the month name follows the current culture.
                builder.AddContent(2, day.Date.ToString("d MMMM yyyy"));
                builder.CloseElement();
                builder.OpenElement(3, "td");
                builder.AddContent(4, day.Sales.ToQuantityString());
                builder.CloseElement();
                builder.OpenElement(5, "td");
                // Values are in the smallest unit of the state's currency, shown in full: with
                // Scale 2 and prefix "$", 123450 gives "$1,234.50".
                builder.AddContent(6, State.Currency.ToPriceString(day.Value, false));
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
