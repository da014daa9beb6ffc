/*
 * Lets a preference save itself through PreferenceIO. The as-cast relies on the instance being T
 * itself, as with PopupShow : IPreference<PopupShow>. Failures go to ErrorHandler and are not
 * rethrown.
 */
namespace Domain.BL.Preference
{
    using System.Threading.Tasks;

    using Domain.BL.Error;

    public static class IPreferenceExtension
    {
        public static async Task SaveAsync<T>(this IPreference<T> preference) where T : class, IPreference<T>, new()
        {
            try
            {
                await PreferenceIO.Instance.SaveAsync(preference as T);
            }
            catch (System.Exception ex)
            {
                ErrorHandler.Handle(ex);
            }
        }
    }
}
