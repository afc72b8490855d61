using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using SCMM.Web.Client.Services;
using SCMM.Web.Client.Shared.Components;

namespace SCMM.Web.Client.Pages.Market
{
    [Route("/market/tracker")]
    public class MarketTrackerPage : PersistentComponent
    {
        [Inject]
        AppState State { get; set; } = default!;

        [Inject]
        ILogger<MarketTrackerPage> Logger { get; set; } = default!;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // <PageContainer Title="@(State?.App?.Name + " Item Tracker")">
            __builder.OpenComponent<SCMM.Web.Client.Shared.Layout.PageContainer>(0);
            // If State or App is null, string concatenation treats null as empty, so the title
            // becomes " Item Tracker" rather than throwing.
            __builder.AddComponentParameter(1, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(State?.App?.Name + " Item Tracker"));
            __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder) => {
                // <p>Hello :)</p>
                builder.AddMarkupContent(3, "<p>Hello :)</p>");
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// The page keeps no state, so there is nothing to restore and it completes at once.
        /// </summary>
        protected override Task OnLoadStateAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// There is nothing to save either; completing at once keeps persistence from doing any
        /// work for this page.
        /// </summary>
        protected override Task OnPersistStateAsync()
        {
            return Task.CompletedTask;
        }
    }
}
