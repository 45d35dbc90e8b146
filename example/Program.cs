using Example.Components;
using Syncfusion.Blazor;

var builder = WebApplication.CreateBuilder(args);
// A PDF export sends the map's PNG from the browser: more than SignalR's 32 KB default.
builder.Services.AddRazorComponents().AddInteractiveServerComponents()
    .AddHubOptions(options => options.MaximumReceiveMessageSize = 10 * 1024 * 1024);
builder.Services.AddScoped<SyncfusionService>();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
