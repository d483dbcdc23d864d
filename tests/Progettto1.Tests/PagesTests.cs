/*
 * Drives the pages through bUnit with in-memory settings and a fake HTTP handler, checking the
 * layout links, the two pickers, how a picked value loads and lists events, how a failed or empty
 * load behaves, and the Focus iframe address. xUnit builds a new instance per test, so recorded
 * requests and handler settings start fresh each time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Progettto1.Pages;
using Xunit;

namespace Progettto1.Tests
{
    public class PagesTests : BunitContext
    {
        private const string EventiUrl = "http://portale.test/ws_portal/apiPortal/Eventi";
        private const string FocusUrl = "http://portale.test/focus_home_app.aspx";
        private readonly Portale portale = new Portale();

        public PagesTests()
        {
            // Loose mode makes JS interop calls return default results instead of throwing when no
            // setup was planned for them.
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(
                new Dictionary<string, string> { ["EventiUrl"] = EventiUrl, ["FocusUrl"] = FocusUrl, ["EventiCredenziali"] = "USERNAME:PASSWORD" }).Build());
            // With false, disposing each transient HttpClient leaves the handler alive, so the one
            // Portale keeps answering and recording across clients.
            Services.AddTransient(sp => new HttpClient(portale, false));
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

        [Fact]
        public void ChangingAPickerLoadsTheEventsFromTheConfiguredAddress()
        {
            var cut = Render<FetchData>();
            Assert.Empty(cut.FindAll(".e-listview"));

            // Changing the second picker starts the load; WaitForElement is needed because the
            // list only appears once the asynchronous fetch completes.
            cut.FindAll("select")[1].Change("Lazio");

            cut.WaitForElement(".e-listview");
            var richiesta = Assert.Single(portale.Richieste);
            Assert.Equal(EventiUrl, richiesta.RequestUri.ToString());
            // The expected value keeps the lowercase scheme name basic, so the header must be
            // built with exactly that casing.
            Assert.Equal("basic VVNFUk5BTUU6UEFTU1dPUkQ=", richiesta.Headers.Authorization.ToString());
            // The third title checks that quotes escaped inside the double-encoded JSON survive
            // both decodings.
            Assert.Equal(new[] { "Primo convegno", "Secondo convegno", "Terzo \"convegno\"" }, cut.FindAll(".e-list-item-header").Select(e => e.TextContent));
            Assert.Equal(new[] { "Efficienza energetica", "Sicurezza", "Cantieri" }, cut.FindAll(".e-list-content").Select(e => e.TextContent));
            var immagine = Assert.Single(cut.FindAll("img"));
            // The first event's ~/ image path is expected resolved against the base URI; the other
            // two, with an empty or missing image, give no img.
            Assert.Equal(Services.GetRequiredService<NavigationManager>().BaseUri + "img/x.png", immagine.GetAttribute("src"));
        }

        [Fact]
        public async Task AFailedLoadReachesTheRendererAndAnEmptyOneListsNoEvents()
        {
            var cut = Render<FetchData>();

            // Stato and Eventi are read on every send, so changing them here changes the next
            // response.
            portale.Stato = HttpStatusCode.InternalServerError;
            portale.Eventi = "";
            // The 500 status surfaces as an HttpRequestException from ChangeAsync, and no list is
            // rendered.
            await Assert.ThrowsAsync<HttpRequestException>(() => cut.FindAll("select")[0].ChangeAsync(new ChangeEventArgs { Value = "2" }));
            Assert.Empty(cut.FindAll(".e-listview"));

            portale.Stato = HttpStatusCode.OK;
            // An empty data array still renders the list container, just with no items.
            portale.Eventi = JsonConvert.ToString("{\"data\":[]}");
            await cut.FindAll("select")[0].ChangeAsync(new ChangeEventArgs { Value = "3" });
            cut.WaitForElement(".e-listview");
            Assert.Empty(cut.FindAll(".e-list-item-header"));
        }

        [Fact]
        public void FocusFramesTheConfiguredAddress()
        {
            var cut = Render<Focus>();

            Assert.Equal(FocusUrl, cut.Find("iframe").GetAttribute("src"));
        }

        /// <summary>
        /// Answers as the portal's events API does, with one JSON string holding the events' JSON.
        /// </summary>
        private class Portale : HttpMessageHandler
        {
            public readonly List<HttpRequestMessage> Richieste = new List<HttpRequestMessage>();
            public HttpStatusCode Stato = HttpStatusCode.OK;
            /// <summary>
            /// JsonConvert.ToString wraps the events JSON in a quoted, escaped JSON string.
            /// </summary>
            public string Eventi = JsonConvert.ToString("{\"data\":[{\"idEvento\":1,\"DataInizio\":\"2027-02-10T09:30:00\",\"Titolo\":\"Primo convegno\",\"Sottotitolo\":\"Efficienza energetica\",\"Immagine\":\"~/img/x.png\"},"
                + "{\"idEvento\":2,\"DataInizio\":\"2027-03-04T14:00:00\",\"Titolo\":\"Secondo convegno\",\"Sottotitolo\":\"Sicurezza\",\"Immagine\":\"\"},"
                + "{\"idEvento\":3,\"DataInizio\":\"2027-04-21T10:00:00\",\"Titolo\":\"Terzo \\\"convegno\\\"\",\"Sottotitolo\":\"Cantieri\"}]}");

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Richieste.Add(request);
                // Every request gets the same status and the current Eventi text, whatever its
                // address.
                return Task.FromResult(new HttpResponseMessage(Stato) { Content = new StringContent(Eventi) });
            }
        }
    }
}
