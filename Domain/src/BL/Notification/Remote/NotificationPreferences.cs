/*
 * Stored push settings in the NotificationPreferences file. DeviceToken is the last token the
 * server accepted and stays null until then. EnabledRemote is true unless a saved file sets it to
 * false.
 */
namespace Domain.BL.Notification.Remote
{
    using Newtonsoft.Json;

    using Preference;

    [Preference("NotificationPreferences")]
    public class NotificationPreferences : IPreference<NotificationPreferences>
    {
        [JsonProperty("DeviceToken")]
        public string DeviceToken { get; set; }

        [JsonProperty("EnabledRemote")]
        public bool EnabledRemote
        {
            get; set;
        } = true;
    }
}
