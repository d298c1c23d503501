/*
 * Builds the whole HTML document by hand: a head that loads the library's stylesheet and pads the
 * three dialog part classes, then a body holding DemoPage and the Blazor script. Only DemoPage is
 * interactive; App itself renders once, statically.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace BlazorModals.Example
{
    /// <summary>
    /// The page's document; DemoPage runs in it with interactive server rendering.
    /// </summary>
    [Route("/")]
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!DOCTYPE html>\n");
            builder.OpenElement(1, "html");
            builder.AddAttribute(2, "lang", "fr");
            // The base href of "/" makes the relative _content/ path resolve from the site root on
            // any route.
            builder.AddMarkupContent(3, "<head><meta charset=\"utf-8\"><base href=\"/\"><title>BlazorModals</title>"
                + "<link rel=\"stylesheet\" href=\"_content/BlazorModals/modals.css\">"
                + "<style>.header-modal, .body-modal, .footer-modal { padding: .75rem 1rem; } .header-modal { font-weight: bold; }</style></head>");
            builder.OpenElement(4, "body");
            builder.OpenComponent<DemoPage>(5);
            // The render mode is set on this component alone, so DemoPage runs over a server
            // circuit while the surrounding document stays static.
            builder.AddComponentRenderMode(RenderMode.InteractiveServer);
            builder.CloseComponent();
            // The script comes after DemoPage's markup; it starts the circuit that makes that
            // component interactive.
            builder.AddMarkupContent(6, "<script src=\"_framework/blazor.web.js\"></script>");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
