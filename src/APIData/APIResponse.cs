/*
 * Wraps an API result with a flag telling whether the call produced one.
 */
namespace LeagueClientAPIAdapter.APIData
{
    public class APIResponse<T>
    {
        public bool IsSuccess { get; set; }
        public T Result { get; set; }
    }
}
