using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using SCMM.Shared.Data.Models.Extensions;
using SCMM.Web.Client.Pages.Market;
using SCMM.Web.Client.Shared.Components;
using SCMM.Web.Client.Shared.Components.Items;
using SCMM.Web.Client.Shared.Icons;
using SCMM.Web.Data.Models.UI.Item;

namespace SCMM.Web.Client.Pages.Statistics
{
    /// <summary>
    /// The items ranked by how many times they sold; choosing one shows its details below.
    /// </summary>
    public class StatisticsItemPanel : ComponentBase
    {
        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        private ILogger<StatisticsItemPanel> Logger { get; set; }

        private ItemSalesStatisticDTO[] Items;

        private ItemDetailedDTO SelectedItem;

        private bool Failed;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                Items = await Http.GetFromJsonAsync<ItemSalesStatisticDTO[]>("api/stats/items/sales");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Failed to load the items' sales");
                Failed = true;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Failed)
            {
                builder.OpenComponent<MudAlert>(0);
                builder.AddComponentParameter(1, "Severity", Severity.Error);
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(alert => alert.AddContent(3, "The items' sales could not be loaded, try again later.")));
                builder.CloseComponent();
            }
            else if (Items == null)
            {
                builder.OpenComponent<Loading>(4);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<AnalyticsPanel>(5);
                builder.AddComponentParameter(6, "Icon", "fas fa-fw fa-list-ol");
                builder.AddComponentParameter(7, "Title", "Most sold items");
                builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderItems);
                builder.CloseComponent();
            }

            if (SelectedItem != null)
            {
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "mt-4");
                builder.OpenComponent<AnalyticsPanel>(32);
                builder.AddComponentParameter(33, "Title", SelectedItem.Name);
                builder.AddAttribute(34, "ChildContent", (RenderFragment)(panel =>
                {
                    panel.OpenComponent<ItemDescriptionDetails>(35);
                    panel.SetKey(SelectedItem.Id);
                    panel.AddComponentParameter(36, "Item", SelectedItem);
                    panel.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        private void RenderItems(RenderTreeBuilder builder)
        {
            if (!Items.Any())
            {
                builder.OpenComponent<TumbleWeed>(9);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudSimpleTable>(10);
            builder.AddComponentParameter(11, "Dense", true);
            builder.AddComponentParameter(12, "Hover", true);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(table =>
            {
                table.AddMarkupContent(14, "<thead><tr><th></th><th>Item</th><th>Sales</th></tr></thead>");
                table.OpenElement(15, "tbody");
                foreach (var statistic in Items)
                {
                    table.OpenElement(16, "tr");
                    table.AddAttribute(17, "class", "clickable");
                    table.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectedItem = statistic.Item));
                    table.OpenElement(19, "td");
                    table.OpenElement(20, "img");
                    table.AddAttribute(21, "src", statistic.Item.IconUrl);
                    table.AddAttribute(22, "alt", statistic.Item.Name);
                    table.AddAttribute(23, "style", "width:2em; height:2em");
                    table.CloseElement();
                    table.CloseElement();
                    table.OpenElement(24, "td");
                    table.AddContent(25, statistic.Item.Name);
                    table.CloseElement();
                    table.OpenElement(26, "td");
                    table.AddContent(27, statistic.Sales.ToQuantityString());
                    table.CloseElement();
                    table.CloseElement();
                }
                table.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
