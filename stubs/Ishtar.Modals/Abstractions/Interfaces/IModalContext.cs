// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
namespace Ishtar.Modals.Abstractions.Interfaces;

/// <summary>
/// What a dialog is shown with; the host reads CloseOnClickOutside when the backdrop is clicked.
/// </summary>
public interface IModalContext
{
    bool CloseOnClickOutside { get; }
}
