// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Ishtar.Modals.Abstractions.Interfaces;

namespace Ishtar.Modals.Base.models;

/// <summary>
/// The context that a LocalModal makes for itself.
/// </summary>
public class LocalModalContext : IModalContext
{
    public bool CloseOnClickOutside { get; set; }
}
