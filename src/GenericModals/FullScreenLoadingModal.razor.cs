/*
 * Renders one div whose class is Context.ClassLoading, a spinner by default, holding an empty
 * screen-reader span. Nothing is drawn until Context is set.
 */
using BlazorModals.Models;
using Ishtar.Modals.Base;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.GenericModals;

public class FullScreenLoadingModal : BaseModal<FullScreenLoadingModalData>
{
    public override string Class { get; set; } = "full-screen-loading-base";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Context != null)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Context.ClassLoading);
            builder.AddAttribute(2, "b-rvfhwhkq9g");
            builder.AddMarkupContent(3, "<span class=\"sr-only\" b-rvfhwhkq9g></span>");
            builder.CloseElement();
        }
    }
}
