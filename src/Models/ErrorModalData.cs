/*
 * Exception shown in ErrorModal's body, plus the close label, which defaults to "Fermer".
 */
namespace BlazorModals.Models;

public class ErrorModalData : BasicModalData
{
    public Exception Exception { get; set; }
    public string TextButton { get; set; } = "Fermer";
}
