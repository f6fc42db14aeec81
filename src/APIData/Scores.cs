/*
 * A player's kill, death, assist, creep and ward scores as the game reports them.
 */
namespace LeagueClientAPIAdapter.APIData
{
    public class Scores
    {
        public int kills { get; set; }
        public int deaths { get; set; }
        public int assists { get; set; }
        public int creepScore { get; set; }
        public double wardScore { get; set; }
    }
}
