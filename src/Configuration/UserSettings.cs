/*
 * Persists user settings as JSON in usersettings.json, relative to the working directory, and
 * hands out IDs shared by triggers and displays.
 */
using System.Text.Json;

namespace LeagueClientAPIAdapter.Configuration
{
    public class UserSettings
    {
        private const string SettingsFile = "usersettings.json";

        public bool Autostart { get; set; }
        public int Inverval { get; set; } = 1000;
        public List<Trigger> Triggers { get; set; } = new List<Trigger>();
        public List<Display> Displays { get; set; } = new List<Display>();

        public static UserSettings LoadSettings()
        {
            // A missing file yields defaults: Autostart off, Inverval 1000 and empty lists.
            if (!File.Exists(SettingsFile))
            {
                return new UserSettings();
            }
            return JsonSerializer.Deserialize<UserSettings>(File.ReadAllText(SettingsFile));
        }

        public void SaveSettings()
        {
            File.WriteAllText(SettingsFile, JsonSerializer.Serialize(this));
        }

        //Displays take their IDs from the same count, so no ID repeats across the two lists
        public int GetNewTriggerID()
        {
            // Largest ID across both lists plus one; with no entries, 0 + 1 gives 1, and with
            // trigger 1 present a new display gets 2.
            return Triggers.Select(x => x.ID).Concat(Displays.Select(x => x.ID)).DefaultIfEmpty(0).Max() + 1;
        }
    }
}
