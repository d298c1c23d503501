// Stand-in for the Ishtar modal framework that src/ imports; no registry serves it.
using Ishtar.Modals.Abstractions.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace Ishtar.Modals.Base.Extents;

public static class ServiceCollectionExtent
{
    /// <summary>
    /// One service per circuit; the ModalHost and the components that show dialogs share it.
    /// </summary>
    public static void RegisterIshtarModals(this IServiceCollection services)
    {
        services.AddScoped<ModalService>();
        services.AddScoped<IModalService>(provider => provider.GetRequiredService<ModalService>());
    }
}
