/*
 * Extension methods on IModalService that fill a data object for one of the generic modals and
 * pass it to the service. ShowFullScreenLoading and ShowLoading go through ShowModal and hand back
 * the modal component. The other four go through ShowModalAndAwaitResult with bool as the result
 * type. ShowLoading, ShowInfo and ShowBooleanResul set CloseOnClickOutside to false explicitly.
 * ShowError and TaskLoading leave it at the bool default, which is also false.
 */
using BlazorModals.GenericModals;
using BlazorModals.Models;
using Ishtar.Modals.Abstractions.Interfaces;

namespace BlazorModals.Extents;

public static class ModalServiceExtent
{
    public static Task<FullScreenLoadingModal> ShowFullScreenLoading(this IModalService service, string? classLoading = null)
    {
        // A null classLoading keeps the data's default spinner class "fa fa-spinner icon-spin
        // full-screen-font"; any other value replaces it as is.
        var fslm = new FullScreenLoadingModalData();
        fslm.ClassLoading = classLoading ?? fslm.ClassLoading;

        return service.ShowModal<FullScreenLoadingModal, FullScreenLoadingModalData>(fslm);
    }

    public static Task<LoadingModal> ShowLoading(this IModalService service, string title = "Chargement...", string message = "")
        => service.ShowModal<LoadingModal, BasicModalData>(new BasicModalData
            {
                Title = title,
                Message = message,
                CloseOnClickOutside = false
            }
        );

    public static Task<bool> ShowInfo(this IModalService service, string title, string message, string validationButton = "Ok")
        => service.ShowModalAndAwaitResult<InfoModal, bool, InfoModalData>(new()
            {
                Title = title,
                Message = message,
                ValidationButton = validationButton,
                CloseOnClickOutside = false
            }
        );

    public static Task<bool> ShowBooleanResul(this IModalService service, string title, string question, string trueButton = "Oui", string falseButton = "Non")
        => service.ShowModalAndAwaitResult<BooleanResultModal, bool, BooleanResultModalData>(new()
        {
            Title = title,
            Message = question,
            TrueButton = trueButton,
            FalseButton = falseButton,
            CloseOnClickOutside = false
        }
        );

    /// <summary>
    /// The Task&lt;bool&gt; from the service is returned as a plain Task, so callers only learn
    /// when the dialog ends. TextButton keeps its "Fermer" default.
    /// </summary>
    public static Task ShowError(this IModalService service, Exception exception, string title = "Une erreur est survenue")
        => service.ShowModalAndAwaitResult<ErrorModal, bool, ErrorModalData>(new ErrorModalData
            {
                Title = title,
                Exception = exception,
            }
        );

    /// <summary>
    /// The task is only handed over as WorkLoad. Nothing here awaits it or watches its failure.
    /// </summary>
    public static Task<bool> TaskLoading(this IModalService service, Task task, string title = "Chargement...", string message = "")
        => service.ShowModalAndAwaitResult<TaskModal, bool, TaskModalData>(new TaskModalData
            {
                Title = title,
                Message = message,
                WorkLoad = task
            }
        );
}
