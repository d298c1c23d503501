/*
 * ValidationButton labels InfoModal's button; it has no default, so ShowInfo supplies "Ok".
 */
namespace BlazorModals.Models;

public class InfoModalData : BasicModalData
{
    public string ValidationButton { get; set; }
}
