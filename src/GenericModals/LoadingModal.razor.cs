/*
 * Shows a modal with a title, a message and a spinner, and no buttons, by passing its Context
 * values to BaseLoadingModalLayout. UpdateMessage and UpdateTitle change the text while the modal
 * is open by writing to Context and asking the base class to re-render.
 */
using BlazorModals.Constantes;
using BlazorModals.Layouts;
using BlazorModals.Models;
using Ishtar.Modals.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.GenericModals
{
    public class LoadingModal : BaseModal<BasicModalData>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Context != null)
            {
                builder.OpenComponent<BaseLoadingModalLayout>(0);
                builder.AddComponentParameter(1, "Title", Context.Title);
                builder.AddComponentParameter(2, "Message", Context.Message);
                builder.AddComponentParameter(3, "Class", Class);
                builder.AddComponentParameter(4, "HeaderClass", HeaderClass);
                builder.AddComponentParameter(5, "BodyClass", BodyClass);
                builder.AddComponentParameter(6, "FooterClass", FooterClass);
                builder.CloseComponent();
            }
        }

        [Parameter]
        public bool CloseOnClickOutside
        {
            // CloseOnClickOutside is stored on Context, so Context must exist before this
            // parameter is set.
            get => Context!.CloseOnClickOutside;
            set => Context!.CloseOnClickOutside = value;
        }

        [Parameter]
        public string HeaderClass { get; set; } = "header-modal";

        [Parameter]
        public string BodyClass { get; set; } = "body-modal";

        [Parameter]
        public string FooterClass { get; set; } = "footer-modal";

        [Parameter]
        public override string Class { get; set; } = ModalClasses.SmallModal;

        public async Task UpdateMessage(string message)
        {
            // With no Context there is nothing to update, so the call returns without doing
            // anything.
            if (Context == null) return;

            Context!.Message = message;
            // Context is changed in place, so this call is what makes the new text appear.
            await base.Update();
        }

        public async Task UpdateTitle(string title)
        {
            if (Context == null) return;

            Context!.Title = title;
            await base.Update();
        }
    }
}
