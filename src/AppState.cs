using System.Net.Http.Json;
using Microsoft.JSInterop;
using SCMM.Shared.Data.Models;
using SCMM.Web.Data.Models;

namespace SCMM.Web.Client
{
    /// <summary>
    /// What every page works with: the app, currency and profile from the server's API, whether
    /// this is the static prerender, and the runtime the client runs in.
    /// </summary>
    public class AppState
    {
        /// <summary>
        /// The host reads this cookie to pick the runtime that renders the next request.
        /// </summary>
        public const string RuntimeCookieName = "Runtime";

        private readonly HttpClient Http;

        private readonly IJSRuntime JSRuntime;

        public AppState(HttpClient http, IJSRuntime jsRuntime)
        {
            Http = http;
            JSRuntime = jsRuntime;
        }

        public AppDetailedDTO App { get; set; }

        public ulong AppId => App?.Id ?? 0;

        public CurrencyDetailedDTO Currency { get; set; }

        public ProfileDTO Profile { get; set; }

        public bool IsPrerendering { get; set; }

        /// <summary>
        /// Reads the runtime this code runs in; setting it stores the choice for the next page load.
        /// </summary>
        public RuntimeType Runtime
        {
            get => OperatingSystem.IsBrowser() ? RuntimeType.WebAssembly : RuntimeType.Server;
            set => _ = JSRuntime.InvokeVoidAsync("eval", $"document.cookie = '{RuntimeCookieName}={value}; path=/; max-age=31536000'");
        }

        public async Task LoadAsync()
        {
            App = await Http.GetFromJsonAsync<AppDetailedDTO>("api/app");
            Currency = await Http.GetFromJsonAsync<CurrencyDetailedDTO>("api/currency");
            Profile = await Http.GetFromJsonAsync<ProfileDTO>("api/profile");
        }
    }
}
