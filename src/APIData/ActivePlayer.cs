/*
 * Carries the active player's name, level and gold from the game data.
 */
namespace LeagueClientAPIAdapter.APIData
{
    public class ActivePlayer
    {
        public string summonerName { get; set; }
        public int level { get; set; }
        public double currentGold { get; set; }
    }
}
