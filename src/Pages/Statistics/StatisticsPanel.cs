/*
 * Base for the statistics tables. A subclass gives the API URL, icon, title and header markup and
 * writes the body rows, and this class fetches the rows once on initialization and picks what to
 * render. Rows stays null until the fetch ends, so the first render shows a loading indicator, and
 * a failed fetch is logged and becomes an error alert.
 */
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using MudBlazor;
using SCMM.Web.Client.Pages.Market;
using SCMM.Web.Client.Shared.Components;
using SCMM.Web.Client.Shared.Icons;

namespace SCMM.Web.Client.Pages.Statistics
{
    /// <summary>
    /// A statistics tab: loads its rows from the API, then shows them in an analytics panel, the
    /// tumbleweed when there are none, or a message when the request fails.
    /// </summary>
    public abstract class StatisticsPanel<T> : ComponentBase
    {
        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        private ILogger<StatisticsPanel<T>> Logger { get; set; }

        /// <summary>
        /// Null until loaded; subclasses read it only in RenderRows, which runs only once it is
        /// set.
        /// </summary>
        protected T[] Rows;

        private bool Failed;

        protected abstract string Url { get; }

        protected abstract string Icon { get; }

        protected abstract string Title { get; }

        /// <summary>
        /// The header cells of the table, as markup.
        /// </summary>
        protected abstract string TableHeader { get; }

        protected abstract void RenderRows(RenderTreeBuilder builder);

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Any exception, such as a failed status or bad JSON, lands in the catch below and
                // not in the render.
                Rows = await Http.GetFromJsonAsync<T[]>(Url);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Failed to load {Url}", Url);
                Failed = true;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Failure is checked first, since Rows is also null after a failed fetch.
            if (Failed)
            {
                builder.OpenComponent<MudAlert>(0);
                builder.AddComponentParameter(1, "Severity", Severity.Error);
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(alert => alert.AddContent(3, $"{Title} could not be loaded, try again later.")));
                builder.CloseComponent();
            }
            else if (Rows == null)
            {
                builder.OpenComponent<Loading>(4);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<AnalyticsPanel>(5);
                builder.AddComponentParameter(6, "Icon", Icon);
                builder.AddComponentParameter(7, "Title", Title);
                builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderTable);
                builder.CloseComponent();
            }
        }

        private void RenderTable(RenderTreeBuilder builder)
        {
            // An empty array from the API shows the tumbleweed instead of a header with no rows.
            if (!Rows.Any())
            {
                builder.OpenComponent<TumbleWeed>(9);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudSimpleTable>(10);
            builder.AddComponentParameter(11, "Dense", true);
            builder.AddComponentParameter(12, "Hover", true);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(table =>
            {
                // Added as raw markup, so the subclass's header must be well-formed cells, one for
                // each cell RenderRows writes in a row.
                table.AddMarkupContent(14, $"<thead><tr>{TableHeader}</tr></thead>");
                table.OpenElement(15, "tbody");
                RenderRows(table);
                table.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
