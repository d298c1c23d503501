/*
 * Renders an exception as HTML: its type name, its message, a collapsible stack trace and, through
 * a nested copy of this same component, its inner exception. Each level of the InnerException
 * chain becomes one more nested block, so an exception with one inner exception that has none
 * renders two levels and then stops.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorModals.Composants
{
    public class InfoException : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "b-dwr0kfs5lk");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "b-dwr0kfs5lk");
            builder.AddMarkupContent(4, "<b b-dwr0kfs5lk>Error : </b>");
            // Exception must be set before the first render, because this is the first line that
            // dereferences it.
            builder.AddContent(5, Exception.GetType().Name);
            builder.CloseElement();

            builder.AddMarkupContent(6, "\n    ");

            builder.OpenElement(7, "div");
            // pre-line keeps the line breaks inside the message visible while still collapsing
            // runs of spaces.
            builder.AddAttribute(8, "style", "white-space: pre-line;");
            builder.AddAttribute(9, "b-dwr0kfs5lk");
            builder.AddMarkupContent(10, "<b b-dwr0kfs5lk>Message : </b>");
            builder.AddContent(11, Exception.Message);
            builder.CloseElement();

            // The stack trace is null for an exception that was created but never thrown, and in
            // that case the section is left out.
            if (Exception.StackTrace != null)
            {
                builder.OpenElement(12, "details");
                builder.AddAttribute(13, "class", "info-exception-detail-container");
                builder.AddAttribute(14, "b-dwr0kfs5lk");
                builder.AddMarkupContent(15, "<summary b-dwr0kfs5lk><b b-dwr0kfs5lk>Stack Trace :</b></summary>\n            ");
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "info-exception-detail-message ");
                builder.AddAttribute(18, "b-dwr0kfs5lk");
                builder.OpenElement(19, "code");
                builder.AddAttribute(20, "b-dwr0kfs5lk");
                builder.AddContent(21, Exception.StackTrace);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            if (Exception.InnerException != null)
            {
                builder.AddMarkupContent(22, "<hr b-dwr0kfs5lk>\n        ");
                builder.OpenElement(23, "details");
                builder.AddAttribute(24, "class", "info-exception-detail-container");
                builder.AddAttribute(25, "b-dwr0kfs5lk");
                builder.AddMarkupContent(26, "<summary b-dwr0kfs5lk><b b-dwr0kfs5lk>Inner Exception :</b></summary>\n            ");
                // Recursion ends where InnerException is null, because the nested component then
                // renders no further inner-exception block.
                builder.OpenComponent<InfoException>(27);
                builder.AddComponentParameter(28, "Exception", Exception.InnerException);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        [Parameter]
        public Exception Exception { get; set; } = null!;
    }
}
