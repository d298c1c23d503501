/*
 * Renders an information dialog: a BaseModalLayout with the context's title and CSS classes, and
 * Context.Message in a div as its body. The single button is labelled with
 * Context.ValidationButton. It always sets Result to true and cancels _resultCancelation to
 * release AwaitResult. Before that, it runs OnClickOk if one is supplied, and otherwise hides the
 * modal. The parameter and re-render handling match ErrorModal: Update runs only when IsShown
 * really changes. ResetResult clears only the availability flag.
 */
using BlazorModals.Constantes;
using BlazorModals.Layouts;
using BlazorModals.Models;
using Ishtar.Modals.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.GenericModals;

public class InfoModal : AbstractResultBaseModal<bool, InfoModalData>
{
    /// <summary>
    /// Cancelled by the button so that AwaitResult stops waiting; a new one replaces it after each
    /// completed wait.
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
    /// When set, runs in place of Hide. The modal then stays visible, but Result still becomes true
    /// and a pending AwaitResult still returns.
    /// </summary>
    [Parameter]
    public Action OnClickOk { get; set; }

    /// <summary>
    /// Backed by Context, so it throws NullReferenceException if used before a context exists.
    /// </summary>
    [Parameter]
    public bool CloseOnClickOutside
    {
        get => Context.CloseOnClickOutside; set => Context.CloseOnClickOutside = value;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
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
        builder.AddComponentParameter(6, "OnClickAnnuler", new Action(async () => await _onclickOk()));
        builder.AddComponentParameter(7, "ReadOnly", true);
        // InfoModalData has no default here, so the label is null unless set. ShowInfo passes "Ok"
        // by default.
        builder.AddComponentParameter(8, "FermerBtnText", Context.ValidationButton);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(10, "div");
            content.AddAttribute(11, "class", "info-modal-message");
            content.AddAttribute(12, "b-nthl17rcut");
            content.AddContent(13, Context.Message);
            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    private async Task _onclickOk()
    {
        // Set first so that the woken AwaitResult returns true.
        Result = true;
        if (OnClickOk != null)
        {
            OnClickOk.Invoke();
        }
        else
        {
            await Hide();
        }

        // The cancel comes after the handler or Hide, so the wait ends only once the click has
        // been handled.
        await _resultCancelation.CancelAsync();
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // Compared before the base call overwrites IsShown. Only a real change, such as false to
        // true, triggers Update.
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
    /// Same wait as ErrorModal: ends when _resultCancelation or the caller's token is cancelled,
    /// and it then replaces that source.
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
                // A cancel of the caller's token also lands here, and returns the current Result
                // without a click.
                ResultAvailable = true;
            }
        }

        // A fresh source lets a click or a wait after ResetResult cancel it.
        _resultCancelation.Dispose();
        _resultCancelation = new();

        return Result;
    }

    /// <summary>
    /// Result is left unchanged, so it stays true from an earlier click.
    /// </summary>
    public override async Task ResetResult() => ResultAvailable = false;
}
