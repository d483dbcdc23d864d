// Stands in for the portal's web server on this machine: it answers the events API from eventi.json, as
// one JSON string holding the file's compact JSON, and serves the Focus page from focus_home_app.html.
using System.IO;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddCors();
var app = builder.Build();
app.UseCors(policy => policy.AllowAnyOrigin().AllowAnyHeader());

string InContentRoot(string name) => Path.Combine(app.Environment.ContentRootPath, name);

app.MapGet("/ws_portal/apiPortal/Eventi", () =>
{
    var eventi = JsonSerializer.Deserialize<JsonElement>(File.ReadAllText(InContentRoot("eventi.json")));
    return Results.Json(JsonSerializer.Serialize(eventi));
});
app.MapGet("/focus_home_app.aspx", () => Results.Text(File.ReadAllText(InContentRoot("focus_home_app.html")), "text/html"));

app.Run();
