/*
 * Exercises the Settings page through bUnit and checks each result by reloading usersettings.json
 * or by reading the uploaded file from disk. A shared helper walks through adding, editing and
 * deleting a row in one of the page's tables, and a theory checks Display.GetDisplay against
 * game.json.
 */
using AngleSharp.Dom;
using Bunit;
using LeagueClientAPIAdapter.APIData;
using LeagueClientAPIAdapter.Configuration;
using LeagueClientAPIAdapter.Pages;
using Microsoft.AspNetCore.Components.Forms;
using System.Text.Json;

namespace LeagueClientAPIAdapter.Tests
{
    public class SettingsTests : BunitContext
    {
        public SettingsTests()
        {
            File.Delete("usersettings.json");
            // Loose mode lets JavaScript calls such as alert return defaults instead of failing
            // the render.
            JSInterop.Mode = JSRuntimeMode.Loose;
        }

        [Fact]
        public void IntervalAndAutostartAreSaved()
        {
            var page = Render<Settings>();
            page.Find("input[type=checkbox]").Change(true);
            page.Find("input[type=number]").Change("500");
            page.Find("button").Click();

            var saved = UserSettings.LoadSettings();
            Assert.True(saved.Autostart);
            Assert.Equal(500, saved.Inverval);
        }

        [Fact]
        public void UploadedFileLandsInTriggerFiles()
        {
            var page = Render<Settings>();
            page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("picture", "dragon.png"));

            // Waiting for the alert gives the upload time to finish before the file is read.
            page.WaitForAssertion(() => JSInterop.VerifyInvoke("alert"));
            Assert.Equal("picture", File.ReadAllText("wwwroot/triggerfiles/dragon.png"));
        }

        [Fact]
        public void TriggerIsAddedEditedAndDeleted()
        {
            AddEditDelete(0, 0, "1", x => x.Triggers.Select(t => t.ID + t.EventName));
        }

        [Fact]
        public void DisplayIsAddedEditedAndDeletedWithAnIDApartFromTheTriggers()
        {
            // A saved trigger with ID 1 makes the new display take ID 2.
            new UserSettings { Triggers = { new Trigger { ID = 1 } } }.SaveSettings();
            AddEditDelete(1, 9, "2", x => x.Displays.Select(d => d.ID + d.Formula));
            Assert.Single(UserSettings.LoadSettings().Triggers);
        }

        /// <summary>
        /// table picks the page table holding the buttons, input picks the text box by position and
        /// id is the expected ID; saved maps each entry to its ID followed by its text.
        /// </summary>
        private void AddEditDelete(int table, int input, string id, Func<UserSettings, IEnumerable<string>> saved)
        {
            var page = Render<Settings>();
            IElement Input() => page.FindAll("input[type=text]")[input];
            // Takes the last button with the given label inside the chosen table.
            void Click(string button) => page.FindAll("table")[table].QuerySelectorAll("button").Last(x => x.TextContent == button).Click();

            Input().Change("first");
            Click("Save");
            // Each step reloads the file, so the assertions see what was actually written.
            Assert.Equal(new[] { id + "first" }, saved(UserSettings.LoadSettings()));
            Click("Edit");
            Input().Change("second");
            Click("Save");
            Assert.Equal(new[] { id + "second" }, saved(UserSettings.LoadSettings()));
            Click("Delete");
            Assert.Empty(saved(UserSettings.LoadSettings()));
        }

        [Theory]
        [InlineData("Gold: {activePlayer.currentGold} <b>{allPlayers[0].championName}</b> {allPlayers[0].scores.kills}/{allPlayers[0].scores.deaths}", "Gold: 1250.5 <b>Ahri</b> 3/0")]
        [InlineData("{activePlayer.nothing} {allPlayers[2].level}", "{activePlayer.nothing} {allPlayers[2].level}")]
        [InlineData(null, "")]
        public void GetDisplayFillsPathsFromTheGameData(string formula, string expected)
        {
            var data = JsonSerializer.Deserialize<AllGameData>(File.ReadAllText("game.json"));

            Assert.Equal(expected, new Display { Formula = formula }.GetDisplay(data));
        }
    }
}
