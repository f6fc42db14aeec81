/*
 * Models one game event, formats it as a console line and decides which configured triggers it
 * fires. A trigger fires when each of its filled fields equals the event's value, ignoring case;
 * empty trigger fields and a null KillStreak match anything. Killer and acer also match when the
 * trigger names the local champion and the event names the local summoner.
 */
using LeagueClientAPIAdapter.Configuration;

namespace LeagueClientAPIAdapter.APIData
{
    public class Event
    {
        public int EventID { get; set; }
        public string EventName { get; set; }
        public double EventTime { get; set; }
        public string KillerName { get; set; }
        public string VictimName { get; set; }
        public string TurretKilled { get; set; }
        public string InhibKilled { get; set; }
        public string DragonType { get; set; }
        public string Stolen { get; set; }
        public int KillStreak { get; set; }
        public string Acer { get; set; }
        public string AcingTeam { get; set; }

        public override string ToString()
        {
            // E.g. an EventTime of 16.2 gives "[00:16] DragonKill"; only non-empty fields follow,
            // each as " Name: Value".
            string line = $"[{TimeSpan.FromSeconds(EventTime):mm\\:ss}] {EventName}";
            // A kill streak of 0 becomes null, so it is left out like an empty string.
            var fields = new (string Name, string Value)[]
            {
                ("KillerName", KillerName), ("VictimName", VictimName), ("TurretKilled", TurretKilled),
                ("InhibKilled", InhibKilled), ("DragonType", DragonType), ("Stolen", Stolen),
                ("KillStreak", KillStreak > 0 ? KillStreak.ToString() : null), ("Acer", Acer), ("AcingTeam", AcingTeam)
            };
            foreach (var field in fields.Where(x => !string.IsNullOrEmpty(x.Value)))
            {
                line += $" {field.Name}: {field.Value}";
            }
            return line;
        }

        public List<Trigger> CheckTriggerHits(List<Trigger> triggers, string summonerName, string championName)
        {
            // From the tests: a Multikill by Alice with streak 2, where the local player is Alice
            // on Ahri, hits triggers named multikill, with KillStreak 2 and with killer Ahri, but
            // not killer Bob, streak 3 or Zed.
            return triggers.Where(x => Matches(x.EventName, EventName) && Matches(x.TurretKilled, TurretKilled)
                && Matches(x.InhibKilled, InhibKilled) && Matches(x.DragonType, DragonType) && Matches(x.Stolen, Stolen)
                && Matches(x.AcingTeam, AcingTeam) && (x.KillStreak == null || x.KillStreak == KillStreak)
                && MatchesPlayer(x.KillerName, KillerName, summonerName, championName)
                && MatchesPlayer(x.Acer, Acer, summonerName, championName)).ToList();
        }

        private static bool Matches(string wanted, string value)
        {
            return string.IsNullOrEmpty(wanted) || string.Equals(wanted, value, StringComparison.OrdinalIgnoreCase);
        }

        //A trigger may name the local player by the champion played
        private static bool MatchesPlayer(string wanted, string value, string summonerName, string championName)
        {
            return Matches(wanted, value)
                || (Matches(wanted, championName) && string.Equals(value, summonerName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
