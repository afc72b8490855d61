/*
 * The page shell for every route: MudBlazor's theme, popover and dialog providers, an app bar with
 * the app's name and runtime controls, and the routed page in the main content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace SCMM.Web.Client.Shared.Layout
{
    public class MainLayout : LayoutComponentBase
    {
        [Inject]
        private AppState State { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The providers sit once here, ahead of the layout, so MudBlazor's themes, popovers
            // and dialogs work on every page.
            builder.OpenComponent<MudThemeProvider>(0);
            builder.CloseComponent();
            builder.OpenComponent<MudPopoverProvider>(2);
            builder.CloseComponent();
            builder.OpenComponent<MudDialogProvider>(3);
            builder.CloseComponent();
            builder.OpenComponent<MudLayout>(4);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(layout =>
            {
                layout.OpenComponent<MudAppBar>(6);
                layout.AddComponentParameter(7, "Elevation", 1);
                layout.AddAttribute(8, "ChildContent", (RenderFragment)(appBar =>
                {
                    appBar.OpenComponent<MudText>(9);
                    appBar.AddComponentParameter(10, "Typo", Typo.h6);
                    // The name comes from the state that Routes loads before any route renders.
                    appBar.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, State.App?.Name)));
                    appBar.CloseComponent();
                    appBar.OpenComponent<MudSpacer>(13);
                    appBar.CloseComponent();
                    appBar.OpenComponent<AppBarRuntimeControls>(14);
                    appBar.CloseComponent();
                }));
                layout.CloseComponent();
                layout.OpenComponent<MudMainContent>(15);
                // Body holds the routed page, which RouteView passes in as this layout's content.
                layout.AddAttribute(16, "ChildContent", Body);
                layout.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
