using System.Net;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.Extensions.DependencyInjection;
using SCMM.Shared.Data.Models;
using SCMM.Steam.Data.Models.Enums;
using SCMM.Web.Client;
using SCMM.Web.Data.Models;
using Xunit;

namespace WebClient.Tests;

/// <summary>
/// The client's own service registration, with the API answered from <see cref="Responses"/>
/// (path to JSON; any other path fails) and the app state loaded with a Rust app in dollars.
/// </summary>
public abstract class ClientTestContext : BunitContext, IAsyncLifetime
{
    protected readonly Dictionary<string, string> Responses = new();

    protected readonly AppState State;

    protected readonly BunitPersistentComponentState PersistentState;

    protected ClientTestContext()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Program.ConfigureServices(Services);
        Services.AddScoped(_ => new HttpClient(new FakeApi(Responses)) { BaseAddress = new Uri("http://localhost/") });
        PersistentState = AddBunitPersistentComponentState();
        State = Services.GetRequiredService<AppState>();
        State.App = new AppDetailedDTO { Id = 252490, Name = "Rust", FeatureFlags = SteamAppFeatureFlags.HasPricingStatistics };
        State.Currency = new CurrencyDetailedDTO { Name = "USD", PrefixText = "$", SuffixText = "", Scale = 2 };
        State.Profile = new ProfileDTO { ItemIncludeMarketFees = true };
    }

    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    /// <summary>
    /// MudBlazor's services dispose only asynchronously, so the context is disposed here first.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => base.DisposeAsync().AsTask();

    private class FakeApi(Dictionary<string, string> responses) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(responses.TryGetValue(request.RequestUri!.PathAndQuery.TrimStart('/'), out var json)
                ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json") }
                : new HttpResponseMessage(HttpStatusCode.NotFound));
    }
}
