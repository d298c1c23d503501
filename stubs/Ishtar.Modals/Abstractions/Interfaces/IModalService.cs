// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Ishtar.Modals.Base;

namespace Ishtar.Modals.Abstractions.Interfaces;

/// <summary>
/// Shows dialogs in the ModalHost that the app places once.
/// </summary>
public interface IModalService
{
    /// <summary>
    /// Renders TModal in the host with its Context and returns the live instance once rendered.
    /// </summary>
    Task<TModal> ShowModal<TModal, TContext>(TContext context)
        where TModal : BaseModal<TContext>
        where TContext : IModalContext;

    /// <summary>
    /// Shows the modal, then waits for its result.
    /// </summary>
    Task<TResult> ShowModalAndAwaitResult<TModal, TResult, TContext>(TContext context)
        where TModal : AbstractResultBaseModal<TResult, TContext>
        where TContext : IModalContext;
}
