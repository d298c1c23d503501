/*
 * Tests that drive each dialog helper as an app would: services from RegisterModalServices, a
 * rendered ModalHost, and IModalService to open dialogs. A test starts a call without awaiting it,
 * waits for the host's markup, clicks a button, then awaits the returned task. It then waits for
 * the backdrop to vanish before the next dialog. For the dialogs that give a result,
 * _cancelledWait also checks that a cancelled token ends the wait with false.
 */
using System.Text.RegularExpressions;
using BlazorModals.Extents;
using BlazorModals.GenericModals;
using BlazorModals.Models;
using Bunit;
using Ishtar.Modals.Abstractions.Interfaces;
using Ishtar.Modals.Base;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BlazorModals.Tests;

/// <summary>
/// The service's dialogs, joined as an app joins them: RegisterModalServices, the host, IModalService.
/// </summary>
public class ModalServiceTests : BunitContext
{
    private readonly IRenderedComponent<ModalHost> _host;
    private readonly IModalService _modals;

    public ModalServiceTests()
    {
        // The dialogs come and go on the renderer's dispatcher; a loaded machine may be slow.
        DefaultWaitTimeout = TimeSpan.FromSeconds(5);
        // Registration comes before the host renders, because ModalHost injects the service and
        // registers itself on it when initialized.
        Services.RegisterModalServices();
        _host = Render<ModalHost>();
        // This must resolve to the service the host registered on, or the test's dialogs would
        // have nowhere to appear.
        _modals = Services.GetRequiredService<IModalService>();
    }

    /// <summary>
    /// A hidden dialog stays in the host but renders nothing, so "gone" means no backdrop left in
    /// the markup.
    /// </summary>
    private void _waitUntilGone() => _host.WaitForAssertion(() => Assert.Empty(_host.FindAll(".modal-backdrop")));

    /// <summary>
    /// A caller's token, cancelled before any button is pressed, ends the wait with no answer.
    /// </summary>
    private async Task<TModal> _cancelledWait<TModal, TContext>(TContext context)
        where TModal : AbstractResultBaseModal<bool, TContext>
        where TContext : IModalContext
    {
        // ShowModal returns the instance once the host has rendered it, so AwaitResult can be
        // called on it directly.
        var modal = await _modals.ShowModal<TModal, TContext>(context);
        var cancellation = new CancellationTokenSource();
        var wait = modal.AwaitResult(cancellation.Token);
        cancellation.Cancel();
        // WaitAsync throws a TimeoutException if cancellation fails to end the wait. A completed
        // wait must also yield false.
        Assert.False(await wait.WaitAsync(DefaultWaitTimeout));
        // The dialog is still shown, because cancelling the wait did not hide it. Callers can go
        // on to click its buttons.
        return modal;
    }

    [Fact]
    public async Task ShowInfo_ShowsTitleMessageAndButton_AndGivesTrueOnceClicked()
    {
        // Left unawaited so the test can click while the call is pending.
        var result = _modals.ShowInfo("Titre", "Le message", "Compris");

        // The dialog appears through the dispatcher, so the test waits for the custom button
        // label.
        _host.WaitForAssertion(() => Assert.Equal("Compris", _host.Find("button").TextContent));
        Assert.Contains("Titre", _host.Markup);
        Assert.Contains("Le message", _host.Markup);
        _host.Find("button").Click();

        Assert.True(await result);
        _waitUntilGone();
        Assert.DoesNotContain("Le message", _host.Markup);

        // Once reset, the same dialog is awaited and confirmed again.
        var info = await _cancelledWait<InfoModal, InfoModalData>(new() { Title = "Titre", Message = "Encore", ValidationButton = "Compris" });
        // Clears the cancelled result so the next AwaitResult waits for a click instead of
        // returning false again.
        await info.ResetResult();
        var again = info.AwaitResult();
        // Finds this dialog's button, since the earlier dialog no longer renders anything.
        _host.Find("button").Click();
        Assert.True(await again.WaitAsync(DefaultWaitTimeout));
    }

    [Fact]
    public async Task ShowBooleanResul_GivesTrueForTrueButton_AndFalseForFalseButton()
    {
        // Custom labels for both buttons: the true button carries the validate class and the false
        // button the cancel class.
        var accepted = _modals.ShowBooleanResul("Question", "Continuer ?", "Oui, continuer", "Non, arrêter");
        _host.WaitForAssertion(() => Assert.Equal("Oui, continuer", _host.Find(".btn-validate-color").TextContent));
        Assert.Equal("Non, arrêter", _host.Find(".btn-cancel-color").TextContent);
        Assert.Contains("Continuer ?", _host.Markup);
        _host.Find(".btn-validate-color").Click();
        Assert.True(await accepted);
        _waitUntilGone();

        var refused = _modals.ShowBooleanResul("Question", "Continuer ?");
        // With no labels given, the cancel button reads "Non".
        _host.WaitForAssertion(() => Assert.Equal("Non", _host.Find(".btn-cancel-color").TextContent));
        _host.Find(".btn-cancel-color").Click();
        Assert.False(await refused);
        _waitUntilGone();

        await _cancelledWait<BooleanResultModal, BooleanResultModalData>(new() { Title = "Question", Message = "Continuer ?" });
    }

