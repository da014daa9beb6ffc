namespace Domain.BL.Preference
{
    /// <summary>
    /// Marks a class that PreferenceIO stores under the file name of its PreferenceAttribute.
    /// </summary>
    public interface IPreference<T> where T : IPreference<T>
    {
    }
}
