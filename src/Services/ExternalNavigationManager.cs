using Microsoft.JSInterop;

namespace SCMM.Web.Client.Services
{
    /// <summary>
    /// Opens pages of other sites, such as a market's item page, without leaving this one.
    /// </summary>
    public class ExternalNavigationManager
    {
        private readonly IJSRuntime JSRuntime;

        public ExternalNavigationManager(IJSRuntime jsRuntime)
        {
            JSRuntime = jsRuntime;
        }

        public ValueTask NavigateNewTabAsync(string url) => JSRuntime.InvokeVoidAsync("open", url, "_blank");
    }
}
