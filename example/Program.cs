/*
 * Sets up the web host for the demo: Razor components with interactive server rendering, the modal
 * services, and App mapped as the root component.
 */
using BlazorModals.Example;
using BlazorModals.Extents;

var builder = WebApplication.CreateBuilder(args);
// Serves the library's _content/BlazorModals/ files in any environment.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
// Provides the IModalService that DemoPage injects.
builder.Services.RegisterModalServices();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
