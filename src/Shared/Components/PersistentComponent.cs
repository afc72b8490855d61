using Microsoft.AspNetCore.Components;

namespace SCMM.Web.Client.Shared.Components
{
    /// <summary>
    /// Loads its state once: what the prerender loaded is persisted into the page and restored by
    /// the interactive render, which then doesn't fetch it again.
    /// </summary>
    public abstract class PersistentComponent : ComponentBase, IDisposable
    {
        [Inject]
        protected PersistentComponentState ApplicationState { get; set; }

        private PersistingComponentStateSubscription PersistingSubscription;

        protected override async Task OnInitializedAsync()
        {
            PersistingSubscription = ApplicationState.RegisterOnPersisting(OnPersistStateAsync);
            await OnLoadStateAsync();
        }

        protected abstract Task OnLoadStateAsync();

        protected abstract Task OnPersistStateAsync();

        public void Dispose()
        {
            PersistingSubscription.Dispose();
        }
    }
}
