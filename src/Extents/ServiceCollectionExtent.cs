/*
 * Registers the modal services by forwarding to the Ishtar RegisterIshtarModals extension on the
 * service collection.
 */
using Ishtar.Modals.Base.Extents;
using Microsoft.Extensions.DependencyInjection;

namespace BlazorModals.Extents;

public static class ServiceCollectionExtent
{
    public static void RegisterModalServices(this IServiceCollection services) => services.RegisterIshtarModals();
}
