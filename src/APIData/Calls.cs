/*
 * Fetches the full game data from the live client endpoint over one shared HttpClient, turning any
 * failure into an unsuccessful response instead of an exception.
 */
using System.Net.Http.Json;

namespace LeagueClientAPIAdapter.APIData
{
    public static class Calls
    {
        /// <summary>
        /// Read on every call, so assigning it, as Program and the tests do, redirects all later
        /// requests.
        /// </summary>
        public static string Address = "https://127.0.0.1:2999";

        //The game serves its API with its own self-signed certificate
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator
        });

        public static async Task<APIResponse<AllGameData>> GetAllGameData()
        {
            try
            {
                AllGameData result = await client.GetFromJsonAsync<AllGameData>(Address + "/liveclientdata/allgamedata");
                // A JSON body of null deserializes to null and counts as failure.
                return new APIResponse<AllGameData> { IsSuccess = result != null, Result = result };
            }
            catch (Exception)
            {
                //No game running, or no game data yet
                return new APIResponse<AllGameData> { IsSuccess = false };
            }
        }
    }
}
