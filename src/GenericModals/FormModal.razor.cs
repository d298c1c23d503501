/*
 * A wrapper component that renders a LocalModal holding a BaseModalLayout. It passes through the
 * title, CSS classes, button labels, display option and read-only flag, and puts the caller's
 * ChildContent in the layout body. A reference capture stores the LocalModal so that Show and Hide
 * can forward to it. Each of the two buttons runs the caller's handler when one is given, and then
 * leaves the modal open. With no handler, the button hides the modal itself. _localModal is only
 * set once the component has rendered, so Show, Hide and the default button actions depend on that
 * first render.
 */
using BlazorModals.Constantes;
using BlazorModals.Layouts;
using BlazorModals.Models;
using Ishtar.Modals.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.GenericModals;

public class FormModal : ComponentBase
{
    /// <summary>
    /// Null until the first render's reference capture runs; Show or Hide called before then throws
    /// NullReferenceException.
    /// </summary>
    private LocalModal _localModal;

    [Parameter]
    public string Title { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public bool CloseOnClickOutside { get; set; }

    [Parameter]
    public Action OnClickAnnuler { get; set; }

    [Parameter]
    public Action OnClickValider { get; set; }

    [Parameter]
    public EDisplayOption DisplayOpt { get; set; }

    [Parameter]
    public bool ReadOnly { get; set; }

    [Parameter]
    public string HeaderClass { get; set; } = "header-modal";

    [Parameter]
    public string BodyClass { get; set; } = "body-modal";

    [Parameter]
    public string FooterClass { get; set; } = "footer-modal";

    /// <summary>
    /// Applied to both the LocalModal and the inner layout.
    /// </summary>
    [Parameter]
    public string Class { get; set; } = ModalClasses.MediumModal;

    [Parameter]
    public string ValidationBtnText { get; set; }  = "Valider";

    [Parameter]
    public string FermerBtnText { get; set; }  = "Fermer";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<LocalModal>(0);
        builder.AddComponentParameter(1, "CloseOnClickOutside", CloseOnClickOutside);
        builder.AddComponentParameter(2, "Class", Class);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(layout =>
        {
            layout.OpenComponent<BaseModalLayout>(4);
            layout.AddComponentParameter(5, "Title", Title);
            layout.AddComponentParameter(6, "Class", Class);
            layout.AddComponentParameter(7, "HeaderClass", HeaderClass);
            layout.AddComponentParameter(8, "BodyClass", BodyClass);
            layout.AddComponentParameter(9, "FooterClass", FooterClass);
            layout.AddComponentParameter(10, "OnClickAnnuler", new Action(async () => await _onclickAnnuler()));
            layout.AddComponentParameter(11, "OnClickValider", new Action(async () => await _onclickValider()));
            layout.AddComponentParameter(12, "ReadOnly", ReadOnly);
            layout.AddComponentParameter(13, "DisplayOpt", DisplayOpt);
            layout.AddComponentParameter(14, "FermerBtnText", FermerBtnText);
            layout.AddComponentParameter(15, "ValidationBtnText", ValidationBtnText);
            // The caller's content is placed inside the layout body as a nested fragment.
            layout.AddAttribute(16, "ChildContent", (RenderFragment)(body => body.AddContent(17, ChildContent)));
            layout.CloseComponent();
        }));
        // Captures the instance that Show, Hide and the default button actions call.
        builder.AddComponentReferenceCapture(18, value => _localModal = (LocalModal)value);
        builder.CloseComponent();
    }

    private async Task _onclickValider()
    {
        // A supplied handler fully replaces the default close, so it must hide the modal itself if
        // it wants it closed.
        if (OnClickValider != null)
        {
            OnClickValider.Invoke();
        }
        else
        {
            await _localModal.Hide();
        }
    }

    private async Task _onclickAnnuler()
    {
        if (OnClickAnnuler != null)
        {
            OnClickAnnuler.Invoke();
        }
        else
        {
            await _localModal.Hide();
        }
    }

    public Task Show() => _localModal.Show();

    public Task Hide() => _localModal.Hide();
}
