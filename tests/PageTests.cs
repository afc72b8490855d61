/*
 * Page-level tests. They render the router with app state fetched from the API, the terms page,
 * the market tracker's title, and the statistics page's tabs, which depend on the app's
 * pricing-statistics flag and on prerendering.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using SCMM.Steam.Data.Models.Enums;
using SCMM.Web.Client;
using SCMM.Web.Client.Pages;
using SCMM.Web.Client.Pages.Market;
using SCMM.Web.Client.Pages.Statistics;
using Xunit;

namespace WebClient.Tests;

public class PageTests : ClientTestContext
{
    [Fact]
    public void Routes_LoadsTheAppStateThenRendersThePageInTheLayout()
    {
        // The name and the fee setting differ from the presets in ClientTestContext. Seeing "Rust
        // Console" in the app bar and the fee setting as false therefore proves the state was
        // reloaded from these responses.
        Responses["api/app"] = """{"id":252490,"name":"Rust Console","featureFlags":1}""";
        Responses["api/currency"] = """{"name":"USD","prefixText":"$","scale":2}""";
        Responses["api/profile"] = """{"itemIncludeMarketFees":false}""";
        // A static, non-interactive renderer is what makes State.IsPrerendering true, as asserted
        // below.
        SetRendererInfo(new RendererInfo("Static", false));
        // Navigates first so that Routes resolves the market tracker page, whose markup contains
        // "Hello :)".
        Services.GetRequiredService<NavigationManager>().NavigateTo("market/tracker");

        var cut = Render<Routes>();

        cut.WaitForAssertion(() => Assert.Contains("Hello :)", cut.Markup));
        Assert.Contains("Rust Console", cut.Find(".mud-appbar").TextContent);
        Assert.True(State.IsPrerendering);
        Assert.False(State.Profile.ItemIncludeMarketFees);
    }

    [Fact]
    public void TermsPage_ShowsTheSiteBaseAddress()
    {
        var cut = Render<TermsPage>();

        Assert.Contains("accessible from http://localhost/, you are", cut.Markup);
    }

    [Fact]
    public void MarketTrackerPage_IsTitledWithTheAppName()
    {
        // HeadOutlet is rendered before the page so the page's title has an outlet. The title
        // combines the preset app name "Rust" with "Item Tracker".
        var head = Render<HeadOutlet>();

        var cut = Render<MarketTrackerPage>();

        Assert.Contains("Hello :)", cut.Markup);
        head.WaitForAssertion(() => Assert.Equal("Rust Item Tracker", head.Find("title").TextContent));
    }

    /// <summary>
    /// Tab labels are prefixed with the app name, and the market tab is present only with the
    /// HasPricingStatistics flag.
    /// </summary>
    [Theory]
    [InlineData(SteamAppFeatureFlags.HasPricingStatistics, new[] { "Rust Market", "Rust Items" })]
    [InlineData(SteamAppFeatureFlags.None, new[] { "Rust Items" })]
    public void StatisticsPage_ShowsTheMarketTabOnlyWithPricingStatistics(SteamAppFeatureFlags flags, string[] tabs)
    {
        State.App.FeatureFlags = flags;

        var cut = Render<StatisticsPage>();

        Assert.Equal(tabs, cut.FindAll(".mud-tab").Select(x => x.TextContent.Trim()));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void StatisticsPage_DisablesTheTabsWhilePrerendering(bool prerendering)
    {
        State.IsPrerendering = prerendering;

        var cut = Render<StatisticsPage>();

        Assert.All(cut.FindAll(".mud-tab"), x => Assert.Equal(prerendering, x.ClassList.Contains("mud-disabled")));
    }
}
