/*
 * Layout button options passed through FormModal's DisplayOpt; Default is the zero value.
 */
namespace BlazorModals.Models;

public enum EDisplayOption
{
	Default,
	CloseInHeader,
	HideClose
}
