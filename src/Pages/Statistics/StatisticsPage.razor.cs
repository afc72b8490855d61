/*
 * Builds the market statistics page directly as a Blazor render tree. A page container, titled
 * with the current app's name, wraps a tab strip whose panels are added by BuildTabs. The market
 * tab appears only when the app's feature flags include pricing statistics, while the items tab is
 * always added. Both tabs are disabled while the page is prerendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using MudBlazor;
using MudBlazor.Utilities;
using SCMM.Steam.Data.Models.Enums;
using SCMM.Web.Client.Shared.Layout;

namespace SCMM.Web.Client.Pages.Statistics
{
    [Route("/stats")]
    [Route("/steam/marketstatistics")]
    public class StatisticsPage : ComponentBase
    {
        [Inject]
        AppState State { get; set; }

        [Inject]
        ILogger<StatisticsPage> Logger { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals that stay the same on every render, so the diff
            // can match frames even when the conditional market tab is skipped.
            builder.OpenComponent<PageContainer>(0);
            // If State or App is null, the concatenation treats the missing name as empty, giving
            // " Market Statistics".
            builder.AddComponentParameter(1, "Title", State?.App?.Name + " Market Statistics");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(pageContent =>
            {
                pageContent.OpenComponent<MudTabs>(3);
                pageContent.AddComponentParameter(4, "Elevation", 0);
                // With this false, panels of inactive tabs are not kept rendered.
                pageContent.AddComponentParameter(5, "KeepPanelsAlive", false);
                pageContent.AddComponentParameter(6, "Class", "mud-tabs-transparent mt-n3");
                pageContent.AddAttribute(7, "ChildContent", (RenderFragment)BuildTabs);
                pageContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildTabs(RenderTreeBuilder tabs)
        {
            // Comparing with true turns a null App into false, so the market tab is skipped
            // instead of throwing.
            if (State.App?.FeatureFlags.HasFlag(SteamAppFeatureFlags.HasPricingStatistics) == true)
            {
                tabs.OpenComponent<MudTabPanel>(8);
                tabs.AddComponentParameter(9, "Icon", "fas fa-fw fa-balance-scale-right mr-3");
                tabs.AddComponentParameter(10, "Text", State.App.Name + " Market");
                tabs.AddComponentParameter(11, "Disabled", State.IsPrerendering);
                tabs.AddAttribute(12, "ChildContent", (RenderFragment)(panel =>
                {
                    panel.OpenComponent<StatisticsMarketPanel>(13);
                    panel.CloseComponent();
                }));
                tabs.CloseComponent();
            }

            tabs.OpenComponent<MudTabPanel>(14);
            tabs.AddComponentParameter(15, "Icon", "fas fa-fw fa-list-ol mr-3");
            tabs.AddComponentParameter(16, "Text", State.App.Name + " Items");
            tabs.AddComponentParameter(17, "Disabled", State.IsPrerendering);
            tabs.AddAttribute(18, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<StatisticsItemPanel>(19);
                panel.CloseComponent();
            }));
            tabs.CloseComponent();
        }
    }
}
