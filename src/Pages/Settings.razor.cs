/*
 * Backs a settings page that edits the trigger and display lists in a UserSettings object loaded
 * per component instance, and stores uploaded files under wwwroot/triggerfiles. The newTrigger and
 * newDisplay fields hold the item being edited: the Edit methods point them at a stored item, and
 * the Create methods either give an item whose ID is 0 a new ID or replace the stored item with
 * the same ID, then reset the field and call SaveSettings. Selecting files copies them to disk and
 * then re-renders twice while toggling clearInputFile.
 */
using LeagueClientAPIAdapter.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;

namespace LeagueClientAPIAdapter.Pages
{
    [Route("/settings")]
    public partial class Settings
    {
        public UserSettings settings = UserSettings.LoadSettings();
        /// <summary>
        /// An ID of 0 marks a trigger that has not been stored yet.
        /// </summary>
        public Trigger newTrigger = new Trigger();
        public Display newDisplay = new Display();
        public IReadOnlyList<IBrowserFile> selectedFiles = new List<IBrowserFile>();

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        public void CreateNewTrigger()
        {
            bool isNew = true;
            if (newTrigger.ID == 0)
            {
                isNew = true;
                //A new trigger
                newTrigger.ID = settings.GetNewTriggerID();
            }
            else
            {
                isNew = false;
            }

            // A kill streak of 0 is stored as null.
            if (newTrigger.KillStreak == 0)
            {
                newTrigger.KillStreak = null;
            }

            if (!isNew)
            {
                // First throws if no stored trigger has this ID, and the replaced trigger is
                // re-added at the end of the list.
                settings.Triggers.Remove(settings.Triggers.Where(x => x.ID == newTrigger.ID).First());
            }
            settings.Triggers.Add(newTrigger);
            // Resetting gives the form a blank trigger with ID 0, so the next save counts as new.
            newTrigger = new Trigger();

            settings.SaveSettings();

        }

        public bool clearInputFile = false;

        public async void SelectFilesForUpload(InputFileChangeEventArgs e)
        {
            // Accepts at most ten files.
            selectedFiles = e.GetMultipleFiles(10);
            // UploadFiles is not awaited, so clearing starts once the upload reaches its first
            // pending await.
            UploadFiles();
            ClearInputFile();
        }

        private void ClearInputFile()
        {
            // Rendering once with the flag set and once cleared lets markup bound to
            // clearInputFile see both states.
            clearInputFile = true;
            StateHasChanged();
            clearInputFile = false;
            StateHasChanged();
        }

        public async void UploadFiles()
        {
            if (!Directory.Exists("wwwroot/triggerfiles"))
            {
                Directory.CreateDirectory("wwwroot/triggerfiles");
            }

            foreach (var file in selectedFiles)
            {
                string baseDirectory = Path.GetFullPath("wwwroot/triggerfiles");
                // Keeps only the last path segment of the client-supplied name, and names that
                // reduce to empty are skipped.
                string fileName = Path.GetFileName(file.Name);
                if (string.IsNullOrEmpty(fileName))
                {
                    continue;
                }
                string destinationFilePath = Path.GetFullPath(Path.Combine(baseDirectory, fileName));
                // The resolved path must lie inside the base directory; for example a name of ".."
                // resolves to wwwroot itself and is skipped.
                if (!destinationFilePath.StartsWith(baseDirectory + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                var browserFileStream = file.OpenReadStream(maxAllowedSize: 10000000000000);
                if (!Directory.Exists("wwwroot/triggerfiles"))
                {
                    Directory.CreateDirectory("wwwroot/triggerfiles");
                }
                // File.Create overwrites an existing file of the same name.
                var fileStream = File.Create(destinationFilePath);
                await browserFileStream.CopyToAsync(fileStream);
                browserFileStream.Close();
                fileStream.Close();

                // The alert appears once per copied file.
                await JsRuntime.InvokeVoidAsync("alert", "Files uploaded!");
            }
            selectedFiles = new List<IBrowserFile>();
        }

        public void CreateNewDisplay()
        {
            bool isNew = true;
            if (newDisplay.ID == 0)
            {
                isNew = true;
                //A new display
                newDisplay.ID = settings.GetNewTriggerID();
            }
            else
            {
                isNew = false;
            }

            if (!isNew)
            {
                settings.Displays.Remove(settings.Displays.Where(x => x.ID == newDisplay.ID).First());
            }
            settings.Displays.Add(newDisplay);
            newDisplay = new Display();

            settings.SaveSettings();

        }

        public void SaveInterval()
        {
            settings.SaveSettings();
        }

        public void DeleteTrigger(Trigger delTrigger)
        {
            foreach(Trigger trigger in settings.Triggers)
            {
                if(trigger.ID == delTrigger.ID)
                {
                    // Returning right after Remove ends the foreach before it would resume over
                    // the changed list, and only the first match is removed.
                    settings.Triggers.Remove(trigger);
                    settings.SaveSettings();
                    return;
                }
            }
        }
        public void EditTrigger(Trigger editTrigger)
        {
            // This assigns the stored object itself, so form edits change it in place before
            // CreateNewTrigger saves.
            newTrigger = editTrigger;
        }

        public void DeleteDisplay(Display delDisplay)
        {
            foreach (Display display in settings.Displays)
            {
                if (display.ID == delDisplay.ID)
                {
                    settings.Displays.Remove(display);
                    settings.SaveSettings();
                    return;
                }
            }
        }
        public void EditDisplay(Display editDisplay)
        {
            // As with triggers, edits apply to the stored display object itself.
            newDisplay = editDisplay;
        }
    }
}
