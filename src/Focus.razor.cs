using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Progettto1.Pages
{
    [Route("/focus")]

    public class Focus : ComponentBase
    {
        private int currentCount = 0;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The iframe fills a container fixed at 400px high, and its content is loaded from the
            // remote site.
            builder.AddMarkupContent(0, "<div class=\"container-fluid\" style=\"height:400px\">\r\n           <iframe src=\"https://www.portal.example/focus_home_app.aspx\" style=\" width: 100%; height:100%; border: none\" allowfullscreen></iframe>\r\n    </div>");
        }

        private void IncrementCount()
        {
            currentCount++;
        }
    }
}
