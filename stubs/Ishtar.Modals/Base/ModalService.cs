// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Ishtar.Modals.Abstractions.Interfaces;

namespace Ishtar.Modals.Base;

/// <summary>
/// Hands each dialog to the ModalHost that registered itself on its first render.
/// </summary>
internal class ModalService : IModalService
{
    internal ModalHost? Host { get; set; }

    public async Task<TModal> ShowModal<TModal, TContext>(TContext context)
        where TModal : BaseModal<TContext>
        where TContext : IModalContext
    {
        if (Host == null)
            throw new InvalidOperationException($"No {nameof(ModalHost)} is placed in the app to show {typeof(TModal).Name}.");

        return (TModal)await Host.Add(typeof(TModal), context);
    }

    public async Task<TResult> ShowModalAndAwaitResult<TModal, TResult, TContext>(TContext context)
        where TModal : AbstractResultBaseModal<TResult, TContext>
        where TContext : IModalContext
        => await (await ShowModal<TModal, TContext>(context)).AwaitResult();
}
