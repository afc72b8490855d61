/*
 * Tests of the statistics panels. The market panel lists each day's sales count and value, and the
 * item panel ranks items by sales and opens the chosen item's details. Both panels show an error
 * alert when their request fails and a tumbleweed when it returns an empty list.
 */
using Bunit;
using SCMM.Web.Client.Pages.Statistics;
using SCMM.Web.Client.Shared.Components.Items;
using SCMM.Web.Client.Shared.Icons;
using Xunit;

namespace WebClient.Tests;

public class StatisticsTests : ClientTestContext
{
    [Fact]
    public void MarketPanel_ShowsTheSalesOfEachDay()
    {
        // The value 567890 is in minor units at scale 2, so it is shown as $5,678.90. The date is
        // shown as "1 November 2026".
        Responses["api/stats/market/sales"] = """[{"date":"2026-11-01T00:00:00","sales":1234,"value":567890}]""";

        var cut = Render<StatisticsMarketPanel>();

        cut.WaitForAssertion(() => Assert.Equal(
            new[] { "1 November 2026", "1,234", "$5,678.90" },
            cut.FindAll("tbody td").Select(x => x.TextContent)));
        Assert.Contains("Sales a day", cut.Find(".mud-card-header").TextContent);
    }

    [Fact]
    public void ItemPanel_RanksTheItemsAndShowsTheChosenItemsDetails()
    {
        // Rows follow the response order, so Glacier AK47 with 11 sales comes first. Its
        // collection and sales responses below are needed once its row is clicked.
        Responses["api/stats/items/sales"] = """
            [{"item":{"id":4,"name":"Glacier AK47","itemCollection":"Frost Bite","buyPrices":[]},"sales":11},
             {"item":{"id":1,"name":"Sandstorm Hoodie","buyPrices":[]},"sales":3}]
            """;
        Responses["api/item/collection/Frost%20Bite"] = """{"name":"Frost Bite","acceptedItems":[]}""";
        Responses["api/item/4/sales"] = "[]";

        var cut = Render<StatisticsItemPanel>();
        // Skips the row's first cell and compares the name and sales cells.
        cut.WaitForAssertion(() => Assert.Equal(new[] { "Glacier AK47", "11" }, cut.FindAll("tbody tr")[0].QuerySelectorAll("td").Skip(1).Select(x => x.TextContent)));
        cut.FindAll("tbody tr")[0].Click();

        var details = cut.WaitForComponent<ItemDescriptionDetails>();
        Assert.Equal(4ul, details.Instance.Item.Id);
        // The details' sales chart draws its polyline even though the item's sales list is empty.
        details.WaitForAssertion(() => Assert.NotNull(details.Find("svg polyline")));
    }

    [Theory]
    [InlineData(typeof(StatisticsMarketPanel), "api/stats/market/sales")]
    [InlineData(typeof(StatisticsItemPanel), "api/stats/items/sales")]
    public void Panels_ShowTheTumbleWeedWhenThereIsNothingAndAMessageWhenTheRequestFails(Type panel, string path)
    {
        // The panel type is a test parameter, so it is rendered through a render fragment. No
        // response is registered yet, so FakeApi returns 404 and the panel shows its error alert.
        var failed = Render(builder => { builder.OpenComponent(0, panel); builder.CloseComponent(); });
        failed.WaitForAssertion(() => Assert.NotNull(failed.Find(".mud-alert-text-error")));

        // An empty list instead of a failure makes the panel show the tumbleweed.
        Responses[path] = "[]";
        var empty = Render(builder => { builder.OpenComponent(0, panel); builder.CloseComponent(); });

        empty.WaitForAssertion(() => Assert.NotNull(empty.FindComponent<TumbleWeed>()));
    }
}
