using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using MudBlazor;
using SCMM.Shared.Data.Models.Extensions;
using SCMM.Web.Client.Pages.Market;
using SCMM.Web.Client.Shared.Components;
using SCMM.Web.Client.Shared.Icons;
using SCMM.Web.Data.Models;

namespace SCMM.Web.Client.Pages.Statistics
{
    /// <summary>
    /// The market's sales a day: how many items sold and what they were worth.
    /// </summary>
    public class StatisticsMarketPanel : ComponentBase
    {
        [Inject]
        private AppState State { get; set; }

        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        private ILogger<StatisticsMarketPanel> Logger { get; set; }

        private MarketSalesStatisticDTO[] Sales;

        private bool Failed;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                Sales = await Http.GetFromJsonAsync<MarketSalesStatisticDTO[]>("api/stats/market/sales");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Failed to load the market's sales");
                Failed = true;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Failed)
            {
                builder.OpenComponent<MudAlert>(0);
                builder.AddComponentParameter(1, "Severity", Severity.Error);
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(alert => alert.AddContent(3, "The market's sales could not be loaded, try again later.")));
                builder.CloseComponent();
            }
            else if (Sales == null)
            {
                builder.OpenComponent<Loading>(4);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<AnalyticsPanel>(5);
                builder.AddComponentParameter(6, "Icon", "fas fa-fw fa-chart-line");
                builder.AddComponentParameter(7, "Title", "Sales a day");
                builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderSales);
                builder.CloseComponent();
            }
        }

        private void RenderSales(RenderTreeBuilder builder)
        {
            if (!Sales.Any())
            {
                builder.OpenComponent<TumbleWeed>(9);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudSimpleTable>(10);
            builder.AddComponentParameter(11, "Dense", true);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(table =>
            {
                table.AddMarkupContent(13, "<thead><tr><th>Date</th><th>Sales</th><th>Value</th></tr></thead>");
                table.OpenElement(14, "tbody");
                foreach (var day in Sales)
                {
                    table.OpenElement(15, "tr");
                    table.OpenElement(16, "td");
                    table.AddContent(17, day.Date.ToString("d MMMM yyyy"));
                    table.CloseElement();
                    table.OpenElement(18, "td");
                    table.AddContent(19, day.Sales.ToQuantityString());
                    table.CloseElement();
                    table.OpenElement(20, "td");
                    table.AddContent(21, State.Currency.ToPriceString(day.Value, false));
                    table.CloseElement();
                    table.CloseElement();
                }
                table.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
