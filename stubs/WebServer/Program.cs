// Stand-in for the web server that hosts this client and serves its API, which is not in this
// repo: it renders the client's routes in either runtime and computes the API endpoints that the
// client calls from data.json.
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.FileProviders;
using SCMM.Shared.Data.Models;
using SCMM.Web.Client;
using SCMM.Web.Data.Models;
using SCMM.Web.Data.Models.UI.Item;

// data.json is read once at startup, and every API route recomputes its answer from that snapshot
// on each request, grouping sales by the calendar date of their time; Median averages the two
// middle prices with integer division on an even count, so 1200 and 1301 give 1250.
var builder = WebApplication.CreateBuilder(args);
// Serves the client's and MudBlazor's assets from the build in any environment, not only Development.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents().AddInteractiveWebAssemblyComponents();
SCMM.Web.Client.Program.ConfigureServices(builder.Services);

var root = builder.Environment.ContentRootPath;
var data = JsonSerializer.Deserialize<Data>(
    File.ReadAllText(Path.Combine(root, "data.json")),
    new JsonSerializerOptions(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } });

var app = builder.Build();
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(root, "node_modules/@fortawesome/fontawesome-free")),
    RequestPath = "/fontawesome"
});
app.UseAntiforgery();
app.MapStaticAssets();

app.MapGet("/api/app", () => data.App);
app.MapGet("/api/currency", () => data.Currency);
app.MapGet("/api/profile", () => data.Profile);
app.MapGet("/api/stats/market/sales", () => data.Sales
    .GroupBy(x => x.Time.Date)
    .OrderBy(x => x.Key)
    .Select(x => new MarketSalesStatisticDTO { Date = x.Key, Sales = x.Count(), Value = x.Sum(y => y.Price) }));
app.MapGet("/api/stats/items/sales", () => data.Items
    .Select(x => new ItemSalesStatisticDTO { Item = x, Sales = data.Sales.Count(y => y.ItemId == x.Id) })
    .OrderByDescending(x => x.Sales));
app.MapGet("/api/item/{id}/sales", (ulong id) => data.Sales
    .Where(x => x.ItemId == id)
    .GroupBy(x => x.Time.Date)
    .OrderBy(x => x.Key)
    .Select(x => new ItemSalesChartPointDTO { Date = x.Key, Median = Median(x.Select(y => y.Price)), Volume = x.Count() }));
app.MapGet("/api/item/collection/{name}", (string name) => new ItemCollectionDTO
{
    Name = name,
    AcceptedItems = data.Items
        .Where(x => x.ItemCollection == name && x.TimeAccepted != null)
        .Select(x => new ItemDescriptionWithPriceDTO { Id = x.Id, Name = x.Name, IconUrl = x.IconUrl, ItemType = x.ItemType, TimeAccepted = x.TimeAccepted })
});

app.MapRazorComponents<WebServer.App>()
    .AddInteractiveServerRenderMode()
    .AddInteractiveWebAssemblyRenderMode()
    .AddAdditionalAssemblies(typeof(Routes).Assembly);
app.Run();

static long Median(IEnumerable<long> prices)
{
    var sorted = prices.Order().ToArray();
    var middle = sorted.Length / 2;
    return sorted.Length % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2;
}

record Data(AppDetailedDTO App, CurrencyDetailedDTO Currency, ProfileDTO Profile, ItemDetailedDTO[] Items, Sale[] Sales);

record Sale(ulong ItemId, DateTimeOffset Time, long Price);
