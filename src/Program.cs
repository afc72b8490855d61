/*
 * Starts the WebAssembly client and registers the services its components inject.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MudBlazor.Services;
using SCMM.Web.Client.Services;

namespace SCMM.Web.Client
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            ConfigureServices(builder.Services);
            await builder.Build().RunAsync();
        }

        /// <summary>
        /// The client's services; the host that prerenders and runs the server runtime calls this too.
        /// </summary>
        public static void ConfigureServices(IServiceCollection services)
        {
            services.AddMudServices();
            // Relative API paths such as "api/app" resolve against the site's base address.
            services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(sp.GetRequiredService<NavigationManager>().BaseUri) });
            // Scoped services live for one user's circuit on the server runtime and for the whole
            // app in WebAssembly.
            services.AddScoped<AppState>();
            services.AddScoped<ExternalNavigationManager>();
        }
    }
}
