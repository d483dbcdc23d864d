/*
 * Renders the frame around every routed page: a nav bar with one NavLink per row of voci,
 * separated by spaces, then the page's Body inside a main element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace Progettto1.Shared
{
    public class MainLayout : LayoutComponentBase
    {
        /// <summary>
        /// Each link's address, relative to the base, and its label.
        /// </summary>
        private readonly string[,] voci = { { "", "Home" }, { "focus", "Focus" }, { "fetchdata", "Eventi" } };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "nav");
            // GetLength(0) counts rows, three here, and each pass reuses sequence numbers 1 to 6.
            for (var i = 0; i < voci.GetLength(0); i++)
            {
                // Copied into a local so the ChildContent lambda, which runs later, captures this
                // row's label rather than i, which is 3 and out of range once the loop ends.
                var etichetta = voci[i, 1];
                builder.OpenComponent<NavLink>(1);
                builder.AddAttribute(2, "href", voci[i, 0]);
                // All marks a link active only on a full address match, so the empty Home address
                // isn't active on every page.
                builder.AddAttribute(3, "Match", NavLinkMatch.All);
                builder.AddAttribute(4, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(5, etichetta)));
                builder.CloseComponent();
                builder.AddContent(6, " ");
            }
            builder.CloseElement();

            builder.OpenElement(7, "main");
            builder.AddContent(8, Body);
            builder.CloseElement();
        }
    }
}
