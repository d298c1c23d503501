// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Microsoft.AspNetCore.Components;

namespace Ishtar.Modals.Base;

/// <summary>
/// One dialog of the host: what it shows, whether it is shown, and its instance once rendered.
/// </summary>
internal class ModalEntry(Type type, object context)
{
    public Type Type { get; } = type;

    public object Context { get; } = context;

    public bool IsShown { get; set; } = true;

    public IComponent? Instance { get; set; }

    public TaskCompletionSource<IComponent> Rendered { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
}
