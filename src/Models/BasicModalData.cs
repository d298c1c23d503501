/*
 * Title, message and outside-click flag shared by the generic modal data types; the flag defaults
 * to false.
 */
using Ishtar.Modals.Abstractions.Interfaces;

namespace BlazorModals.Models;

public class BasicModalData : IModalContext
{
    public string Title { get; set; }
    public string Message { get; set; }
    public bool CloseOnClickOutside { get; set; }
}
