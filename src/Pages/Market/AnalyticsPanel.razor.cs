/*
 * Renders an outlined MudBlazor card that fills its container's height, with an optional header
 * above a content area that grows to take the remaining space. BuildRenderTree opens the card and
 * passes BuildCardBody as its body. BuildCardBody adds a header only when Title or Subtitle is
 * non-empty, and that header uses BuildHeader. BuildHeader puts the title and subtitle column
 * beside the ActionContent slot, and BuildTitle puts an icon element before the title when Icon is
 * set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace SCMM.Web.Client.Pages.Market
{
    public class AnalyticsPanel : ComponentBase
    {
        [Parameter]
        public string Icon { get; set; }

        [Parameter]
        public string Title { get; set; }

        [Parameter]
        public string Subtitle { get; set; }

        /// <summary>
        /// When true, the content area also gets the pa-0 class.
        /// </summary>
        [Parameter]
        public bool Dense { get; set; }

        [Parameter]
        public RenderFragment ActionContent { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Sequence numbers are literals, unique across all four builder methods; Blazor's diffing
        /// matches frames by them, so new frames need unused constant numbers rather than computed
        /// ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudCard>(0);
            builder.AddComponentParameter(1, nameof(MudCard.Outlined), true);
            builder.AddComponentParameter(2, nameof(MudCard.Class), "full-height d-flex flex-column");
            builder.AddAttribute(3, nameof(MudCard.ChildContent), (RenderFragment)BuildCardBody);
            builder.CloseComponent();
        }

        private void BuildCardBody(RenderTreeBuilder builder)
        {
            // Example: Title null and Subtitle "Daily" still produce a header, holding only the
            // subtitle; both empty skips the header frames entirely.
            var hasHeader = !string.IsNullOrEmpty(Title) || !string.IsNullOrEmpty(Subtitle);
            if (hasHeader)
            {
                builder.OpenComponent<MudCardHeader>(4);
                builder.AddAttribute(5, nameof(MudCardHeader.CardHeaderContent), (RenderFragment)BuildHeader);
                builder.CloseComponent();
            }

            // Concatenating null leaves the class string ending in a space when Dense is false,
            // and ending in "relative pa-0" when true.
            var contentClass = "d-flex flex-column justify-end align-stretch flex-grow-1 relative " + (Dense ? "pa-0" : null);
            builder.OpenComponent<MudCardContent>(30);
            builder.AddComponentParameter(31, nameof(MudCardContent.Class), contentClass);
            builder.AddAttribute(32, nameof(MudCardContent.ChildContent), (RenderFragment)(content =>
            {
                content.AddContent(33, ChildContent);
            }));
            builder.CloseComponent();
        }

        private void BuildHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "d-flex flex-row justify-space-between");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "Header d-flex flex-column justify-center align-left");
            if (!string.IsNullOrEmpty(Title))
            {
                builder.OpenComponent<MudText>(10);
                builder.AddComponentParameter(11, nameof(MudText.Typo), Typo.h6);
                builder.AddComponentParameter(12, nameof(MudText.Color), Color.Default);
                builder.AddAttribute(13, nameof(MudText.ChildContent), (RenderFragment)BuildTitle);
                builder.CloseComponent();
            }
            if (!string.IsNullOrEmpty(Subtitle))
            {
                builder.OpenComponent<MudText>(20);
                builder.AddComponentParameter(21, nameof(MudText.Typo), Typo.subtitle2);
                builder.AddComponentParameter(22, nameof(MudText.Color), Color.Secondary);
                builder.AddAttribute(23, nameof(MudText.ChildContent), (RenderFragment)(subtitle =>
                {
                    subtitle.OpenElement(24, "span");
                    subtitle.AddContent(25, Subtitle);
                    subtitle.CloseElement();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // Literal whitespace between the text column and the actions column, emitted as raw
            // markup.
            builder.AddMarkupContent(26, "\r\n                    ");

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "Actions d-flex flex-row justify-center align-right");
            // The Actions div is emitted even when ActionContent is unset, so the space-between
            // layout keeps the text column on the left.
            builder.AddContent(29, ActionContent);
            builder.CloseElement();

            builder.CloseElement();
        }

        private void BuildTitle(RenderTreeBuilder builder)
        {
            // Icon is used as the class list of an empty i element, so it must be CSS class names
            // rather than markup.
            if (!string.IsNullOrEmpty(Icon))
            {
                builder.OpenElement(14, "span");
                builder.AddAttribute(15, "class", "mr-1");
                builder.OpenElement(16, "i");
                builder.AddAttribute(17, "class", Icon);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(18, "span");
            builder.AddContent(19, Title);
            builder.CloseElement();
        }
    }
}
