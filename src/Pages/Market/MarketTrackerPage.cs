/*
 * Renders the market tracker route as a page container titled with the app's name plus " Item
 * Tracker", holding one fixed greeting paragraph. Its load and persist hooks save and restore
 * nothing.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using SCMM.Web.Client.Services;
using SCMM.Web.Client.Shared.Components;
using SCMM.Web.Client.Shared.Layout;

namespace SCMM.Web.Client.Pages.Market
{
    [Route("/market/tracker")]
    public class MarketTrackerPage : PersistentComponent
    {
        [Inject]
        AppState State { get; set; } = default!;

        [Inject]
        ILogger<MarketTrackerPage> Logger { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // <PageContainer Title="@(State?.App?.Name + " Item Tracker")">
            builder.OpenComponent<PageContainer>(0);
            // If State or State.App is null, the null-conditional chain yields null, which string
            // concatenation treats as empty, so the title becomes " Item Tracker" with a leading
            // space.
            builder.AddComponentParameter(1, "Title", State?.App?.Name + " Item Tracker");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => {
                // <p>Hello :)</p>
                content.AddMarkupContent(3, "<p>Hello :)</p>");
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Completes at once, as the page has no state to restore.
        /// </summary>
        protected override Task OnLoadStateAsync()
        {
            return Task.CompletedTask;
        }

        protected override Task OnPersistStateAsync()
        {
            return Task.CompletedTask;
        }
    }
}
