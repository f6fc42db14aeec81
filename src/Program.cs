/*
 * Hosts the Razor component app with interactive server rendering, pointing game data calls at the
 * LiveClientData setting when one is configured.
 */
using LeagueClientAPIAdapter;
using LeagueClientAPIAdapter.APIData;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
Calls.Address = builder.Configuration["LiveClientData"] ?? Calls.Address;

var app = builder.Build();
app.UseStaticFiles();
app.UseAntiforgery();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
