/*
 * Tests that the app bar's runtime control shows the current runtime with a bolt icon and disables
 * that runtime in its menu. Choosing the other runtime stores it through a JS eval, then
 * force-reloads the current URL in place of the history entry.
 */
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using SCMM.Web.Client.Shared.Layout;
using Xunit;

namespace WebClient.Tests;

public class RuntimeTests : ClientTestContext
{
    [Fact]
    public void ChoosingTheOtherRuntime_StoresItAndReloadsThePageInPlace()
    {
        var navigation = Services.GetRequiredService<BunitNavigationManager>();
        navigation.NavigateTo("stats");
        var popovers = Render<MudPopoverProvider>();
        var cut = Render<AppBarRuntimeControls>();
        Assert.NotNull(cut.Find("button .fa-bolt"));

        cut.Find("button").Click();
        var items = popovers.FindAll(".mud-list-item");
        Assert.Equal(new[] { true, false }, items.Select(x => x.ClassList.Contains("mud-list-item-disabled")));
        // The second item is the runtime not in use, as the check just above shows.
        items[1].Click();

        Assert.Contains("Runtime=WebAssembly", (string)JSInterop.VerifyInvoke("eval").Arguments[0]!);
        // The earlier navigation to stats had no force-load, so this entry must be the reload.
        var reload = navigation.History.First();
        Assert.Equal("http://localhost/stats", reload.Uri);
        Assert.True(reload.Options.ForceLoad);
        Assert.True(reload.Options.ReplaceHistoryEntry);
    }
}
