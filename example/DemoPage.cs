/*
 * Demo page with one button per IModalService helper plus one for a FormModal placed on the page
 * itself. Each handler awaits its dialog and then writes what the call returned into _result,
 * which the "result" paragraph shows. The button callbacks re-render DemoPage once their task
 * ends, so _result appears without an explicit refresh. The FormModal is reached through a
 * reference captured at render time, and its input writes into _text, which the Valider handler
 * reads.
 */
using BlazorModals.Extents;
using BlazorModals.GenericModals;
using Ishtar.Modals.Abstractions.Interfaces;
using Ishtar.Modals.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.Example
{
    /// <summary>
    /// One button a dialog; each writes on the page what its call returned.
    /// </summary>
    public class DemoPage : ComponentBase
    {
        /// <summary>
        /// Set by the reference capture during the first render. The FormModal button only exists
        /// after that render, so this field is assigned before anyone can click it.
        /// </summary>
        private FormModal _formModal = null!;
        private string _text = "";
        private string _result = "";

        [Inject]
        private IModalService Modals { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The service's dialogs appear inside this host, so it must be rendered before any
            // button can open one.
            builder.OpenComponent<ModalHost>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "<h1>BlazorModals</h1>");
            builder.AddContent(2, _button("ShowInfo", _showInfo));
            builder.AddContent(3, _button("ShowBooleanResul", _showBooleanResul));
            builder.AddContent(4, _button("ShowError", _showError));
            builder.AddContent(5, _button("TaskLoading", _taskLoading));
            builder.AddContent(6, _button("ShowLoading", _showLoading));
            builder.AddContent(7, _button("ShowFullScreenLoading", _showFullScreenLoading));
            // Show returns a Task, so the lambda fits the Func<Task> that _button expects.
            builder.AddContent(8, _button("FormModal", () => _formModal.Show()));
            builder.OpenElement(9, "p");
            builder.AddAttribute(10, "id", "result");
            builder.AddContent(11, _result);
            builder.CloseElement();

            builder.OpenComponent<FormModal>(12);
            builder.AddComponentParameter(13, "Title", "Votre nom");
            // Supplying this handler stops Valider from hiding the dialog by itself, as the tests
            // show. _onclickValider therefore hides it explicitly.
            builder.AddComponentParameter(14, "OnClickValider", new Action(_onclickValider));
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(16, "input");
                content.AddAttribute(17, "id", "form-text");
                content.AddAttribute(18, "value", _text);
                // Each keystroke stores the field's value, with null mapped to "". Passing this as
                // the receiver makes DemoPage re-render, so the value attribute keeps pace with
                // _text.
                content.AddAttribute(19, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, args => _text = args.Value?.ToString() ?? ""));
                content.CloseElement();
            }));
            // Captures the instance that the FormModal button and _onclickValider call Show and
            // Hide on.
            builder.AddComponentReferenceCapture(20, value => _formModal = (FormModal)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers here are local to the fragment, so every button can reuse 0 to 2.
        /// Creating the callback with this as receiver re-renders the page after the returned task
        /// completes.
        /// </summary>
        private RenderFragment _button(string label, Func<Task> onclick) => builder =>
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create(this, onclick));
            builder.AddContent(2, label);
            builder.CloseElement();
        };

        private async Task _showInfo()
            => _result = $"ShowInfo : {await Modals.ShowInfo("Information", "Les dialogues de BlazorModals sont prêts.")}";

        private async Task _showBooleanResul()
            => _result = $"ShowBooleanResul : {await Modals.ShowBooleanResul("Question", "Voulez-vous continuer ?")}";

        private async Task _showError()
        {
            try
            {
                // Throwing rather than just constructing gives the outer exception a stack trace
                // for the dialog to show. The inner exception is never thrown, so it has none.
                throw new InvalidOperationException("Le traitement a échoué.", new ArgumentException("La valeur donnée est vide."));
            }
            catch (Exception exception)
            {
                // Completes only when the user closes the dialog. It yields no value, so the text
                // that follows is fixed.
                await Modals.ShowError(exception);
            }

            _result = "ShowError : fermé";
        }

        /// <summary>
        /// The delay starts as soon as the argument is evaluated. The dialog stays up until it
        /// ends, then the call returns the outcome shown in the text.
        /// </summary>
        private async Task _taskLoading()
            => _result = $"TaskLoading : {await Modals.TaskLoading(Task.Delay(3000), "Traitement", "Trois secondes de travail...")}";

        private async Task _showLoading()
        {
            // Returns a handle once the dialog is shown. The handle changes the text while the
            // dialog is open and removes it on Hide, with each step awaited in order.
            var loading = await Modals.ShowLoading("Chargement", "Étape 1 sur 2");
            await Task.Delay(1500);
            await loading.UpdateMessage("Étape 2 sur 2");
            await Task.Delay(1500);
            await loading.Hide();
            _result = "ShowLoading : terminé";
        }

        private async Task _showFullScreenLoading()
        {
            var loading = await Modals.ShowFullScreenLoading();
            await Task.Delay(2000);
            await loading.Hide();
            _result = "ShowFullScreenLoading : terminé";
        }

        /// <summary>
        /// Invoked as a plain Action from inside FormModal, so no render of DemoPage follows
        /// automatically. That is why StateHasChanged is called after the result is set and the
        /// dialog is hidden.
        /// </summary>
        private void _onclickValider()
        {
            _result = $"FormModal : {_text}";
            _formModal.Hide();
            StateHasChanged();
        }
    }
}
