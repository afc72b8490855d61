/*
 * Tests of the item details component, each rendering one fixed item with three buy prices, the
 * last of them unavailable. The collection and daily-sales API calls are answered from canned JSON
 * that the constructor registers. The tests check the price totals with and without market fees,
 * which price is marked as the best deal, which accepted collection items the sales chart
 * annotates, that state persisted during prerendering replaces fetching, and that clicking a price
 * opens its market.
 */
using Bunit;
using MudBlazor;
using SCMM.Steam.Data.Models.Enums;
using SCMM.Web.Client.Shared.Components.Items;
using SCMM.Web.Data.Models.UI.Item;
using Xunit;

namespace WebClient.Tests;

public class ItemDescriptionDetailsTests : ClientTestContext
{
    private static readonly ItemDetailedDTO Item = new()
    {
        Id = 4,
        Name = "Glacier AK47",
        ItemCollection = "Frost Bite",
        BuyPrices = new[]
        {
            new ItemMarketPriceDTO { MarketType = MarketType.SteamCommunityMarket, Price = 1000, Fee = 150, IsAvailable = true, Url = "https://market.example/4" },
            new ItemMarketPriceDTO { MarketType = MarketType.SkinTrader, Price = 1100, Supply = 1500, IsAvailable = true, Url = "https://trader.example/4" },
            new ItemMarketPriceDTO { MarketType = MarketType.SkinSwap, IsAvailable = false },
        }
    };

    public ItemDescriptionDetailsTests()
    {
        // Rendered first so that MudBlazor popovers inside the details have a provider to render
        // into.
        Render<MudPopoverProvider>();
        // The key is the URL-encoded path without its leading slash, which is how FakeApi looks it
        // up. Only Glacier AK47 is accepted on a day that has sales (3 November). Icicle Door is
        // accepted on 20 October, a day with no sales, and Snowdrift Box has no acceptance time,
        // so neither is annotated.
        Responses["api/item/collection/Frost%20Bite"] = """
            {"name":"Frost Bite","acceptedItems":[
              {"id":4,"name":"Glacier AK47","timeAccepted":"2026-11-03T18:00:00+00:00"},
              {"id":5,"name":"Icicle Door","timeAccepted":"2026-10-20T18:00:00+00:00"},
              {"id":6,"name":"Snowdrift Box"}]}
            """;
        Responses["api/item/4/sales"] = """[{"date":"2026-11-02T00:00:00","median":1200},{"date":"2026-11-03T00:00:00","median":1300}]""";
    }

    private IRenderedComponent<ItemDescriptionDetails> RenderDetails() => Render<ItemDescriptionDetails>(x => x.Add(p => p.Item, Item));

    private static string[] Totals(IRenderedComponent<ItemDescriptionDetails> cut) =>
        cut.FindAll("div.py-4 h6").Select(x => x.TextContent.Trim()).ToArray();

    /// <summary>
    /// With fees, the market total is 1000 + 150 = 1150, shown as $11.50 at scale 2. The trader's
    /// 1100 has no fee, so it becomes the cheapest at $11.00. Without fees, the market's 1000 beats
    /// 1100.
    /// </summary>
    [Theory]
    [InlineData(true, "$11.50", "$11.00Best Deal")]
    [InlineData(false, "$10.00Best Deal", "$11.00")]
    public void BuyPrices_TotalsFollowTheFeeSettingAndTheCheapestIsTheBestDeal(bool includeFees, string market, string trader)
    {
        State.Profile.ItemIncludeMarketFees = includeFees;

        var cut = RenderDetails();

        Assert.Equal(new[] { market, trader, "Unavailable" }, Totals(cut));
        // The fee icon appears in the first price block only when fees are included in the total.
        Assert.Equal(includeFees ? 1 : 0, cut.FindAll("div.py-4")[0].QuerySelectorAll(".fa-comment-dollar").Length);
        // The trader's supply of 1500 is shown with a thousands separator next to the market name.
        Assert.Contains("Skin Trader(1,500 available)", cut.FindAll("div.py-4")[1].TextContent);
    }

    [Fact]
    public void SalesChart_AnnotatesOnlyAcceptedItemsOnADayWithSalesUntilSwitchedOff()
    {
        var cut = RenderDetails();

        // Waits because the collection and the sales are fetched asynchronously after the first
        // render.
        cut.WaitForAssertion(() => Assert.Single(cut.FindAll("img[alt='Glacier AK47']")));
        Assert.Empty(cut.FindAll("img[alt='Icicle Door'], img[alt='Snowdrift Box']"));

        // Unchecking the chart's checkbox switches the annotations off.
        cut.Find("input[type=checkbox]").Change(false);

        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll("img[alt='Glacier AK47']")));
    }

    [Fact]
    public void SalesChart_UsesTheStatePersistedWhilePrerenderingInsteadOfFetching()
    {
        // With no responses left, any fetch gets a 404, so the annotation can only come from the
        // persisted state. The keys are prefixed with the item's id, 4. The persisted acceptance
        // date matches the single persisted chart point, and Assert.Single checks it without
        // waiting.
        Responses.Clear();
        PersistentState.Persist("4-Collection", new ItemCollectionDTO { AcceptedItems = new[] { new ItemDescriptionWithPriceDTO { Name = "Icicle Door", TimeAccepted = new DateTime(2026, 11, 2) } } });
        PersistentState.Persist("4-MarketItemSalesChartData", new[] { new ItemSalesChartPointDTO { Date = new DateTime(2026, 11, 2), Median = 900 } });

        var cut = RenderDetails();

        Assert.Single(cut.FindAll("img[alt='Icicle Door']"));
    }

    [Fact]
    public void BuyPrice_ClickOpensTheMarketInANewTab()
    {
        var cut = RenderDetails();

        // The second price block is the trader, and clicking it calls the JS open function with
        // that URL and a new-tab target.
        cut.FindAll("div.py-4")[1].Click();

        cut.WaitForAssertion(() => Assert.Equal(new object[] { "https://trader.example/4", "_blank" }, JSInterop.VerifyInvoke("open").Arguments));
    }
}
