/*
 * WorkLoad carries the task that TaskLoading gives to TaskModal without awaiting it.
 */
namespace BlazorModals.Models;

public class TaskModalData : BasicModalData
{
    public Task WorkLoad { get; set; }
}
