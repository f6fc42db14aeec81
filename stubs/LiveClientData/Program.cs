// Stand-in for the League of Legends Live Client Data API, which the running game serves itself.
// It answers GET /liveclientdata/allgamedata with the game file named as its first argument, read afresh
// at each request, and listens where --urls says.
string gameFile = args[0];
var app = WebApplication.CreateBuilder(args.Skip(1).ToArray()).Build();
app.MapGet("/liveclientdata/allgamedata", () => Results.Text(File.ReadAllText(gameFile), "application/json"));
app.Run();
