/*
 * Draws a tumbleweed icon as a div holding four child divs. The Light flag only chooses between
 * two container classes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SCMM.Web.Client.Shared.Icons
{
    public class TumbleWeed : ComponentBase
    {
        [Parameter]
        public bool Light { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var containerClass = Light ? "tumble-weed-container-light" : "tumble-weed-container";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", containerClass + " ma-4");
            // The same attribute sits on the container and on every inner div, so selectors that
            // require it match them all.
            builder.AddAttribute(2, "b-lm9i5he44s");
            builder.AddMarkupContent(3,
                "<div class=\"bounce\" b-lm9i5he44s></div>\r\n" +
                "    <div class=\"pebble1\" b-lm9i5he44s></div>\r\n" +
                "    <div class=\"pebble2\" b-lm9i5he44s></div>\r\n" +
                "    <div class=\"pebble3\" b-lm9i5he44s></div>");
            builder.CloseElement();
        }

        /// <summary>
        /// Returning false means a later change to Light is not redrawn.
        /// </summary>
        protected override bool ShouldRender()
        {
            return false;
        }
    }
}
