/*
 * Shows a yes/no dialog and lets a caller await which button was pressed. BaseModalLayout draws
 * the dialog, and its buttons call back into _onclickAnnuler and _onclickValider. Each of these
 * stores Result, closes the modal unless a custom callback is given, then cancels
 * _resultCancelation. AwaitResult waits until that cancellation, returns Result, and needs
 * ResetResult before it will wait again. Title, Message, the button texts and CloseOnClickOutside
 * are stored on Context rather than on the component.
 */
using BlazorModals.Constantes;
using BlazorModals.Layouts;
using BlazorModals.Models;
using Ishtar.Modals.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.GenericModals
{
    public class BooleanResultModal : AbstractResultBaseModal<bool, BooleanResultModalData>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing is drawn until Context exists, and the property setters also write through
            // Context, so Context must be present before those parameters are set.
            if (Context != null)
            {
                builder.OpenComponent<BaseModalLayout>(0);
                builder.AddComponentParameter(1, "Title", Context.Title);
                builder.AddComponentParameter(2, "Class", Class);
                builder.AddComponentParameter(3, "HeaderClass", HeaderClass);
                builder.AddComponentParameter(4, "BodyClass", BodyClass);
                builder.AddComponentParameter(5, "FooterClass", FooterClass);
                // The async handlers are wrapped in plain Action delegates because the layout's
                // parameters are typed Action.
                builder.AddComponentParameter(6, "OnClickAnnuler", new Action(async () => await _onclickAnnuler()));
                builder.AddComponentParameter(7, "OnClickValider", new Action(async () => await _onclickValider()));
                builder.AddComponentParameter(8, "FermerBtnText", Context.FalseButton);
                builder.AddComponentParameter(9, "ValidationBtnText", Context.TrueButton);
                builder.AddAttribute(10, "ChildContent", new RenderFragment(content =>
                {
                    content.OpenElement(11, "div");
                    content.AddAttribute(12, "class", "boolean-result-modal-message");
                    content.AddAttribute(13, "b-toya9powz9");
                    content.AddContent(14, Context!.Message);
                    content.CloseElement();
                }));
                builder.CloseComponent();
            }
        }

        [Parameter]
        public string Title
        {
            get => Context!.Title;
            set => Context!.Title = value;
        }

        [Parameter]
        public string Message
        {
            get => Context!.Message;
            set => Context!.Message = value;
        }

        [Parameter]
        public Action? OnClickTrue { get; set; }

        [Parameter]
        public Action? OnClickFalse { get; set; }

        [Parameter]
        public bool CloseOnClickOutside
        {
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
        public override string Class { get; set; } = ModalClasses.MediumModal;

        [Parameter]
        public string TrueBtnText
        {
            get => Context!.TrueButton;
            set => Context!.TrueButton = value;
        }

        [Parameter]
        public string FalseBtnText
        {
            get => Context!.FalseButton;
            set => Context!.FalseButton = value;
        }

        /// <summary>
        /// Result is set before the source is cancelled, so AwaitResult reads the chosen value when
        /// the cancellation wakes it. When OnClickTrue is given it replaces Hide, so that callback
        /// decides whether the modal closes.
        /// </summary>
        private async Task _onclickValider()
        {
            Result = true;
            if (OnClickTrue != null)
                OnClickTrue.Invoke();
            else
                await Hide();

            await _resultCancelation.CancelAsync();

        }

        /// <summary>
        /// Mirrors _onclickValider with false, and OnClickFalse likewise replaces the default Hide.
        /// </summary>
        private async Task _onclickAnnuler()
        {
            Result = false;
            if (OnClickFalse != null)
                OnClickFalse.Invoke();
            else
                await Hide();

            await _resultCancelation.CancelAsync();
        }

        /// <summary>
        /// Either button cancels this source to wake AwaitResult, and AwaitResult replaces it after
        /// each wait.
        /// </summary>
        private CancellationTokenSource _resultCancelation = new CancellationTokenSource();

        public override async Task SetParametersAsync(ParameterView parameters)
        {
            // On vérifie si la modal vient d'être affichée
            bool isShownUpdated = parameters.TryGetValue<bool>(nameof(IsShown), out var newIsShown)
                && !EqualityComparer<bool>.Default.Equals(newIsShown, IsShown);

            // IsShown is compared before base assigns the new parameters, because afterwards it
            // would already hold the new value and no change could be seen.
            await base.SetParametersAsync(parameters);

            if (isShownUpdated)
                await Update();
        }

        /// <summary>
        /// Stays true after a wait, so later AwaitResult calls return at once with the same Result
        /// until ResetResult runs.
        /// </summary>
        public bool ResultAvailable { get; internal set; }
        public bool Result { get; internal set; }
        /// <summary>
        /// Waits in 15-minute delays until a button click cancels _resultCancelation, or the caller
        /// cancels its token, then returns the chosen value.
        /// </summary>
        public override async Task<bool> AwaitResult(CancellationToken? cancellationToken = null)
        {
            while (ResultAvailable == false)
            {
                try
                {
                    // The optional caller token ends the main delay as a click does.
                    using var waitCancelation = CancellationTokenSource.CreateLinkedTokenSource(_resultCancelation.Token, cancellationToken ?? CancellationToken.None);

                    // Fifteen minutes only bounds one pass of the loop: with no click and no
                    // caller cancellation, the loop simply waits again.
                    await Task.Delay(TimeSpan.FromMinutes(15), waitCancelation.Token);
                }
                catch (TaskCanceledException)
                {
                    // A cancelled delay is the signal that a button was clicked or the caller gave
                    // up, so the result is treated as ready.
                    ResultAvailable = true;
                }
            }

            // The source is replaced after each wait, so a click or a wait after ResetResult
            // uses a fresh one.
            _resultCancelation.Dispose();
            _resultCancelation = new CancellationTokenSource();
            return Result;
        }

        public override async Task ResetResult()
        {
            // Result keeps its value, so if a later wait ends through the caller's token rather
            // than a click, the previous Result is returned.
            ResultAvailable = false;
        }
    }
}
