/*
 * One entry of the player list: name, champion, team, level, death state and scores, bound by
 * property name.
 */
namespace LeagueClientAPIAdapter.APIData
{
    public class Player
    {
        public string summonerName { get; set; }
        public string championName { get; set; }
        public string team { get; set; }
        public int level { get; set; }
        public bool isDead { get; set; }
        public Scores scores { get; set; }
    }
}
