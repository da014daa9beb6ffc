/*
 * Process-wide store for loaded preferences and startup results, reached through static members
 * that wrap one instance. LoadPreferenceAsync fills the player, setting and user option, and
 * Refresh resets them. SavePlayDataAsync replaces the player ID and the setting and writes both.
 * Notification and service-check preferences are loaded on first request and then cached. Their
 * save methods update the cache only after the write succeeds. The user option is saved each time
 * Resolver raises Sleep.
 */
using System;
using System.Threading.Tasks;
using Domain.BL.AppliVersion;
using Domain.BL.Game;
using Domain.BL.Member;
using Domain.BL.Notice;
using Domain.BL.Notification.Remote;
using Domain.BL.Preference;
using Domain.BL.Recovery;
using Domain.BL.Ad;
using Domain.BL.ServiceCheck;
using Domain.BL.User;

namespace Domain
{
    public class GameRegistry
    {
        /// <summary>
        /// Built when the type is first initialized, so the Sleep subscription in the constructor
        /// is made once.
        /// </summary>
        public static readonly GameRegistry Instance = new GameRegistry();

        private GameRegistry()
        {
            // Saves whichever user option is current when Sleep fires, so an option replaced by
            // Refresh or a reload is the one written.
            Resolver.Sleep += (s, e) => { SaveUserOption(); };
        }

        private GameSetting setting;
        private VersionUpdater versionUpdater;
        private PopupList popupList;
        private NotificationPreferences notificationPreferences;
        private ServiceCheckPreference serviceCheckPreference;

        /// <summary>
        /// Defaults used until LoadPreferenceAsync replaces them; setting has no default and stays
        /// null until it is loaded or saved.
        /// </summary>
        private User player = new User();
        private UserOption userOption = new UserOption();
        private RecoveryData recoveryData = new RecoveryData();

        public static async Task LoadPreferenceAsync()
        {
            Instance.player = await PreferenceIO.Instance.ResolveOrNewIfNotExist<User>();

            // Unlike the player and the user option, setting is read without a new-object
            // fallback.
            Instance.setting = await PreferenceIO.Instance.ResolveAsync<GameSetting>();

            Instance.userOption = await PreferenceIO.Instance.ResolveOrNewIfNotExist<UserOption>();
        }

        /// <summary>
        /// Setting becomes null here, so anything that reads Setting, including the parameterless
        /// SavePlayDataAsync, needs the overload below to run first.
        /// </summary>
        public static void Refresh()
        {
            Instance.player = new User();
            Instance.setting = null;
            Instance.userOption = new UserOption();
        }

        public static GameSetting Setting
        {
            get { return Instance.setting; }
        }

        public static User Player
        {
            get { return Instance.player; }
        }

        public static UserOption UserOption
        {
            get { return Instance.userOption; }
        }

        public static async Task SavePlayDataAsync(IPlayData playData)
        {
            Player.SnsId = playData.SnsId;
            // Only a non-empty ID marks the player active; an empty ID keeps the current member
            // status.
            if (Player.SnsId != string.Empty)
            {
                Instance.player.SetMemberStatus(MemberStatus.CreateActive());
            }

            // Replaces the whole setting. TopUrl must be an absolute URI string, because the Uri
            // constructor throws otherwise.
            Instance.setting = new GameSetting
            {
                TopUrl = new Uri(playData.TopUrl),
                TorritiaLoginId = playData.LoginId
            };

            await SavePlayDataAsync();
            // Runs only after both writes have finished, so a failed write skips ad measurement.
            await AdMeasurement.OnInstalled();
        }

        public static async Task SavePlayDataAsync()
        {
            // Both writes run at the same time, and the returned task faults if either write
            // fails.
            await Task.WhenAll(Setting.SaveAsync(), Player.SaveAsync());
        }

        /// <summary>
        /// Declared async void, so the Sleep handler does not wait for the write to finish.
        /// </summary>
        public async void SaveUserOption()
        {
            await UserOption.SaveAsync();
        }

        public static VersionUpdater VersionUpdater
        {
            get { return Instance.versionUpdater; }
            set { Instance.versionUpdater = value; }
        }

        public static RecoveryData RecoveryData
        {
            get { return Instance.recoveryData; }
            set { Instance.recoveryData = value; }
        }

        public static PopupList PopupList
        {
            get { return Instance.popupList; }
            set { Instance.popupList = value; }
        }

        /// <summary>
        /// Loaded once and then cached. When the load yields null, a new default instance is cached
        /// instead, and it is not written until SaveNotificationPreferencesAsync is called.
        /// </summary>
        public static async Task<NotificationPreferences> GetNotificationPreferencesAsync()
        {
            if (Instance.notificationPreferences == null)
            {
              Instance.notificationPreferences = await PreferenceIO.Instance.ResolveAsync<NotificationPreferences>();
              if (Instance.notificationPreferences == null)
              {
                Instance.notificationPreferences = new NotificationPreferences();
              }
            }
            return Instance.notificationPreferences;
        }

        public static async Task SaveNotificationPreferencesAsync(NotificationPreferences preferences)
        {
            await preferences.SaveAsync();
            // Reached only after the write succeeds, so a failed write leaves the previous
            // instance cached.
            Instance.notificationPreferences = preferences;
        }

        /// <summary>
        /// Uses the same lazy cache. ServiceCheckRepository changes the returned object in place
        /// and then saves it through SaveServiceCheckPreferencesAsync.
        /// </summary>
        public static async Task<ServiceCheckPreference> GetServiceCheckPreferenceAsync()
        {
            if (Instance.serviceCheckPreference != null)
            {
                return Instance.serviceCheckPreference;
            }

            Instance.serviceCheckPreference = await PreferenceIO.Instance.ResolveAsync<ServiceCheckPreference>();

            if (Instance.serviceCheckPreference == null)
            {
                Instance.serviceCheckPreference = new ServiceCheckPreference();
            }

            return Instance.serviceCheckPreference;
        }

        public static async Task SaveServiceCheckPreferencesAsync(ServiceCheckPreference preference)
        {
            await preference.SaveAsync();
            Instance.serviceCheckPreference = preference;
        }

    }
}
