/*
 * Shows a loading modal while a workload taken from Context runs, then reports whether that
 * workload finished. AwaitResult awaits the workload and maps success to true and cancellation to
 * false. In every case it then hides and re-renders the modal, and the outcome stays cached until
 * ResetResult clears it. The display is the same title, message and spinner layout the loading
 * modal uses.
 */
using BlazorModals.Constantes;
using BlazorModals.Layouts;
using BlazorModals.Models;
using Ishtar.Modals.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.GenericModals
{
    public class TaskModal : AbstractResultBaseModal<bool, TaskModalData>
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
        private CancellationTokenSource _resultCancelation = new CancellationTokenSource();
        public override async Task SetParametersAsync(ParameterView parameters)
        {
            // On vérifie si la modal vient d'être affichée
            bool isShownUpdated = parameters.TryGetValue<bool>(nameof(IsShown), out var newIsShown)
                && !EqualityComparer<bool>.Default.Equals(newIsShown, IsShown);

            // IsShown is checked before base assigns the new value, because afterwards no change
            // could be detected.
            await base.SetParametersAsync(parameters);

            if (isShownUpdated)
                await Update();
        }
        public bool ResultAvailable { get; internal set; }
        public bool Result { get; internal set; }
        public override async Task<bool> AwaitResult(CancellationToken? cancellationToken = null)
        {
            // A missing workload is reported with ArgumentNullException before any state changes.
            if (Context.WorkLoad == null)
                throw new ArgumentNullException(nameof(Context.WorkLoad));

            if (_resultCancelation.IsCancellationRequested == true)
            {
                _resultCancelation.Dispose();
                _resultCancelation = new CancellationTokenSource();

            }

            // When a result is already cached, the workload is not awaited again and the stored
            // Result is returned.
            if (ResultAvailable == false)
            {
                try
                {
                    await Context.WorkLoad;
                    Result = true;
                }
                catch (OperationCanceledException)
                {
                    // TaskCanceledException derives from OperationCanceledException, so a
                    // cancelled task also lands here and yields false instead of an exception.
                    Result = false;
                }
                catch (Exception)
                {
                    Result = false;
                    // Other failures set false and are rethrown, but the finally block runs first,
                    // so the modal is hidden even when the caller sees the exception.
                    throw;
                }
                finally
                {
                    ResultAvailable = true;
                    await Hide();
                    await Update();
                }
            }

            return Result;
        }

        public override async Task ResetResult()
        {
            ResultAvailable = false;
        }
    }
}
