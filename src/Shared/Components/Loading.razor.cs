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

        /// <summary>
        /// Null means the total is unknown. ProgressLoaded is measured in the same units.
        /// </summary>
        [Parameter]
        public long? ProgressTotal { get; set; }

        [Parameter]
        public Size Size { get; set; } = Size.Medium;

        [Parameter]
        public Typo Typo { get; set; } = Typo.h6;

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


        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Sequence numbers must stay fixed literals, unique within this method, so the
            // renderer can match frames between renders.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "loading-container");
            // Attributes added later win, so a caller's "class" replaces "loading-container".
            __builder.AddMultipleAttributes(2, AdditionalAttributes);
            __builder.AddAttribute(3, "b-yy2t14c3wv");
            __builder.OpenComponent<MudProgressCircular>(4);
            // A null total selects the spinner. A total of zero still gets the progress circle,
            // with Max 0.
            __builder.AddComponentParameter(5, "Indeterminate", !ProgressTotal.HasValue);
            __builder.AddComponentParameter(6, "Value", ProgressLoaded ?? default(double));
            __builder.AddComponentParameter(7, "Min", 0d);
            // A missing total or loaded count becomes 0. For example, 30 loaded of 120 gives Value
            // 30 on a 0 to 120 scale.
            __builder.AddComponentParameter(8, "Max", ProgressTotal ?? default(double));
            __builder.AddComponentParameter(9, "Size", Size);
            __builder.CloseComponent();
            __builder.AddMarkupContent(10, "\r\n    ");
            __builder.OpenComponent<MudText>(11);
            __builder.AddComponentParameter(12, "Typo", Typo);
            __builder.AddComponentParameter(13, "Class", "ma-6");
            __builder.AddAttribute(14, "ChildContent", (RenderFragment)(__builder2 => {
                __builder2.OpenElement(15, "span");
                __builder2.AddAttribute(16, "b-yy2t14c3wv");
                __builder2.AddContent(17, Message);
                __builder2.CloseElement();
                // Lifted comparisons are false when either value is null, so the percentage is
                // shown only once something has loaded. This also keeps a zero or null total from
                // reaching ToPercentageString.
                if (ProgressLoaded > 0 && ProgressTotal > 0)
                {
                    __builder2.OpenElement(18, "span");
                    __builder2.AddAttribute(19, "class", "mud-secondary-text");
                    __builder2.AddAttribute(20, "b-yy2t14c3wv");
                    __builder2.AddContent(21, "(");
                    __builder2.AddContent(22, ProgressLoaded.Value.ToPercentageString(ProgressTotal.Value));
                    __builder2.AddContent(23, ")");
                    __builder2.CloseElement();
                }
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
