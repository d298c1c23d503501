/*
 * Renders an error dialog from code: a BaseModalLayout with the context's title and CSS classes,
 * with an InfoException view of Context.Exception as its body. The layout's close action is the
 * only button wired. It sets Result to true, hides the modal, then cancels _resultCancelation,
 * which wakes a pending AwaitResult. ResetResult clears ResultAvailable so that the next
 * AwaitResult waits again. SetParametersAsync calls Update only when the incoming IsShown differs
 * from the current one.
 */
using BlazorModals.Composants;
using BlazorModals.Constantes;
using BlazorModals.Layouts;
using BlazorModals.Models;
using Ishtar.Modals.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.GenericModals;

public class ErrorModal : AbstractResultBaseModal<bool, ErrorModalData>
{
    /// <summary>
    /// Cancelled by the close button to end AwaitResult's delay; AwaitResult replaces it after
    /// every finished wait.
    /// </summary>
    private CancellationTokenSource _resultCancelation = new();

    [Parameter]
    public string HeaderClass { get; set; } = "header-modal";

    [Parameter]
    public string BodyClass { get; set; } = "body-modal";

    [Parameter]
    public string FooterClass { get; set; } = "footer-modal";

    [Parameter]
    public override string Class { get; set; } = ModalClasses.MediumModal;

    /// <summary>
    /// Reads and writes go straight to Context, so Context must be assigned first; a null Context
    /// throws NullReferenceException.
    /// </summary>
    [Parameter]
    public bool CloseOnClickOutside
    {
        get => Context.CloseOnClickOutside; set => Context.CloseOnClickOutside = value;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Nothing renders until the modal service has assigned a context.
        if (Context == null)
        {
            return;
        }

        builder.OpenComponent<BaseModalLayout>(0);
        builder.AddComponentParameter(1, "Title", Context.Title);
        builder.AddComponentParameter(2, "Class", Class);
        builder.AddComponentParameter(3, "HeaderClass", HeaderClass);
        builder.AddComponentParameter(4, "BodyClass", BodyClass);
        builder.AddComponentParameter(5, "FooterClass", FooterClass);
        builder.AddComponentParameter(6, "OnClickAnnuler", new Action(() => _onclickOk()));
        builder.AddComponentParameter(7, "ReadOnly", true);
        // Context.TextButton is "Fermer" unless the caller changed it on ErrorModalData.
        builder.AddComponentParameter(8, "FermerBtnText", Context.TextButton);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<InfoException>(10);
            content.AddComponentParameter(11, "Exception", Context.Exception);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private async void _onclickOk()
    {
        // Result is set before the cancel, so AwaitResult reads true as soon as it wakes.
        Result = true;
        await Hide();
        await _resultCancelation.CancelAsync();
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // The old and new IsShown must be compared before base.SetParametersAsync applies the new
        // value. For example, current false and incoming true gives isShownUpdated true, so Update
        // runs afterwards. Incoming true over true skips it.
        var isShownUpdated = parameters.TryGetValue<bool>(nameof(IsShown), out var isShown) && !EqualityComparer<bool>.Default.Equals(isShown, IsShown);
        await base.SetParametersAsync(parameters);
        if (isShownUpdated)
        {
            await Update();
        }
    }

    public bool ResultAvailable { get; internal set; }

    public bool Result { get; internal set; }

    /// <summary>
    /// Waits in 15-minute delays until the close button cancels _resultCancelation, or the caller
    /// cancels its token; the loop only guards against a delay ending without a cancel.
    /// </summary>
    public override async Task<bool> AwaitResult(CancellationToken? cancellationToken = null)
    {
        while (!ResultAvailable)
        {
            try
            {
                // The caller's token ends the wait as the button does.
                using var waitCancelation = CancellationTokenSource.CreateLinkedTokenSource(_resultCancelation.Token, cancellationToken ?? CancellationToken.None);
                await Task.Delay(TimeSpan.FromMinutes(15), waitCancelation.Token);
            }
            catch (TaskCanceledException)
            {
                // The close button and the caller's token both end up here. On a token cancel with
                // no click, Result keeps whatever value it already had, which is false on a first
                // wait.
                ResultAvailable = true;
            }
        }

        // A fresh source lets a click or a wait after ResetResult cancel it.
        _resultCancelation.Dispose();
        _resultCancelation = new();

        return Result;
    }

    /// <summary>
    /// Only the availability flag is cleared. Result stays true after a click until another click
    /// sets it again.
    /// </summary>
    public override async Task ResetResult() => ResultAvailable = false;
}
