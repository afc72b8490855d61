/*
 * Renders a loading indicator: a MudBlazor circular progress spinner followed by a text line that
 * shows Message and, when both progress values are positive, a percentage in parentheses. With no
 * ProgressTotal the spinner is indeterminate. With a total, the spinner fills from 0 up to
 * ProgressTotal according to ProgressLoaded. Any extra attributes passed to the component are
 * applied to the outer container div.
 */
using System.Collections.Generic;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using SCMM.Shared.Data.Models.Extensions;

namespace SCMM.Web.Client.Shared.Components
{
    public class Loading : ComponentBase
    {
        [Parameter]
        public string Message { get; set; } = "Loading...";

        [Parameter]
        public long? ProgressLoaded { get; set; }

        [Parameter]
        public long? ProgressTotal { get; set; }

        [Parameter]
        public Size Size { get; set; } = Size.Medium;

        [Parameter]
        public Typo Typo { get; set; } = Typo.h6;

        /// <summary>
        /// Collects every attribute that matches no declared parameter, so callers can add ids,
        /// styles or classes to the container.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
#pragma warning disable BL0005
        public IDictionary<string, object> AdditionalAttributes { get; set; }
#pragma warning restore BL0005

        private string GetLoadingMessage()
        {
            if (ProgressTotal > 0)
            {
                return (Message ?? "");
            }
            return Message;
        }


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "loading-container");
            // Because these are added after the fixed class, a caller-supplied class attribute
            // replaces loading-container.
            builder.AddMultipleAttributes(2, AdditionalAttributes);
            builder.AddAttribute(3, "b-yy2t14c3wv");
            builder.OpenComponent<MudProgressCircular>(4);
            // A total of 0 still counts as a value here, so the spinner is determinate but has an
            // empty range.
            builder.AddComponentParameter(5, "Indeterminate", !ProgressTotal.HasValue);
            // A null loaded value becomes 0. For example, a total of 200 with no loaded value
            // shows an empty circle.
            builder.AddComponentParameter(6, "Value", ProgressLoaded ?? default(double));
            builder.AddComponentParameter(7, "Min", 0d);
            builder.AddComponentParameter(8, "Max", ProgressTotal ?? default(double));
            builder.AddComponentParameter(9, "Size", Size);
            builder.CloseComponent();
            builder.AddMarkupContent(10, "\r\n    ");
            builder.OpenComponent<MudText>(11);
            builder.AddComponentParameter(12, "Typo", Typo);
            builder.AddComponentParameter(13, "Class", "ma-6");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(text => {
                text.OpenElement(15, "span");
                text.AddAttribute(16, "b-yy2t14c3wv");
                text.AddContent(17, Message);
                text.CloseElement();
                // Lifted comparisons are false when either side is null. So 50 of 200 shows a
                // percentage, while 0 of 200 or a missing total shows only the message.
                if (ProgressLoaded > 0 && ProgressTotal > 0)
                {
                    text.OpenElement(18, "span");
                    text.AddAttribute(19, "class", "mud-secondary-text");
                    text.AddAttribute(20, "b-yy2t14c3wv");
                    text.AddContent(21, "(");
                    text.AddContent(22, ProgressLoaded.Value.ToPercentageString(ProgressTotal.Value));
                    text.AddContent(23, ")");
                    text.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
