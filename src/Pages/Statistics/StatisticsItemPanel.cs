/*
 * Ranks items by sales in a table of clickable rows. A click stores that row's item in
 * SelectedItem, and the component re-renders with the item's details in an analytics panel below
 * the table. The base panel does the loading and the table frame, and this class adds the rows and
 * the details.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using SCMM.Shared.Data.Models.Extensions;
using SCMM.Web.Client.Pages.Market;
using SCMM.Web.Client.Shared.Components.Items;
using SCMM.Web.Data.Models.UI.Item;

namespace SCMM.Web.Client.Pages.Statistics
{
    /// <summary>
    /// The items ranked by how many times they sold; choosing one shows its details below.
    /// </summary>
    public class StatisticsItemPanel : StatisticsPanel<ItemSalesStatisticDTO>
    {
        private ItemDetailedDTO SelectedItem;

        protected override string Url => "api/stats/items/sales";

        protected override string Icon => "fas fa-fw fa-list-ol";

        protected override string Title => "Most sold items";

        protected override string TableHeader => "<th></th><th>Item</th><th>Sales</th>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The base output comes first, so the details sit under the table; sequence numbers
            // from 100 stay clear of those the base uses in the same builder.
            base.BuildRenderTree(builder);
            if (SelectedItem != null)
            {
                builder.OpenElement(100, "div");
                builder.AddAttribute(101, "class", "mt-4");
                builder.OpenComponent<AnalyticsPanel>(102);
                builder.AddComponentParameter(103, "Title", SelectedItem.Name);
                builder.AddAttribute(104, "ChildContent", (RenderFragment)(panel =>
                {
                    panel.OpenComponent<ItemDescriptionDetails>(105);
                    // Keying by item id makes a new selection build a new details component, whose
                    // initialization then loads that item's collection and sales instead of
                    // keeping the last item's.
                    panel.SetKey(SelectedItem.Id);
                    panel.AddComponentParameter(106, "Item", SelectedItem);
                    panel.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        protected override void RenderRows(RenderTreeBuilder builder)
        {
            foreach (var statistic in Rows)
            {
                builder.OpenElement(0, "tr");
                builder.AddAttribute(1, "class", "clickable");
                // Each iteration captures its own statistic, so each row selects its own item; a
                // callback created with this component re-renders it after the click.
                builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectedItem = statistic.Item));
                builder.OpenElement(3, "td");
                builder.OpenElement(4, "img");
                builder.AddAttribute(5, "src", statistic.Item.IconUrl);
                builder.AddAttribute(6, "alt", statistic.Item.Name);
                builder.AddAttribute(7, "style", "width:2em; height:2em");
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(8, "td");
                builder.AddContent(9, statistic.Item.Name);
                builder.CloseElement();
                builder.OpenElement(10, "td");
                builder.AddContent(11, statistic.Sales.ToQuantityString());
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
