// Stand-in for the Syncfusion Blazor chart renderer, which is not served here: only the
// components, parameters and enums that the client's item details use. It draws the series as a
// plain SVG line and puts each annotation's content at the point of its X.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Charts
{
    public enum Units
    {
        Pixel,
        Point
    }

    public enum Regions
    {
        Chart,
        Series
    }

    public class SfChart : ComponentBase
    {
        [Parameter]
        public string Height { get; set; } = "300px";

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        internal List<(object X, double Y)> Points { get; set; } = new();

        /// <summary>
        /// Where a point sits, in percent of the plot's width and height from its top left.
        /// </summary>
        internal (double Left, double Top) Position(object x, double y)
        {
            var index = Points.FindIndex(p => Equals(p.X, x));
            var min = Points.Min(p => p.Y);
            var range = Points.Max(p => p.Y) - min;
            // Places X by its index among the points and Y between the data's own min and max,
            // whereas Syncfusion scales each axis over its range, so unevenly spaced dates sit
            // evenly here.
            return (Points.Count > 1 ? index * 100.0 / (Points.Count - 1) : 50, range > 0 ? 100 - (y - min) * 100 / range : 50);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ma-8");
            builder.AddAttribute(2, "style", $"position:relative; height:{Height}");
            builder.OpenComponent<CascadingValue<SfChart>>(3);
            builder.AddComponentParameter(4, "Value", this);
            builder.AddComponentParameter(5, "IsFixed", true);
            builder.AddComponentParameter(6, "ChildContent", ChildContent);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    public class ChartAxes : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class ChartAxis : ComponentBase
    {
        [Parameter]
        public string Name { get; set; }
    }

    public class ChartSeriesCollection : ChartAxes
    {
    }

    public class ChartAnnotations : ChartAxes
    {
    }

    public class ChartSeries : ComponentBase
    {
        [CascadingParameter]
        private SfChart Chart { get; set; }

        [Parameter]
        public IEnumerable<object> DataSource { get; set; }

        [Parameter]
        public string XName { get; set; }

        [Parameter]
        public string YName { get; set; }

        /// <summary>
        /// Ignored in this stub; Syncfusion plots the series against the axis of that name.
        /// </summary>
        [Parameter]
        public string YAxisName { get; set; }

        protected override void OnParametersSet()
        {
            Chart.Points = DataSource
                .Select(x => (Value(x, XName), Convert.ToDouble(Value(x, YName), CultureInfo.InvariantCulture)))
                .ToList();
        }

        private static object Value(object item, string name) => item.GetType().GetProperty(name).GetValue(item);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var points = Chart.Points.Select(x => Chart.Position(x.X, x.Y)).Select(x => FormattableString.Invariant($"{x.Left},{x.Top}"));
            builder.OpenElement(0, "svg");
            builder.AddAttribute(1, "viewBox", "0 0 100 100");
            builder.AddAttribute(2, "preserveAspectRatio", "none");
            builder.AddAttribute(3, "style", "position:absolute; width:100%; height:100%; overflow:visible");
            builder.OpenElement(4, "polyline");
            builder.AddAttribute(5, "points", string.Join(" ", points));
            builder.AddAttribute(6, "fill", "none");
            builder.AddAttribute(7, "stroke", "currentColor");
            builder.AddAttribute(8, "stroke-width", "2");
            builder.AddAttribute(9, "vector-effect", "non-scaling-stroke");
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public class ChartAnnotation : ComponentBase
    {
        [CascadingParameter]
        private SfChart Chart { get; set; }

        [Parameter]
        public string YAxisName { get; set; }

        [Parameter]
        public object X { get; set; }

        [Parameter]
        public string Y { get; set; }

        [Parameter]
        public Units CoordinateUnits { get; set; }

        [Parameter]
        public Regions Region { get; set; }

        [Parameter]
        public RenderFragment ContentTemplate { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // CoordinateUnits, Region and YAxisName are ignored and X and Y are always taken as
            // data values, whereas Syncfusion reads them as pixels when CoordinateUnits is Pixel.
            var (left, top) = Chart.Position(X, double.Parse(Y, CultureInfo.InvariantCulture));
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", FormattableString.Invariant($"position:absolute; left:{left}%; top:{top}%; transform:translate(-50%,-50%)"));
            builder.AddContent(2, ContentTemplate);
            builder.CloseElement();
        }
    }
}
