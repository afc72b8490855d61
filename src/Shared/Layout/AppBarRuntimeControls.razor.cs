/*
 * Renders an app-bar menu for switching the interface between server-side and WebAssembly
 * rendering. BuildRenderTree emits a div that wraps a MudMenu. The menu's icon button reflects the
 * current State.Runtime, and each of its two items calls ChangeRuntime with one runtime.
 * ChangeRuntime logs the choice, writes it to the injected AppState, and then reloads the current
 * address. Both the menu and its button are disabled while State.IsPrerendering is true.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using SCMM.Web.Data.Models;

namespace SCMM.Web.Client.Shared.Layout
{
    public class AppBarRuntimeControls : ComponentBase
    {
        [Inject] private AppState State { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private ILogger<AppBarRuntimeControls> Logger { get; set; }

        /// <summary>
        /// Holds every attribute passed to this component that matches no declared parameter, so
        /// callers can put a class, style or id on the outer div.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        /// <summary>
        /// The numbers given to each builder call are fixed sequence numbers that Blazor's diffing
        /// uses to match frames between renders. New frames need new numbers that are unique and
        /// increase in source order, and existing numbers must not be shuffled.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.OpenComponent<MudMenu>(2);
            builder.AddComponentParameter(3, "ActivationEvent", MouseEvent.LeftClick);
            builder.AddComponentParameter(4, "Direction", Direction.Bottom);
            builder.AddComponentParameter(5, "AnchorOrigin", Origin.BottomCenter);
            builder.AddComponentParameter(6, "TransformOrigin", Origin.TopCenter);
            builder.AddComponentParameter(7, "Dense", true);
            builder.AddComponentParameter(8, "MaxHeight", 500);
            builder.AddComponentParameter(9, "Disabled", State.IsPrerendering);
            builder.AddComponentParameter(10, "title", "Change the user interface rendering mode");
            builder.AddAttribute(11, "ActivatorContent", (RenderFragment)(activator =>
            {
                activator.OpenComponent<MudIconButton>(12);
                // The bolt icon appears only when the runtime is Server. Any other value, such as
                // WebAssembly, shows the frog.
                activator.AddComponentParameter(13, "Icon", State.Runtime == RuntimeType.Server ? "fas fa-fw fa-bolt" : "fas fa-fw fa-frog");
                activator.AddComponentParameter(14, "Color", Color.Secondary);
                activator.AddComponentParameter(15, "Disabled", State.IsPrerendering);
                activator.CloseComponent();
            }));
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(menu =>
            {
                menu.OpenComponent<MudMenuItem>(17);
                menu.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeRuntime(RuntimeType.Server)));
                // An item is disabled when it names the runtime already in use, so only the switch
                // to the other runtime can be clicked.
                menu.AddComponentParameter(19, "Disabled", State.Runtime == RuntimeType.Server);
                menu.AddComponentParameter(20, "Class", "d-flex align-center");
                menu.AddAttribute(21, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(22);
                    item.AddComponentParameter(23, "Typo", Typo.body2);
                    item.AddComponentParameter(24, "Class", "d-flex align-center");
                    item.AddAttribute(25, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddMarkupContent(26, "<i class=\"fas fa-fw fa-bolt\"></i>\r\n                    ");
                        text.AddMarkupContent(27, "<span class=\"ml-2\">Use server-side rendering <strong>(Faster, but less stable)</strong></span>");
                    }));
                    item.CloseComponent();
                }));
                menu.CloseComponent();
                // Keeps the whitespace between the two menu items as a markup frame.
                menu.AddMarkupContent(28, "\r\n            ");
                menu.OpenComponent<MudMenuItem>(29);
                menu.AddComponentParameter(30, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeRuntime(RuntimeType.WebAssembly)));
                // This mirrors the Server item: it is disabled while WebAssembly is the current
                // runtime.
                menu.AddComponentParameter(31, "Disabled", State.Runtime == RuntimeType.WebAssembly);
                menu.AddComponentParameter(32, "Class", "d-flex align-center");
                menu.AddAttribute(33, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(34);
                    item.AddComponentParameter(35, "Typo", Typo.body2);
                    item.AddComponentParameter(36, "Class", "d-flex align-center");
                    item.AddAttribute(37, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddMarkupContent(38, "<i class=\"fas fa-fw fa-frog\"></i>\r\n                    ");
                        text.AddMarkupContent(39, "<span class=\"ml-2\">Use client-side rendering <strong>(Slower, but more stable)</strong></span>");
                    }));
                    item.CloseComponent();
                }));
                menu.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void ChangeRuntime(RuntimeType runtime)
        {
            Logger.LogInformation($"Runtime was changed to '{runtime}'");

            // The new value is stored before navigating, so it is already set when the reload
            // starts.
            State.Runtime = runtime;

            // With forceLoad true, the browser reloads the current URI from the server instead of
            // routing on the client. With replace true, the existing history entry is overwritten,
            // so Back does not return to the same page.
            NavigationManager.NavigateTo(NavigationManager.Uri, true, true);
        }
    }
}
