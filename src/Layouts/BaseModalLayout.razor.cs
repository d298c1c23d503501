/*
 * Builds the standard modal frame on top of ModalLayout: a header with the title, a body with the
 * child content, and a footer with up to two buttons. DisplayOpt decides where the close button
 * goes, and ReadOnly removes the validate button. Both buttons go through private handlers to the
 * OnClickAnnuler and OnClickValider actions supplied by the parent, which is how modals such as
 * the boolean one learn of a click.
 */
using BlazorModals.Constantes;
using BlazorModals.Models;
using Ishtar.Modals.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace BlazorModals.Layouts
{
    public class BaseModalLayout : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalLayout>(0);
            builder.AddComponentParameter(1, "Class", Class);
            builder.AddComponentParameter(2, "HeaderClass", HeaderClass);
            builder.AddComponentParameter(3, "BodyClass", BodyClass);
            builder.AddComponentParameter(4, "FooterClass", FooterClass);
            builder.AddAttribute(5, "Header", new RenderFragment(header =>
            {
                header.AddContent(6, Title);
                // CloseInHeader moves the close button from the footer up here.
                if (DisplayOpt == EDisplayOption.CloseInHeader)
                {
                    header.OpenElement(20, "button");
                    // Creating the EventCallback with this as its receiver makes this layout
                    // re-render after the handler runs.
                    header.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onclickAnnuler));
                    header.AddAttribute(22, "class", "btn btn-cancel-color");
                    header.AddAttribute(23, "b-fw23lhjk4v");
                    header.AddContent(24, FermerBtnText);
                    header.CloseElement();
                }
            }));
            builder.AddAttribute(7, "Body", new RenderFragment(body =>
            {
                // A null ChildContent adds nothing to the body.
                body.AddContent(8, ChildContent);
            }));
            builder.AddAttribute(9, "Footer", new RenderFragment(footer =>
            {
                // The close button appears here only for the default display option; CloseInHeader
                // puts it in the header and HideClose hides it.
                if (DisplayOpt == EDisplayOption.Default)
                {
                    footer.OpenElement(10, "button");
                    footer.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onclickAnnuler));
                    footer.AddAttribute(12, "class", "btn btn-cancel-color");
                    footer.AddAttribute(13, "b-fw23lhjk4v");
                    footer.AddContent(14, FermerBtnText);
                    footer.CloseElement();
                }
                // ReadOnly layouts, such as the loading layout, show no validate button; with
                // HideClose as well, the footer is empty.
                if (!ReadOnly)
                {
                    footer.OpenElement(15, "button");
                    footer.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onclickValider));
                    footer.AddAttribute(17, "class", "btn btn-validate-color");
                    footer.AddAttribute(18, "b-fw23lhjk4v");
                    footer.AddContent(19, ValidationBtnText);
                    footer.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        [Parameter]
        public string Title { get; set; } = null!;

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public bool CloseOnClickOutside { get; set; } = false;

        /// <summary>
        /// Invoked by the close button, wherever DisplayOpt places it.
        /// </summary>
        [Parameter]
        public Action? OnClickAnnuler { get; set; }

        [Parameter]
        public Action? OnClickValider { get; set; }

        [Parameter]
        public EDisplayOption DisplayOpt { get; set; }

        [Parameter]
        public bool ReadOnly { get; set; } = false;

        private async Task _onclickValider()
        {
            // A null callback makes the button do nothing. The Action is invoked synchronously and
            // not awaited, so an async handler wrapped as an Action keeps running after this
            // method returns.
            if (OnClickValider != null)
                OnClickValider.Invoke();
        }

        private async Task _onclickAnnuler()
        {
            if (OnClickAnnuler != null)
                OnClickAnnuler.Invoke();
        }

        [Parameter]
        public string HeaderClass { get; set; } = "header-modal";

        [Parameter]
        public string BodyClass { get; set; } = "body-modal";

        [Parameter]
        public string FooterClass { get; set; } = "footer-modal";

        /// <summary>
        /// Defaults to the medium modal size; callers such as BooleanResultModal pass their own
        /// Class.
        /// </summary>
        [Parameter]
        public string Class { get; set; } = ModalClasses.MediumModal;
        [Parameter]
        public string ValidationBtnText { get; set; } = "Valider";

        [Parameter]
        public string FermerBtnText { get; set; } = "Fermer";
    }
}
