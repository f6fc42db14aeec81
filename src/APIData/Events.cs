/*
 * Holds the event list, bound to the JSON key Events, and picks the events whose IDs are not among
 * previously seen events.
 */
using System.Text.Json.Serialization;

namespace LeagueClientAPIAdapter.APIData
{
    public class Events
    {
        [JsonPropertyName("Events")]
        public List<Event> _Events { get; set; } = new List<Event>();

        public List<Event> GetNewEvents(List<Event> oldEvents)
        {
            return _Events.Where(x => !oldEvents.Any(old => old.EventID == x.EventID)).ToList();
        }
    }
}
