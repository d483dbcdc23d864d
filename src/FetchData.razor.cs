/*
 * Renders a page with two drop-down lists and, whenever either selection changes, loads events
 * from the configured EventiUrl address and shows them in a Syncfusion list. OnInitializedAsync
 * fills the topic options and adds a basic-authentication header to the shared injected
 * HttpClient, so it must run before OnChange sends any request. BuildRenderTree reads argomenti
 * and regioni for the two selects and draws the event list only once risultato is set. Both
 * selects call OnChange, which downloads and decodes the events, stores them in risultato and asks
 * for a new render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using Blazored.LocalStorage;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Lists;

namespace Progettto1.Pages
{
    [Route("/fetchdata")]
    public class FetchData : ComponentBase
    {
        /// <summary>
        /// One option of the first select: Code becomes the option's value attribute and Name its
        /// visible text.
        /// </summary>
        public class Argomento
        {
            public string Name { get; set; }
            public string Code { get; set; }
        }
        private Argomento argomento;
        private string Regione;
        /// <summary>
        /// Built in OnInitializedAsync; BuildRenderTree enumerates it without a null check, so it
        /// has to be filled before the first render.
        /// </summary>
        private List<Argomento> argomenti;
        /// <summary>
        /// Each entry is both the value and the text of an option in the second select; with no
        /// option marked selected, the browser shows the first entry.
        /// </summary>
        private readonly string[] regioni = new[] { "Tutte le regioni", "Abruzzo", "Basilicata", "Calabria", "Campania", "Emilia Romagna", "Friuli Venezia Giulia", "Lazio", "Liguria", "Lombardia", "Marche", "Molise", "Piemonte", "Puglia", "Sardegna", "Sicilia", "Toscana", "Trentino Alto Adige", "Umbria", "Valle d´Aosta", "Veneto", "Webinar" };
        /// <summary>
        /// Used only to turn each event's image path into an absolute URI inside the list template.
        /// </summary>
        [Inject]
        NavigationManager UriHelper { get; set; }

        [Inject]
        private ILocalStorageService LocalStore { get; set; }

        /// <summary>
        /// The instance whose default headers OnInitializedAsync changes; OnChange sends its
        /// request through it.
        /// </summary>
        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        private IConfiguration Configuration { get; set; }
        private string Esito;

        /// <summary>
        /// Stays null until an OnChange call decodes a response, and BuildRenderTree draws the list
        /// only when it is non-null.
        /// </summary>
        private Evento risultato;
        /// <summary>
        /// Newtonsoft matches JSON keys to these property names regardless of case. Keys absent
        /// from the payload leave the default values, e.g. a missing Immagine stays null.
        /// </summary>
        public class SingoloEvento
        {
            /// <summary>
            /// Named by string as the list's Id field, so renaming this property also requires
            /// changing that string.
            /// </summary>
            public int idEvento { get; set; }
            public string passato { get; set; }

            /// <summary>
            /// The only date-typed member, so a value that cannot be read as a date fails the whole
            /// deserialization, while DataFine and data stay as plain text.
            /// </summary>
            public DateTime DataInizio { get; set; }
            public string data { get; set; }
            public string DataFine { get; set; }

            public string Color { get; set; }

            public bool Chiuso { get; set; }

            public string CodiceStorico { get; set; }

            public string Tipo { get; set; }
            /// <summary>
            /// The template drops its first character before making it absolute, so it is expected
            /// to begin with one character before a relative path, such as a leading slash.
            /// </summary>
            public string Immagine { get; set; }

            public string LuogoHTML { get; set; }

            public string idStorico { get; set; }

            public bool Mostra { get; set; }

            public bool RegistrazioneDisponibile { get; set; }

            /// <summary>
            /// Named by string as the list's Text field, and the first event's value is copied into
            /// Esito.
            /// </summary>
            public string Oggetto { get; set; }

            public string oggettoStaff { get; set; }

            public string OraEvento { get; set; }

            public bool isEnea { get; set; }

            public string OggettoInvito { get; set; }

            public string Location { get; set; }

            public string Patrocinio { get; set; }

            public string LinkMappa { get; set; }

            public String Sottotitolo { get; set; }

            public string Titolo { get; set; }

            public string slide { get; set; }

            public string LinkSlide { get; set; }

            public int NumeroIscritti { get; set; }
            public string regione { get; set; }
            public string provincia { get; set; }
            public string AreaTematica { get; set; }
            public string webinarlink { get; set; }
            public string webinarid { get; set; }
            public string webinarpassword { get; set; }

            public string relatori { get; set; }
            public string introduzione { get; set; }
            public string descrizione { get; set; }
            public string programma { get; set; }
            public string customprogramma { get; set; }
            public string relatori2 { get; set; }
            public string loghi { get; set; }


        }
        /// <summary>
        /// Matches a JSON object whose data key holds the array of events.
        /// </summary>
        public class Evento
        {
            public SingoloEvento[] data { get; set; }
        }

        /// <summary>
        /// Sequence numbers are fixed literals tied to each call's position, so every loop
        /// iteration reuses the same numbers, as Blazor's diffing expects; a new call needs its own
        /// unused number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-xs-12 col-sm-12 col-lg-12 col-md-12");
            builder.OpenElement(6, "select");
            builder.AddAttribute(7, "name", "test");
            // Both selects send their change events to this same handler.
            builder.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
            foreach (var voce in argomenti)
            {
                builder.OpenElement(9, "option");
                builder.AddAttribute(10, "value", voce.Code);
                builder.AddContent(11, voce.Name);
                builder.CloseElement();
            }
            // Closes, in order, the select, the column div and the row div.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-xs-12 col-sm-12 col-lg-12 col-md-12");
            builder.OpenElement(16, "select");
            builder.AddAttribute(17, "name", "test");
            builder.AddAttribute(18, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
            foreach (var nomeRegione in regioni)
            {
                builder.OpenElement(19, "option");
                builder.AddAttribute(20, "value", nomeRegione);
                builder.AddContent(21, nomeRegione);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Until an event load succeeds, only the two selects and the style block are rendered.
            if (risultato != null)
            {
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "col-lg-12 control-section");
                builder.OpenComponent<SfListView<SingoloEvento>>(24);
                // The array is handed over as is, so the list shows events in the order the
                // service returned them.
                builder.AddAttribute(25, "DataSource", risultato.data);
                builder.AddAttribute(26, "ShowHeader", true);
                builder.AddAttribute(27, "HeaderTitle", "Eventi");
                builder.AddAttribute(28, "CssClass", "e-list-template listview-template");
                // The child content carries both the field mapping and the per-item template.
                builder.AddAttribute(29, "ChildContent", (RenderFragment)(listBuilder =>
                {
                    listBuilder.OpenComponent<ListViewFieldSettings>(30);
                    listBuilder.AddAttribute(31, "Id", "idEvento");
                    listBuilder.AddAttribute(32, "Text", "Oggetto");
                    listBuilder.CloseComponent();

                    listBuilder.OpenComponent<ListViewTemplates<SingoloEvento>>(33);
                    // Runs once per event, with context being that event.
                    listBuilder.AddAttribute(34, "Template", (RenderFragment<SingoloEvento>)(context => itemBuilder =>
                    {
                        itemBuilder.OpenElement(35, "div");
                        itemBuilder.AddAttribute(36, "class", "clearfix desc e-list-wrapper e-list-multi-line e-list-avatar");

                        itemBuilder.OpenElement(37, "div");
                        itemBuilder.AddAttribute(38, "class", "timeStamp");
                        itemBuilder.OpenElement(39, "b");
                        // The date is rendered through its text conversion, using the current
                        // culture's default format.
                        itemBuilder.AddContent(40, context.DataInizio);
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();

                        // The image is added only when a path is present, so an event without an
                        // image shows no img element.
                        if (!string.IsNullOrEmpty(context.Immagine))
                        {
                            itemBuilder.OpenElement(41, "img");
                            itemBuilder.AddAttribute(42, "class", "e-avatar");
                            // Substring(1) turns "/img/a.png" into "img/a.png", and ToAbsoluteUri
                            // resolves it against the app's base URI, so under a base path ending
                            // in app/ it becomes app/img/a.png.
                            itemBuilder.AddAttribute(43, "src", UriHelper.ToAbsoluteUri(context.Immagine.Substring(1)));
                            itemBuilder.CloseElement();
                        }

                        itemBuilder.OpenElement(44, "span");
                        itemBuilder.AddAttribute(45, "class", "e-list-item-header");
                        itemBuilder.AddContent(46, context.Titolo);
                        // AddMarkupContent inserts the br tag as markup, while AddContent escapes
                        // what it is given.
                        itemBuilder.AddMarkupContent(47, "<br>");
                        itemBuilder.CloseElement();

                        itemBuilder.OpenElement(48, "span");
                        itemBuilder.AddAttribute(49, "class", "e-list-content e-text-overflow");
                        itemBuilder.AddContent(50, context.Sottotitolo);
                        itemBuilder.AddMarkupContent(51, "<br><br>");
                        itemBuilder.CloseElement();

                        itemBuilder.CloseElement();
                    }));
                    listBuilder.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Closes the container div opened with sequence 0, which encloses both rows and the
            // list.
            builder.CloseElement();

            // The style block is emitted after the container, as raw markup on each render.
            builder.AddMarkupContent(52, @"<style>
        /* ListView position alignment */
        .ui-list.e-listview {
            margin: auto;
            max-width: 325px;
            line-height: initial;
            border: 1px solid lightgray;
        }
            /* ListView header alignment */
            .ui-list.e-listview .e-list-header {
                height: 50px
            }

                .ui-list.e-listview .e-list-header .e-text {
                    line-height: 18px
                }
            /* ListView template customization */
            .ui-list.e-listview #showUI {
                display: flex;
            }

            .ui-list.e-listview #hideUI {
                display: none;
            }

            .ui-list.e-listview .e-list-item {
                padding: 3px 0;
            }

            .ui-list.e-listview [icon=""R""] {
                background: lightgrey;
            }

            .ui-list.e-listview [icon=""M""] {
                background: pink;
            }

            .ui-list.e-listview [icon=""A""] {
                background: lightgreen;
            }

            .ui-list.e-listview [icon=""S""] {
                background: lightskyblue;
            }

            .ui-list.e-listview [icon=""J""] {
                background: orange;
            }

            .ui-list.e-listview [icon=""N""] {
                background: lightblue;
            }
        /* ListView theme customization */
        .highcontrast .ui-list.e-listview .e-list-item,
        .highcontrast .ui-list.e-listview .e-list-header {
            background: rgb(0, 0, 0);
        }

            .highcontrast .ui-list.e-listview .e-list-item.e-active {
                background: #ffd939;
                color: #000000;
            }
    </style>");
        }

        /// <summary>
        /// Contains no await, so it finishes before the first render and argomenti is ready for
        /// BuildRenderTree.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Codes run from "1" to "4", with "1" meaning all topics.
            argomenti = new List<Argomento>()
        {new Argomento()
        {Name = "Tutti gli argomenti", Code = "1"},
        new Argomento(){Name = "Efficienza energetica", Code = "2"},
        new Argomento(){Name = "Strutture e sismica", Code = "3"},
        new Argomento(){Name = "Sicurezza nei cantieri", Code = "4"}

        };
            // This adds to the default headers of the injected client instance, so every later
            // request sent through that instance carries this header: the EventiCredenziali setting's
            // user:password pair in base64, as basic authentication requires.
            Http.DefaultRequestHeaders.Add("Authorization", "basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Configuration["EventiCredenziali"])));
        }

       /// <summary>
       /// The renderer awaits the returned task, so a failed load reaches it instead of ending the app.
       /// </summary>
       public async Task OnChange(ChangeEventArgs e)
        {
            string email = await LocalStore.GetItemAsync<string>("Email");
            // Where EventiUrl appends the service URL to a relay host's path, the relay forwards the
            // request and the browser reads the relay's response.
            var returnMessage = await Http
    .GetAsync(Configuration["EventiUrl"]);
            // A status outside 2xx throws here, so risultato keeps its previous value and the list
            // does not change.
            returnMessage.EnsureSuccessStatusCode();
            var returnString = await returnMessage.Content.ReadAsStringAsync();


            // The body arrives as a JSON string holding the events' JSON, e.g. "{\"data\":[]}" in quotes:
            // it is read as a string first, then that string as the events.
            risultato = JsonConvert.DeserializeObject<Evento>(JsonConvert.DeserializeObject<string>(returnString));
            // A missing data array throws here, before StateHasChanged runs.
            Esito = risultato.data.Length > 0 ? risultato.data[0].Oggetto : null;
            // Requests a render so the list picks up the new risultato.
            StateHasChanged();


        }
    }
}
