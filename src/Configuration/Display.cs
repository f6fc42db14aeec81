/*
 * Turns a user formula into text by replacing each braced path with the value at that path in the
 * game data's JSON form.
 */
using LeagueClientAPIAdapter.APIData;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace LeagueClientAPIAdapter.Configuration
{
    public class Display
    {
        public int ID { get; set; }
        public string Formula { get; set; }

        //Fills each {path} of the formula, e.g. {allPlayers[0].scores.kills}, from the game data
        public string GetDisplay(AllGameData data)
        {
            // Default serialization keeps the declared names, so path segments must match them
            // exactly, case included.
            JsonElement root = JsonSerializer.SerializeToElement(data);
            return Regex.Replace(Formula ?? "", @"\{([^{}]+)\}", match =>
            {
                JsonElement element = root;
                // Brackets become dots, so a[0].b splits into a, 0 and b, and each segment steps
                // into an object property or an array index.
                foreach (string name in match.Groups[1].Value.Replace("[", ".").Replace("]", "").Split('.'))
                {
                    if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out JsonElement child))
                    {
                        element = child;
                    }
                    else if (element.ValueKind == JsonValueKind.Array && int.TryParse(name, out int index)
                        && index >= 0 && index < element.GetArrayLength())
                    {
                        element = element[index];
                    }
                    else
                    {
                        // An unknown name or an out-of-range index leaves the whole placeholder as
                        // written.
                        return match.Value;
                    }
                }
                // Strings come out unquoted; numbers and objects come out as raw JSON, e.g.
                // 1250.5.
                return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            });
        }
    }
}
