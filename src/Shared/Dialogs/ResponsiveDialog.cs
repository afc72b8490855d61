/*
 * Adapts MudBlazor dialogs to screen size. At initialization a subclass copies the host dialog's
 * options, adjusts them in OnConfigure and pushes them back. On each breakpoint change it switches
 * full screen on or off and reapplies the options. The Dialog cascading parameter must be set
 * before initialization.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SCMM.Web.Client.Shared.Components;

namespace SCMM.Web.Client.Shared.Dialogs
{
    public abstract class ResponsiveDialog : ResponsiveComponent
    {
        protected abstract void OnConfigure(ResponsiveDialogOptions options);
        
        [CascadingParameter]
        public MudDialogInstance Dialog { get; set; }

        protected ResponsiveDialogOptions Options { get; set; }


        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            Options = new ResponsiveDialogOptions(Dialog.Options);
            OnConfigure(Options);
            Dialog.SetOptions(Options);
        }

        protected override void OnBreakpointChanged(Breakpoint breakpoint)
        {
            // With the default FullscreenBreakpoint of Sm, an Xs or Sm breakpoint gives full
            // screen. Full screen forces the header on and the close button on, and otherwise both
            // return to the dialog instance's current options.
            Options.FullScreen = (breakpoint <= Options.FullscreenBreakpoint);
            Options.NoHeader = (Options.FullScreen == true ? false : Dialog.Options.NoHeader);
            Options.CloseButton = (Options.FullScreen == true ? true : Dialog.Options.CloseButton);
            Dialog.SetOptions(Options);
            InvokeAsync(StateHasChanged);
        }
    }

    public class ResponsiveDialogOptions : DialogOptions
    {
        public Breakpoint FullscreenBreakpoint { get; set; }  = Breakpoint.Sm;

        /// <summary>
        /// Copies seven settings from the host's options into the new object. FullscreenBreakpoint
        /// keeps its Sm default unless a subclass changes it.
        /// </summary>
        public ResponsiveDialogOptions(DialogOptions options)
        {
            base.Position = options.Position;
            base.MaxWidth = options.MaxWidth;
            base.BackdropClick = options.BackdropClick;
            base.NoHeader = options.NoHeader;
            base.CloseButton = options.CloseButton;
            base.FullScreen = options.FullScreen;
            base.FullWidth = options.FullWidth;
        }
    }
}
