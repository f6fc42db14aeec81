/*
 * Drives the Live page against a local HTTP endpoint serving game.json, and unit-tests event
 * filtering and trigger matching. The page tests set Calls.Address and save their settings before
 * rendering the page.
 */
using Bunit;
using LeagueClientAPIAdapter.APIData;
using LeagueClientAPIAdapter.Configuration;
using LeagueClientAPIAdapter.Pages;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

//The tests share the settings file and Calls.Address
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LeagueClientAPIAdapter.Tests
{
    public class LiveTests : BunitContext
    {
        public LiveTests()
        {
            // xUnit builds a new instance per test, so every test starts without saved settings.
            File.Delete("usersettings.json");
        }

        [Fact]
        public async Task StartPollsTheGameIntoConsoleDisplaysAndTrigger()
        {
            var game = WebApplication.Create();
            // Port 0 lets the system pick a free port; the bound address is read back after
            // StartAsync.
            game.Urls.Add("http://127.0.0.1:0");
            game.MapGet("/liveclientdata/allgamedata", () => Results.Text(File.ReadAllText("game.json"), "application/json"));
            await game.StartAsync();
            Calls.Address = game.Urls.First();
            var settings = new UserSettings { Inverval = 100 };
            // The trigger names the champion Ahri while the event's killer is Alice, so the
            // expected image depends on MatchesPlayer's champion rule.
            settings.Triggers.Add(new Trigger { ID = 1, EventName = "dragonkill", KillerName = "Ahri", File = "dragon.png", Duration = 10000 });
            settings.Displays.Add(new Display { ID = 2, Formula = "Gold: {activePlayer.currentGold}" });
            settings.SaveSettings();

            var live = Render<Live>();
            live.Find("button").Click();
            Assert.Equal("Stop", live.Find("button").TextContent);
            live.WaitForAssertion(() =>
            {
                string console = live.Find("textarea").GetAttribute("value");
                // Event times of 9 and 16 seconds format as [00:09] and [00:16]; fields absent
                // from an event are omitted from its line.
                Assert.Contains("[00:09] ChampionKill KillerName: Alice VictimName: Bob", console);
                Assert.Contains("[00:16] DragonKill KillerName: Alice DragonType: Fire Stolen: False", console);
                Assert.Equal("Gold: 1250.5", live.Find("td.display").TextContent);
                Assert.Equal("triggerfiles/dragon.png", live.Find("img").GetAttribute("src"));
            }, TimeSpan.FromSeconds(5));
            live.Find("button").Click();
            await game.StopAsync();
        }

        [Fact]
        public void AutostartPollsOnOpeningAndNoGameBreaksNothing()
        {
            // Nothing is expected to answer here, so every poll fails and yields an unsuccessful
            // response.
            Calls.Address = "http://localhost:1";
            new UserSettings { Autostart = true, Inverval = 100 }.SaveSettings();

            var live = Render<Live>();
            // Autostart alone switches the button to Stop, with no click.
            Assert.Equal("Stop", live.Find("button").TextContent);
            // The test expects failed polls to raise the interval from 100 to 10000 while the
            // console stays empty.
            live.WaitForAssertion(() => Assert.Equal(10000, live.Instance.settings.Inverval), TimeSpan.FromSeconds(5));
            Assert.Empty(live.Find("textarea").GetAttribute("value"));
            live.Find("button").Click();
        }

        [Fact]
        public void GetNewEventsKeepsUnseenEventsInOrder()
        {
            var events = new Events { _Events = { new Event { EventID = 0 }, new Event { EventID = 1 }, new Event { EventID = 2 } } };

            var newEvents = events.GetNewEvents(new List<Event> { new Event { EventID = 1 } });

            // ID 1 was seen before; 0 and 2 keep their original order.
            Assert.Equal(new[] { 0, 2 }, newEvents.Select(x => x.EventID));
        }

        [Fact]
        public void CheckTriggerHitsNeedsEveryFilledField()
        {
            var multikill = new Event { EventName = "Multikill", KillerName = "Alice", KillStreak = 2 };
            var triggers = new List<Trigger>
            {
                new Trigger { ID = 1, EventName = "multikill" },
                new Trigger { ID = 2, EventName = "Multikill", KillerName = "Bob" },
                new Trigger { ID = 3, KillStreak = 2 },
                new Trigger { ID = 4, KillStreak = 3 },
                new Trigger { ID = 5, KillerName = "Ahri" },
                new Trigger { ID = 6, KillerName = "Zed" },
            };

            // 1 matches ignoring case, 3 by streak and 5 through champion Ahri for summoner Alice;
            // 2, 4 and 6 each fail on one field.
            Assert.Equal(new[] { 1, 3, 5 }, multikill.CheckTriggerHits(triggers, "Alice", "Ahri").Select(x => x.ID));
        }
    }
}
