using System.Linq;
using System.Net.Http;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Progettto1.Pages;
using Xunit;

namespace Progettto1.Tests
{
    public class PagesTests : BunitContext
    {
        public PagesTests()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddTransient(sp => new HttpClient());
            Services.AddBlazoredLocalStorage();
        }

        [Fact]
        public void AppAtFetchDataShowsTheLayoutLinksAndBothPickers()
        {
            Services.GetRequiredService<NavigationManager>().NavigateTo("fetchdata");

            var cut = Render<App>();

            Assert.Equal(new[] { "Home", "Focus", "Eventi" }, cut.FindAll("nav a").Select(a => a.TextContent));
            var pickers = cut.FindAll("select");
            Assert.Equal(2, pickers.Count);
            Assert.Equal(4, pickers[0].QuerySelectorAll("option").Length);
            Assert.Equal(22, pickers[1].QuerySelectorAll("option").Length);
        }

        [Fact]
        public void IndexShowsTheGreetingAndTheSurveyTitle()
        {
            var cut = Render<Index>();

            Assert.Contains("Hello, world!", cut.Find("h1").TextContent);
            Assert.Equal("How is Blazor working for you?", cut.Find("strong").TextContent);
        }
    }
}
