// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ishtar.Modals.Base;

/// <summary>
/// Placed once in the app (in its layout); the dialogs of IModalService appear here. A hidden
/// dialog stays, rendering nothing, so that Show() can put it back.
/// </summary>
public class ModalHost : ComponentBase
{
    private readonly List<ModalEntry> _entries = new();

    [Inject]
    private ModalService Service { get; set; } = null!;

    protected override void OnInitialized() => Service.Host = this;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        foreach (var entry in _entries)
        {
            builder.OpenComponent(0, entry.Type);
            // Context comes first, so it is in place before the modal's other parameters are set.
            builder.AddComponentParameter(1, "Context", entry.Context);
            builder.AddComponentParameter(2, "IsShown", entry.IsShown);
            builder.AddComponentParameter(3, "IsShownChanged", (Func<bool, Task>)(isShown => _setShown(entry, isShown)));
            builder.AddComponentReferenceCapture(4, instance => entry.Instance = (IComponent)instance);
            builder.CloseComponent();
        }
    }

    protected override void OnAfterRender(bool firstRender)
    {
        foreach (var entry in _entries)
        {
            if (entry.Instance != null)
                entry.Rendered.TrySetResult(entry.Instance);
        }
    }

    internal async Task<IComponent> Add(Type type, object context)
    {
        var entry = new ModalEntry(type, context);
        await InvokeAsync(() =>
        {
            _entries.Add(entry);
            StateHasChanged();
        });
        return await entry.Rendered.Task;
    }

    private Task _setShown(ModalEntry entry, bool isShown)
    {
        entry.IsShown = isShown;
        StateHasChanged();
        return Task.CompletedTask;
    }
}
