// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Ishtar.Modals.Base.models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ishtar.Modals.Base;

/// <summary>
/// A dialog placed on a page rather than in the host; its ChildContent shows only after Show().
/// </summary>
public class LocalModal : BaseModal<LocalModalContext>
{
    public LocalModal() => Context = new LocalModalContext();

    [Parameter]
    public bool CloseOnClickOutside
    {
        get => Context.CloseOnClickOutside;
        set => Context.CloseOnClickOutside = value;
    }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public override string Class { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}
