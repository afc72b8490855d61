/*
 * Wraps a page's content with the document title and a padded, extra-large container.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace SCMM.Web.Client.Shared.Layout
{
    /// <summary>
    /// A page's frame: sets the browser's title and pads the page's content.
    /// </summary>
    public class PageContainer : ComponentBase
    {
        [Parameter]
        public string Title { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // PageTitle writes Title into the document head instead of the page body.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Title)));
            builder.CloseComponent();
            builder.OpenComponent<MudContainer>(3);
            // ExtraLarge caps the content's width on wide screens.
            builder.AddComponentParameter(4, "MaxWidth", MaxWidth.ExtraLarge);
            // pa-4 is MudBlazor's padding class on all four sides.
            builder.AddComponentParameter(5, "Class", "pa-4");
            builder.AddAttribute(6, "ChildContent", ChildContent);
            builder.CloseComponent();
        }
    }
}
