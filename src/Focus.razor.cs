using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;

namespace Progettto1.Pages
{
    [Route("/focus")]

    public class Focus : ComponentBase
    {
        private int currentCount = 0;

        [Inject]
        private IConfiguration Configuration { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The iframe fills a container fixed at 400px high, and its content is loaded from the
            // FocusUrl setting's address.
            builder.AddMarkupContent(0, "<div class=\"container-fluid\" style=\"height:400px\">\r\n           <iframe src=\"" + Configuration["FocusUrl"] + "\" style=\" width: 100%; height:100%; border: none\" allowfullscreen></iframe>\r\n    </div>");
        }

        private void IncrementCount()
        {
            currentCount++;
        }
    }
}
