/*
 * Configured rule matched against game events, plus the file to show when it fires.
 */
namespace LeagueClientAPIAdapter.Configuration
{
    public class Trigger
    {
        public int ID { get; set; }
        public string EventName { get; set; }
        public string KillerName { get; set; }
        public string TurretKilled { get; set; }
        public string InhibKilled { get; set; }
        public string DragonType { get; set; }
        public string Stolen { get; set; }
        /// <summary>
        /// Null means any streak; a number must equal the event's streak exactly.
        /// </summary>
        public int? KillStreak { get; set; }
        public string Acer { get; set; }
        public string AcingTeam { get; set; }
        public string File { get; set; }
        public bool IsVideo { get; set; }
        public int Duration { get; set; }
    }
}
