// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ishtar.Modals.Base;

/// <summary>
/// Lays a dialog out as header, body and footer, each in an element with its class.
/// </summary>
public class ModalLayout : ComponentBase
{
    [Parameter]
    public string? Class { get; set; }

    [Parameter]
    public string? HeaderClass { get; set; }

    [Parameter]
    public string? BodyClass { get; set; }

    [Parameter]
    public string? FooterClass { get; set; }

    [Parameter]
    public RenderFragment? Header { get; set; }

    [Parameter]
    public RenderFragment? Body { get; set; }

    [Parameter]
    public RenderFragment? Footer { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Class);
        builder.AddContent(2, _renderPart(HeaderClass, Header));
        builder.AddContent(3, _renderPart(BodyClass, Body));
        builder.AddContent(4, _renderPart(FooterClass, Footer));
        builder.CloseElement();
    }

    private static RenderFragment _renderPart(string? partClass, RenderFragment? content) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", partClass);
        builder.AddContent(2, content);
        builder.CloseElement();
    };
}
