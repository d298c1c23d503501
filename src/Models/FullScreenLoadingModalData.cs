/*
 * Context for FullScreenLoadingModal. ClassLoading becomes the div's class unless
 * ShowFullScreenLoading is given another.
 */
using Ishtar.Modals.Abstractions.Interfaces;

namespace BlazorModals.Models;

public class FullScreenLoadingModalData : IModalContext
{
    public bool CloseOnClickOutside { get; set; }

    public string ClassLoading { get; set; } = "fa fa-spinner icon-spin full-screen-font";
}
