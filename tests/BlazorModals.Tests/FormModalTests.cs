/*
 * bUnit tests that render FormModal directly, as a page would, with no ModalHost. Each test gives
 * it a title and an input as child content, and most open it through Show before checking
 * anything. The tests cover markup that stays empty until shown, which buttons appear for each
 * option, handlers that replace the default closing, closing on a backdrop click, and the size
 * classes.
 */
using BlazorModals.Constantes;
using BlazorModals.GenericModals;
using BlazorModals.Models;
using Bunit;
using Xunit;

namespace BlazorModals.Tests;

/// <summary>
/// FormModal as a page places it around its own content.
/// </summary>
public class FormModalTests : BunitContext
{
    /// <summary>
    /// Sets the shared title and child content first, then applies the test's own parameters on top
    /// of them.
    /// </summary>
    private IRenderedComponent<FormModal> _render(Action<ComponentParameterCollectionBuilder<FormModal>>? parameters = null) => Render<FormModal>(builder =>
    {
        builder.Add(modal => modal.Title, "Formulaire").AddChildContent("<input id=\"field\" />");
        parameters?.Invoke(builder);
    });

    /// <summary>
    /// Show must run on the renderer's dispatcher. Wait() blocks until that render has finished, so
    /// the caller sees the opened markup straight away.
    /// </summary>
    private static void _show(IRenderedComponent<FormModal> form) => form.InvokeAsync(() => form.Instance.Show()).Wait();

    private IRenderedComponent<FormModal> _renderShown(Action<ComponentParameterCollectionBuilder<FormModal>>? parameters = null)
    {
        var form = _render(parameters);
        _show(form);
        return form;
    }

    private static string[] _buttons(IRenderedComponent<FormModal> form) => form.FindAll("button").Select(button => button.TextContent).ToArray();

    [Fact]
    public void FormModal_HiddenUntilShow_ThenEitherButtonWithoutHandlersHidesIt()
    {
        var form = _render();
        // A modal that has not been shown renders nothing at all, so the trimmed markup is empty.
        Assert.Empty(form.Markup.Trim());

        // Runs twice on the same instance to prove that after either button closes it, Show opens
        // it again.
        foreach (var label in new[] { "Fermer", "Valider" })
        {
            _show(form);
            Assert.Contains("Formulaire", form.Markup);
            Assert.NotNull(form.Find("#field"));
            Assert.Equal(new[] { "Fermer", "Valider" }, _buttons(form));

            form.FindAll("button").Single(button => button.TextContent == label).Click();
            // Hiding goes through the dispatcher, so the test waits for the empty markup instead
            // of checking it once.
            form.WaitForAssertion(() => Assert.Empty(form.Markup.Trim()));
        }
    }

    [Fact]
    public void FormModal_WithHandlers_CallsThemAndStaysOpen()
    {
        var calls = new List<string>();
        var form = _renderShown(builder => builder
            .Add(modal => modal.OnClickAnnuler, () => calls.Add("annuler"))
            .Add(modal => modal.OnClickValider, () => calls.Add("valider")));

        // With handlers given, both buttons call them in click order instead of closing the
        // dialog. The #field check confirms it is still open.
        form.Find(".btn-cancel-color").Click();
        form.Find(".btn-validate-color").Click();

        Assert.Equal(new[] { "annuler", "valider" }, calls);
        Assert.NotNull(form.Find("#field"));
    }

    [Fact]
    public void FormModal_ReadOnlyDropsValider_AndOtherDisplayOptionDropsFermer()
    {
        // ReadOnly removes Valider, and HideClose removes Fermer, leaving one button each time.
        Assert.Equal(new[] { "Fermer" }, _buttons(_renderShown(builder => builder.Add(modal => modal.ReadOnly, true))));
        Assert.Equal(new[] { "Valider" }, _buttons(_renderShown(builder => builder.Add(modal => modal.DisplayOpt, EDisplayOption.HideClose))));
    }

    [Fact]
    public void FormModal_ClickOutsideClosesIt_OnlyWithCloseOnClickOutside()
    {
        var kept = _renderShown(builder => builder.Add(modal => modal.CloseOnClickOutside, false));
        // A backdrop click closes the dialog only when CloseOnClickOutside is true.
        kept.Find(".modal-backdrop").Click();
        Assert.NotNull(kept.Find("#field"));

        var closed = _renderShown(builder => builder.Add(modal => modal.CloseOnClickOutside, true));
        closed.Find(".modal-backdrop").Click();
        closed.WaitForAssertion(() => Assert.Empty(closed.Markup.Trim()));
    }

    [Fact]
    public void ModalClasses_PassedAsClass_SizeTheDialog_WithEachWidthInTheStylesheet()
    {
        // The Class parameter lands on the element directly inside the backdrop.
        var form = _renderShown(builder => builder.Add(modal => modal.Class, ModalClasses.LargeModal));
        Assert.NotNull(form.Find(".modal-backdrop > .large-modal"));

        var stylesheet = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "modals.css"));
        // Each public field of ModalClasses needs a rule that sets a width. For example, a value
        // of large-modal builds the pattern \.large-modal \{[^}]*width, which requires "width"
        // before that rule's closing brace.
        foreach (var width in typeof(ModalClasses).GetFields())
            Assert.Matches($@"\.{width.GetValue(null)} \{{[^}}]*width", stylesheet);
    }
}
