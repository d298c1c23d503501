/*
 * Wraps BaseModalLayout as a modal without buttons: ReadOnly drops the validate button and
 * HideClose drops the close button, so the user cannot close it from its own controls. The body is
 * the message in an h4 above a spinning icon, centered in a flex column. Title and the CSS class
 * parameters are passed straight through.
 */
using BlazorModals.Constantes;
using BlazorModals.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.Layouts
{
    public class BaseLoadingModalLayout : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseModalLayout>(0);
            builder.AddComponentParameter(1, "Title", Title);
            builder.AddComponentParameter(2, "Class", Class);
            builder.AddComponentParameter(3, "HeaderClass", HeaderClass);
            builder.AddComponentParameter(4, "BodyClass", BodyClass);
            builder.AddComponentParameter(5, "FooterClass", FooterClass);
            // Because both buttons are suppressed here, closing is left to the owning modal;
            // TaskModal, for instance, calls Hide when its workload ends.
            builder.AddComponentParameter(6, "ReadOnly", true);
            builder.AddComponentParameter(7, "DisplayOpt", EDisplayOption.HideClose);
            builder.AddAttribute(8, "ChildContent", new RenderFragment(content =>
            {
                content.OpenElement(9, "div");
                content.AddAttribute(10, "style", "display: flex; flex-direction: column; justify-content: center; align-items: center;");
                content.OpenElement(11, "h4");
                content.AddContent(12, Message);
                content.CloseElement();
                content.AddMarkupContent(13, "\n                ");
                content.AddMarkupContent(14, "<div class=\"fa fa-spinner icon-spin fa-3x fa-fw\" role=\"status\"><span class=\"sr-only\"></span></div>");
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        [Parameter]
        public string Title { get; set; } = null!;

        [Parameter]
        public string Message { get; set; } = null!;

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public string HeaderClass { get; set; } = "header-modal";

        [Parameter]
        public string BodyClass { get; set; } = "body-modal";

        [Parameter]
        public string FooterClass { get; set; } = "footer-modal";

        /// <summary>
        /// Defaults to the small modal size, unlike BaseModalLayout, which defaults to the medium
        /// one.
        /// </summary>
        [Parameter]
        public string Class { get; set; } = ModalClasses.SmallModal;
    }
}
