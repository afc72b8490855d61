/*
 * Base for components that adapt to screen size. After the first render it subscribes to the
 * browser viewport service; on each change it keeps the new breakpoint, calls OnBreakpointChanged
 * and re-renders, and it unsubscribes on disposal.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using MudBlazor.Services;

namespace SCMM.Web.Client.Shared.Components
{
    /// <summary>
    /// Follows the browser's breakpoint once interactive, and renders again when it changes.
    /// </summary>
    public abstract class ResponsiveComponent : ComponentBase, IBrowserViewportObserver, IAsyncDisposable
    {
        [Inject]
        private IBrowserViewportService BrowserViewportService { get; set; }

        /// <summary>
        /// None until the first notification, so IsMediaSize compares against None during the
        /// prerender and first render.
        /// </summary>
        private Breakpoint Breakpoint = Breakpoint.None;

        /// <summary>
        /// Fixed per instance, so the service matches the subscribe and unsubscribe calls to one
        /// observer.
        /// </summary>
        private readonly Guid ObserverId = Guid.NewGuid();

        Guid IBrowserViewportObserver.Id => ObserverId;

        ResizeOptions IBrowserViewportObserver.ResizeOptions => null;

        protected bool IsMediaSize(Breakpoint media) => BrowserViewportService.IsBreakpointWithinReferenceSizeAsync(media, Breakpoint).Result;

        protected virtual void OnBreakpointChanged(Breakpoint breakpoint)
        {
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Only after the first render, since JS interop isn't available while
                // prerendering; fireImmediately delivers the current breakpoint right away.
                await BrowserViewportService.SubscribeAsync(this, fireImmediately: true);
            }
        }

        Task IBrowserViewportObserver.NotifyBrowserViewportChangeAsync(BrowserViewportEventArgs args)
        {
            Breakpoint = args.Breakpoint;
            OnBreakpointChanged(args.Breakpoint);
            return InvokeAsync(StateHasChanged);
        }

        public async ValueTask DisposeAsync()
        {
            await BrowserViewportService.UnsubscribeAsync(this);
        }
    }
}