    [Fact]
    public async Task ShowError_ShowsTheExceptionAndItsInnerOne_WithTheStackTraceOfTheThrownOneOnly()
    {
        Exception thrown;
        try
        {
            throw new InvalidOperationException("Échec extérieur", new ArgumentException("Cause intérieure"));
        }
        catch (Exception exception)
        {
            // Kept after the catch so the dialog receives an exception that was actually thrown
            // and carries a stack trace.
            thrown = exception;
        }

        var closed = _modals.ShowError(thrown, "Erreur");

        _host.WaitForAssertion(() => Assert.Contains("InvalidOperationException", _host.Markup));
        Assert.Contains("Échec extérieur", _host.Markup);
        // Only the thrown outer exception has a stack trace. The inner one was never thrown, so
        // exactly one "Stack Trace" appears in the markup.
        Assert.Single(Regex.Matches(_host.Markup, "Stack Trace"));
        // The last details element holds the inner exception.
        var inner = _host.FindAll("details").Last();
        Assert.Contains("Inner Exception", inner.TextContent);
        Assert.Contains("ArgumentException", inner.TextContent);
        Assert.Contains("Cause intérieure", inner.TextContent);
        // ShowError stays pending until its button is clicked.
        Assert.False(closed.IsCompleted);

        _host.Find("button").Click();
        await closed;
        _waitUntilGone();

        await _cancelledWait<ErrorModal, ErrorModalData>(new() { Title = "Erreur", Exception = thrown });
    }

    [Fact]
    public async Task TaskLoading_ShowsSpinnerWhileRunning_AndGivesTheTaskOutcome()
    {
        // Lets the test decide when the watched work finishes.
        var work = new TaskCompletionSource();
        var completed = _modals.TaskLoading(work.Task, "Travail", "En cours");
        _host.WaitForAssertion(() => Assert.NotNull(_host.Find(".icon-spin")));
        Assert.Contains("Travail", _host.Markup);
        Assert.Contains("En cours", _host.Markup);
        // A loading dialog has no button, so the user cannot close it.
        Assert.Empty(_host.FindAll("button"));
        work.SetResult();
        Assert.True(await completed);
        _waitUntilGone();

        // Cancelled as work usually is: through its token, which throws OperationCanceledException.
        var cancellation = new CancellationTokenSource();
        // The work blocks until the token fires, then throws OperationCanceledException, so the
        // task ends cancelled. TaskLoading then gives false.
        var cancelledResult = _modals.TaskLoading(Task.Run(() =>
        {
            cancellation.Token.WaitHandle.WaitOne();
            cancellation.Token.ThrowIfCancellationRequested();
        }, cancellation.Token));
        _host.WaitForAssertion(() => Assert.NotNull(_host.Find(".icon-spin")));
        cancellation.Cancel();
        Assert.False(await cancelledResult);
        _waitUntilGone();

        var failed = new TaskCompletionSource();
        var failedResult = _modals.TaskLoading(failed.Task);
        _host.WaitForAssertion(() => Assert.NotNull(_host.Find(".icon-spin")));
        // A faulted task does not give false. Its exception comes out of TaskLoading with the same
        // type and message.
        failed.SetException(new TimeoutException("Trop long"));
        var error = await Assert.ThrowsAsync<TimeoutException>(() => failedResult);
        Assert.Equal("Trop long", error.Message);
        _waitUntilGone();
    }

    [Fact]
    public async Task ShowLoading_UpdatesMessageAndTitle_AndHideTakesItAway()
    {
        // Awaiting gives a handle once the dialog is shown. Each later call on it is followed by a
        // wait, because it re-renders through the dispatcher.
        var loading = await _modals.ShowLoading("Chargement", "Étape 1");
        _host.WaitForAssertion(() => Assert.Contains("Étape 1", _host.Markup));

        await loading.UpdateMessage("Étape 2");
        _host.WaitForAssertion(() => Assert.Contains("Étape 2", _host.Markup));
        await loading.UpdateTitle("Presque fini");
        _host.WaitForAssertion(() => Assert.Contains("Presque fini", _host.Markup));
        // The new message replaced the first one rather than being added beside it.
        Assert.DoesNotContain("Étape 1", _host.Markup);

        await loading.Hide();
        _waitUntilGone();
    }

    [Fact]
    public async Task ShowFullScreenLoading_UsesDefaultOrGivenSpinnerClasses_AndHideTakesItAway()
    {
        var spinner = await _modals.ShowFullScreenLoading();
        // With no argument, the spinner element inside .full-screen-loading-base carries these
        // three default classes.
        _host.WaitForAssertion(() => Assert.Equal("fa fa-spinner icon-spin full-screen-font",
            _host.Find(".full-screen-loading-base > div").ClassName));
        await spinner.Hide();
        _waitUntilGone();

        var custom = await _modals.ShowFullScreenLoading("my-spinner");
        // A given class string replaces the defaults entirely rather than being added to them.
        _host.WaitForAssertion(() => Assert.Equal("my-spinner", _host.Find(".full-screen-loading-base > div").ClassName));
        await custom.Hide();
        _waitUntilGone();
    }
}
