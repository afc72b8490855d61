/*
 * Tests of small shared components: the loading indicator, the analytics panel header, the
 * tumbleweed variants, the preference row's responsive columns, and the confirmation dialog's
 * result and full-screen switch. Width-dependent tests answer MudBlazor's window-size JS call
 * through SetWindowWidth before rendering.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using SCMM.Web.Client.Pages.Market;
using SCMM.Web.Client.Pages.User;
using SCMM.Web.Client.Shared.Components;
using SCMM.Web.Client.Shared.Dialogs;
using SCMM.Web.Client.Shared.Icons;
using Xunit;

namespace WebClient.Tests;

public class SharedComponentTests : ClientTestContext
{
    /// <summary>
    /// Answers MudBlazor's browser-size JS call so breakpoint-dependent layout sees the given
    /// width. The height is fixed at 800.
    /// </summary>
    private void SetWindowWidth(int width) =>
        JSInterop.Setup<BrowserWindowSize>("mudResizeListener.getBrowserWindowSize").SetResult(new BrowserWindowSize { Width = width, Height = 800 });

    [Fact]
    public void Loading_SpinsUntilATotalIsKnownThenShowsTheLoadedPercentage()
    {
        var spinner = Render<Loading>();
        // 30 of 120 loaded gives the "(25%)" checked below. Without a total, the indeterminate
        // spinner is shown and no percentage appears.
        var progress = Render<Loading>(x => x.Add(p => p.ProgressLoaded, 30).Add(p => p.ProgressTotal, 120));

        Assert.NotNull(spinner.Find(".mud-progress-indeterminate"));
        Assert.DoesNotContain("%", spinner.Markup);
        Assert.Empty(progress.FindAll(".mud-progress-indeterminate"));
        Assert.Equal("(25%)", progress.Find(".mud-secondary-text").TextContent);
    }

    /// <summary>
    /// The header is present when either the title or the subtitle is set, and absent only when
    /// both are null.
    /// </summary>
    [Theory]
    [InlineData("Sales", null, true)]
    [InlineData(null, "Last week", true)]
    [InlineData(null, null, false)]
    public void AnalyticsPanel_HasAHeaderOnlyWithATitleOrSubtitle(string title, string subtitle, bool header)
    {
        var cut = Render<AnalyticsPanel>(x => x
            .Add(p => p.Title, title)
            .Add(p => p.Subtitle, subtitle)
            .Add(p => p.Icon, "fas fa-chart-line")
            .AddChildContent("<p>content</p>"));

        Assert.Equal(header, cut.FindAll(".mud-card-header").Any());
        Assert.Contains("<p>content</p>", cut.Markup);
    }

    [Fact]
    public void TumbleWeed_LightPicksTheLightContainer()
    {
        // The default variant uses the plain container, while Light switches to the light
        // container.
        Assert.NotNull(Render<TumbleWeed>().Find(".tumble-weed-container .bounce"));
        Assert.NotNull(Render<TumbleWeed>(x => x.Add(p => p.Light, true)).Find(".tumble-weed-container-light .bounce"));
    }

    [Theory]
    [InlineData(1400, 3)]
    [InlineData(1000, 2)]
    public void Preference_AddsTheSpacerColumnOnlyAtLgAndUp(int width, int columns)
    {
        SetWindowWidth(width);

        var cut = Render<Preference>(x => x.Add(p => p.Title, "Currency").AddChildContent("<select></select>"));

        // Waits because the width arrives through an asynchronous JS call after the first render.
        cut.WaitForAssertion(() => Assert.Equal(columns, cut.FindAll(".mud-grid-item").Count));
        Assert.Contains("Currency", cut.Markup);
    }

    [Theory]
    [InlineData("Confirm", false)]
    [InlineData("Cancel", true)]
    public async Task ConfirmationDialog_ConfirmGivesOkTrueAndCancelCancels(string button, bool canceled)
    {
        var provider = Render<MudDialogProvider>();
        var dialogs = Services.GetRequiredService<IDialogService>();

        // Shown through the provider's dispatcher, because opening a dialog re-renders the
        // provider.
        var dialog = await provider.InvokeAsync(() => dialogs.ShowAsync<ConfirmationDialog>());
        provider.FindAll("button").Single(x => x.TextContent.Trim() == button).Click();
        var result = await dialog.Result;

        // Confirm gives a result that is not canceled with Data true. Cancel gives a canceled
        // result with null data.
        Assert.Equal(canceled, result.Canceled);
        Assert.Equal(canceled ? null : true, result.Data);
    }

    [Theory]
    [InlineData(500, true)]
    [InlineData(1400, false)]
    public async Task ConfirmationDialog_IsFullScreenAtSmAndBelow(int width, bool fullScreen)
    {
        SetWindowWidth(width);
        var provider = Render<MudDialogProvider>();

        await provider.InvokeAsync(() => Services.GetRequiredService<IDialogService>().ShowAsync<ConfirmationDialog>());

        provider.WaitForAssertion(() => Assert.Equal(fullScreen, provider.FindAll(".mud-dialog-fullscreen").Any()));
    }
}
