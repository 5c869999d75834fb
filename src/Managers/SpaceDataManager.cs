/*
 * Reads and writes one space's node in the Realtime Database through callbacks instead of tasks.
 * Each public method names a child path under spaces/<spaceID>. Download fetches that path and
 * turns its raw JSON into the wanted type with Json.NET, and Run awaits the work and then calls
 * onDone, or onError if the work threw. A missing node gives default: false for the flags, null
 * for poster data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase.Database;
using Newtonsoft.Json;
using Serializables;

namespace Managers
{
    public class SpaceDataManager
    {
        private DatabaseReference spaceReference;

        public SpaceDataManager(string spaceID)
        {
            spaceReference = FirebaseDatabase.DefaultInstance.GetReference("spaces/" + spaceID);
        }

        public void GetPostersShown(Action<bool> onDone, Action<string> onError)
        {
            Download("postersShown", onDone, onError);
        }

        public void GetDanceFloorShown(Action<bool> onDone, Action<string> onError)
        {
            Download("danceFloorShown", onDone, onError);
        }

        public void DownloadThisPosterData(string posterID, Action<PosterData> onDone, Action<string> onError)
        {
            Download("posters/" + posterID, onDone, onError);
        }

        public void DownloadAllPosterData(Action<Dictionary<string, PosterData>> onDone, Action<string> onError)
        {
            Download("posters", onDone, onError);
        }

        public void SetThisPosterData(string posterID, PosterData data, Action onDone, Action<string> onError)
        {
            // Writes the whole poster object at once, replacing what was stored under that id.
            Run(() => spaceReference.Child("posters/" + posterID).SetRawJsonValueAsync(JsonConvert.SerializeObject(data)), onDone, onError);
        }

        private void Download<T>(string path, Action<T> onDone, Action<string> onError)
        {
            // Both lambdas share this variable, which is how the value read inside the work
            // reaches onDone.
            T value = default;
            Run(async () =>
            {
                DataSnapshot snapshot = await spaceReference.Child(path).GetValueAsync();
                value = snapshot.Exists ? JsonConvert.DeserializeObject<T>(snapshot.GetRawJsonValue()) : default;
            }, () => onDone(value), onError);
        }

        /// <summary>
        /// Exceptions from the work never leave Run: onError gets the message and onDone is
        /// skipped, so JSON that fails to deserialize also ends in onError. Callers are not made to
        /// wait; when the awaited task is already complete, the callback runs before the calling
        /// method returns.
        /// </summary>
        private async void Run(Func<Task> work, Action onDone, Action<string> onError)
        {
            try
            {
                await work();
            }
            catch (Exception e)
            {
                onError(e.Message);
                return;
            }
            onDone();
        }
    }
}
