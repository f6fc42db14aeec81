/*
 * Game mode and elapsed game time read from the game data.
 */
namespace LeagueClientAPIAdapter.APIData
{
    public class GameData
    {
        public string gameMode { get; set; }
        public double gameTime { get; set; }
    }
}
