/*
 * Shows a confirmation prompt in a MudDialog, with the title, body text, button labels and confirm
 * colour taken from parameters. The render tree is built by hand from three fragments (title, body
 * and an action row with two buttons), and each button ends the dialog instance that
 * ResponsiveDialog receives from its host.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace SCMM.Web.Client.Shared.Dialogs
{
    public class ConfirmationDialog : ResponsiveDialog
    {
        [Parameter]
        public string Title { get; set; } = "Are you sure?";
        
        [Parameter]
        public string Description { get; set; } = "Do you really want to proceed? This process cannot be undone";
        
        [Parameter]
        public string CancelText { get; set; } = "Cancel";

        [Parameter]
        public string ConfirmText { get; set; } = "Confirm";

        /// <summary>
        /// Applies only to the filled confirm button; the title, body and cancel button use fixed
        /// colours.
        /// </summary>
        [Parameter]
        public Color ConfirmColor { get; set; } = Color.Error;


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers are fixed constants that Blazor uses to diff render trees, so
            // each one must stay unique and must not come from runtime values.
            builder.OpenComponent<MudDialog>(0);

            RenderFragment titleContent = title =>
            {
                title.OpenComponent<MudText>(2);
                title.AddComponentParameter(3, "Typo", Typo.subtitle1);
                title.AddComponentParameter(4, "Color", Color.Default);
                title.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(6, Title)));
                title.CloseComponent();
            };
            builder.AddAttribute(1, "TitleContent", titleContent);

            RenderFragment dialogContent = content =>
            {
                content.OpenComponent<MudText>(8);
                content.AddComponentParameter(9, "Typo", Typo.input);
                content.AddComponentParameter(10, "Color", Color.Secondary);
                content.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, Description)));
                content.CloseComponent();
            };
            builder.AddAttribute(7, "DialogContent", dialogContent);

            RenderFragment dialogActions = actions =>
            {
                actions.OpenElement(14, "div");
                actions.AddAttribute(15, "class", "d-flex gap-4 mx-4 my-2");

                actions.OpenComponent<MudButton>(16);
                // Cancel dismisses the dialog with a cancelled result, while Confirm closes it
                // with Ok(true), so a caller awaiting the result can tell the two apart.
                actions.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
                actions.AddComponentParameter(18, "Variant", Variant.Text);
                actions.AddComponentParameter(19, "Class", "ma-2");
                actions.AddAttribute(20, "ChildContent", (RenderFragment)(text => text.AddContent(21, CancelText)));
                actions.CloseComponent();

                actions.AddMarkupContent(22, "\r\n            ");

                actions.OpenComponent<MudButton>(23);
                actions.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Confirm));
                actions.AddComponentParameter(25, "Variant", Variant.Filled);
                actions.AddComponentParameter(26, "Color", ConfirmColor);
                actions.AddComponentParameter(27, "Class", "ma-2");
                actions.AddAttribute(28, "ChildContent", (RenderFragment)(text => text.AddContent(29, ConfirmText)));
                actions.CloseComponent();

                actions.CloseElement();
            };
            builder.AddAttribute(13, "DialogActions", dialogActions);

            builder.CloseComponent();
        }

        /// <summary>
        /// ResponsiveDialog calls this during initialization, after the host's options are copied
        /// and before they are applied, so these values override the host's. Breakpoint changes
        /// reassign CloseButton later.
        /// </summary>
        protected override void OnConfigure(ResponsiveDialogOptions options)
        {
            options.MaxWidth = MaxWidth.Large;
            options.CloseButton = true;
        }

        private void Cancel()
        {
            Dialog.Cancel();
        }
        
        private void Confirm()
        {
            Dialog.Close(DialogResult.Ok(true));
        }
        
        /// <summary>
        /// With false, nothing re-renders after the first render. Later parameter changes and the
        /// base class's StateHasChanged leave the content as first drawn, but options set through
        /// Dialog.SetOptions still apply.
        /// </summary>
        protected override bool ShouldRender()
        {
            return false;
        }
    }
}
