/*
 * Root of the game data JSON, binding the active player, all players, events and game info.
 */
namespace LeagueClientAPIAdapter.APIData
{
    public class AllGameData
    {
        public ActivePlayer activePlayer { get; set; }
        public List<Player> allPlayers { get; set; }
        public Events events { get; set; }
        public GameData gameData { get; set; }
    }
}
