/*
 * Renders an alert box with the Title parameter in bold, followed by a fixed invitation that links
 * to a survey in a new tab.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Progettto1.Shared
{
    public class SurveyPrompt : ComponentBase
    {
        [Parameter]
        public string Title { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "alert");
            builder.AddAttribute(2, "role", "alert");
            builder.OpenElement(3, "strong");
            builder.AddContent(4, Title);
            builder.CloseElement();
            // AddMarkupContent inserts the string as raw HTML, so the anchor becomes a real link,
            // while AddContent above encodes Title as plain text.
            builder.AddMarkupContent(5, " Please take our <a target=\"_blank\" href=\"https://go.microsoft.com/fwlink/?linkid=2109206\">brief survey</a> and tell us what you think.");
            builder.CloseElement();
        }
    }
}
