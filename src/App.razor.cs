/*
 * Builds the root component in code: a Router that finds routable components in this assembly and,
 * for a matched address, renders a RouteView using MainLayout as the default layout.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Progettto1.Shared;

namespace Progettto1
{
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each call site has its own fixed sequence number, 0 to 5, so the renderer can diff
            // this tree between renders.
            builder.OpenComponent<Router>(0);
            builder.AddAttribute(1, "AppAssembly", typeof(App).Assembly);
            builder.AddAttribute(2, "Found", (RenderFragment<RouteData>)(routeData => foundBuilder =>
            {
                foundBuilder.OpenComponent<RouteView>(3);
                foundBuilder.AddAttribute(4, "RouteData", routeData);
                foundBuilder.AddAttribute(5, "DefaultLayout", typeof(MainLayout));
                foundBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
