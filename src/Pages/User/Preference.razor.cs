/*
 * Renders one preference as a row of MudBlazor grid items: a column with the title above the
 * secondary-coloured description, a column holding the supplied child content, and an empty spacer
 * item only on large or wider screens. Both content columns get their widths from one shared
 * helper.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SCMM.Web.Client.Shared.Components;

namespace SCMM.Web.Client.Pages.User;

public class Preference : ResponsiveComponent
{

    #region Parameters

    [Parameter]
    public string? Title { get; set; }

    [Parameter]
    public string? Description { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Title and description column
        builder.OpenComponent<MudItem>(0);
        // The helper uses sequence numbers 1 through 5, so the next attribute continues at 6 to
        // keep the numbers distinct.
        AddColumnSizes(builder, 1);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(7);
            content.AddComponentParameter(8, "Typo", Typo.body1);
            content.AddComponentParameter(9, "Color", Color.Default);
            content.AddComponentParameter(10, "GutterBottom", true);
            content.AddComponentParameter(11, "Class", "mt-2");
            content.AddAttribute(12, "ChildContent", (RenderFragment)(title => title.AddContent(13, Title)));
            content.CloseComponent();

            content.OpenComponent<MudText>(15);
            content.AddComponentParameter(16, "Typo", Typo.body2);
            content.AddComponentParameter(17, "Color", Color.Secondary);
            content.AddComponentParameter(18, "GutterBottom", true);
            content.AddAttribute(19, "ChildContent", (RenderFragment)(description => description.AddContent(20, Description)));
            content.CloseComponent();
        }));
        builder.CloseComponent();

        // Preference control column
        builder.OpenComponent<MudItem>(22);
        // Here the helper takes 23 through 27, so the ChildContent attribute below starts at 28.
        AddColumnSizes(builder, 23);
        builder.AddAttribute(28, "ChildContent", (RenderFragment)(content => content.AddContent(29, ChildContent)));
        builder.CloseComponent();

        // Spacer column on large screens
        if (IsMediaSize(Breakpoint.LgAndUp))
        {
            // Fills what the two content columns leave of the 12-unit row: 5+5+2 at lg, 4+4+4 at
            // xl and 3+3+6 at xxl.
            builder.OpenComponent<MudItem>(30);
            builder.AddComponentParameter(31, "lg", 2);
            builder.AddComponentParameter(32, "xl", 4);
            builder.AddComponentParameter(33, "xxl", 6);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Writes five breakpoint widths at sequence through sequence+4, so callers must keep those
    /// five numbers free. At xs the two columns are 12 wide each and stack, and at md they are 6
    /// wide and share one row.
    /// </summary>
    private static void AddColumnSizes(RenderTreeBuilder builder, int sequence)
    {
        builder.AddComponentParameter(sequence, "xs", 12);
        builder.AddComponentParameter(sequence + 1, "md", 6);
        builder.AddComponentParameter(sequence + 2, "lg", 5);
        builder.AddComponentParameter(sequence + 3, "xl", 4);
        builder.AddComponentParameter(sequence + 4, "xxl", 3);
    }

}
