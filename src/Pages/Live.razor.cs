/*
 * Polls the game client's all-game-data call on a timer and turns each result into a prepended
 * event log, a block of display text and timed trigger overlays for the /live page.
 * ToggleStartStop creates or disposes the timer, and each tick runs GetAPIData first because
 * FillConsole and GetHitTriggers read the data and newEvents fields it refreshes.
 */
using LeagueClientAPIAdapter.APIData;
using LeagueClientAPIAdapter.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace LeagueClientAPIAdapter.Pages
{
    [Route("/live")]
    public partial class Live : ComponentBase
    {
        public UserSettings settings = UserSettings.LoadSettings();
        /// <summary>
        /// Button label: "Stop" while the timer runs, "Start" when it is null.
        /// </summary>
        private string ToggleState = "Start";

        public Timer timer;
        private string CurrentTriggerPicture = "";
        private bool TriggerFileIsVideo = false;
        public string ContentConsole = "";
        /// <summary>
        /// Either "block" or "none", used to show or hide the trigger overlay.
        /// </summary>
        public string DisplaySource = "none";
        public string DisplayContent = "";
        private APIResponse<AllGameData> data;
        List<Event> newEvents = new List<Event>();
        /// <summary>
        /// Holds the full event list from the last successful poll, so the next poll can tell which
        /// events are new.
        /// </summary>
        List<Event> oldEvents = new List<Event>();

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            if (settings.Autostart) ToggleStartStop();

        }

        public void VideoEnd(EventArgs e)
        {
            DisplaySource = "none";
            CurrentTriggerPicture = "";
        }



        private void ToggleStartStop()
        {
            if (timer == null)
            {
                ToggleState = "Stop";
                // Due time 0 fires the first poll at once; the period is read from settings only
                // here, when the timer is created.
                timer = new Timer(async stateInfo =>
                {
                    await GetAPIData();
                    if (data.IsSuccess)
                    {
                        FillConsole();
                        GetHitTriggers();
                    }
                    // The callback runs off the renderer's context, so the re-render is marshalled
                    // through InvokeAsync.
                    await InvokeAsync(StateHasChanged);
                }, new AutoResetEvent(false), 0, settings.Inverval);
            }
            else
            {
                ToggleState = "Start";
                timer.Dispose();
                timer = null;

            }

        }

        private async Task GetAPIData()
        {
            data = await Calls.GetAllGameData();
            if (data.IsSuccess)
            {
                newEvents = data.Result.events.GetNewEvents(oldEvents);
                oldEvents = data.Result.events._Events;
            }
            else
            {
                settings.Inverval = 10000;
            }
            // Runs after a failed poll too, which clears the display text.
            GetDisplays();

        }

        private void FillConsole()
        {
            List<Event> inverseEvents = newEvents.ToList();
            // Reversing before prepending keeps the batch in its original order on top: for new
            // events A, B, C the log begins "A, B, C", followed by the older text.
            inverseEvents.Reverse();
            foreach(Event gameEvent in inverseEvents)
            {
                ContentConsole = gameEvent.ToString() + "\r\n" + ContentConsole;
            }
        }

        private async void GetDisplays()
        {
            DisplayContent = "";
            foreach (Display display in settings.Displays)
            {
                if (data.IsSuccess) //Only add if game is running/display-able data is available
                {
                    DisplayContent += (display.GetDisplay(data.Result) + "<br/>");
                }
             
            }
        }

        private async void GetHitTriggers()
        {
            foreach(Event evt in newEvents)
            {
                // With gameTime 300, an event at 285 passes and one at 275 is skipped.
                if (evt.EventTime > (data.Result.gameData.gameTime - 20)) //make sure no events of super old games are displayed ;)
                {
                    // First throws if no player's summonerName matches the active player's.
                    Player localPlayer = data.Result.allPlayers.Where(x => x.summonerName == data.Result.activePlayer.summonerName).First();
                    List<Trigger> hits = evt.CheckTriggerHits(settings.Triggers, data.Result.activePlayer.summonerName, localPlayer.championName);
                    foreach (Trigger trigger in hits)
                    {
                        DisplaySource = "block";
                        CurrentTriggerPicture = "triggerfiles/" + trigger.File;
                        TriggerFileIsVideo = trigger.IsVideo;
                        // Hits play one after another, each shown for its Duration; the tick does
                        // not wait for them, because this async void method is not awaited.
                        await Task.Delay(trigger.Duration).ConfigureAwait(false);
                        DisplaySource = "none";
                        CurrentTriggerPicture = "";
                    }
                }
            }
        }

    }
}
