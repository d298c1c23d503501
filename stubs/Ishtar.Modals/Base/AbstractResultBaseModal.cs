// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Ishtar.Modals.Abstractions.Interfaces;

namespace Ishtar.Modals.Base;

/// <summary>
/// A dialog that gives a result, which ShowModalAndAwaitResult waits for.
/// </summary>
public abstract class AbstractResultBaseModal<TResult, TContext> : BaseModal<TContext>
    where TContext : IModalContext
{
    public abstract Task<TResult> AwaitResult(CancellationToken? cancellationToken = null);

    public abstract Task ResetResult();
}
