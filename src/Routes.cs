/*
 * Loads the shared app state before the router runs, showing a loading indicator until then. It
 * then hands each route to its page inside MainLayout.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using SCMM.Web.Client.Shared.Components;
using SCMM.Web.Client.Shared.Layout;

namespace SCMM.Web.Client
{
    /// <summary>
    /// The root component: loads the app state, then routes to the client's pages.
    /// </summary>
    public class Routes : ComponentBase
    {
        [Inject]
        private AppState State { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // RendererInfo is not interactive during the static prerender, so the state records
            // which kind of render this is.
            State.IsPrerendering = !RendererInfo.IsInteractive;
            await State.LoadAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The component renders again only when OnInitializedAsync has finished, so pages
            // never see the app loaded without its currency and profile.
            if (State.App == null)
            {
                builder.OpenComponent<Loading>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<Router>(1);
            builder.AddComponentParameter(2, "AppAssembly", typeof(Routes).Assembly);
            builder.AddComponentParameter(3, "Found", (RenderFragment<RouteData>)(routeData => route =>
            {
                route.OpenComponent<RouteView>(4);
                route.AddComponentParameter(5, "RouteData", routeData);
                route.AddComponentParameter(6, "DefaultLayout", typeof(MainLayout));
                route.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
