// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Ishtar.Modals.Abstractions.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Ishtar.Modals.Base;

/// <summary>
/// A dialog. While IsShown it stands over the page, in a backdrop and inside an element carrying
/// Class, and renders BuildRenderTree there; hidden, it renders nothing.
/// </summary>
public abstract class BaseModal<TContext> : IComponent
    where TContext : IModalContext
{
    private RenderHandle _renderHandle;

    [Parameter]
    public TContext Context { get; set; } = default!;

    [Parameter]
    public bool IsShown { get; set; }

    /// <summary>
    /// Given by the host, which keeps IsShown for the dialogs it shows and hands it on again; a
    /// modal placed on a page hands it to itself.
    /// </summary>
    [Parameter]
    public Func<bool, Task>? IsShownChanged { get; set; }

    public virtual string Class { get; set; } = "";

    public void Attach(RenderHandle renderHandle) => _renderHandle = renderHandle;

    public virtual Task SetParametersAsync(ParameterView parameters)
    {
        parameters.SetParameterProperties(this);
        _render();
        return Task.CompletedTask;
    }

    protected virtual void BuildRenderTree(RenderTreeBuilder builder)
    {
    }

    public Task Show() => _setShown(true);

    public Task Hide() => _setShown(false);

    public Task Update() => _renderHandle.Dispatcher.InvokeAsync(_render);

    private Task _setShown(bool isShown) => _renderHandle.Dispatcher.InvokeAsync(() => IsShownChanged != null
        ? IsShownChanged(isShown)
        : SetParametersAsync(ParameterView.FromDictionary(new Dictionary<string, object?> { [nameof(IsShown)] = isShown })));

    private void _render() => _renderHandle.Render(builder =>
    {
        if (!IsShown)
            return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "modal-backdrop");
        builder.AddAttribute(2, "style", "position: fixed; inset: 0; z-index: 1000; display: flex; align-items: center; justify-content: center; background: rgba(0, 0, 0, 0.4);");
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onclickOutside));
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", Class);
        // A click inside the dialog does not reach the backdrop.
        builder.AddEventStopPropagationAttribute(6, "onclick", true);
        builder.AddContent(7, BuildRenderTree);
        builder.CloseElement();
        builder.CloseElement();
    });

    private Task _onclickOutside() => Context.CloseOnClickOutside ? Hide() : Task.CompletedTask;
}
