/*
 * Persisted user settings: sound permission, three volumes, notifications, a cache-deletion time
 * and a movie flag. Each sound setter stores the value and then raises its change event. BgmPlayer
 * listens to the permission and BGM volume events. Turning notifications off also deletes every
 * notification through Resolver.NotificationField.
 */
using System;
using Domain.BL.Preference;

namespace Domain.BL.User
{
    using Domain.BL.Notification.Local;

    [Preference("UserOption")]
    public class UserOption : IPreference<UserOption>
    {
        public event EventHandler<bool> OnChangedBgmPermit;
        private bool isPermitSound = true;
        public bool IsPermitSound
        {
            get { return isPermitSound; }
            // The event fires on every assignment, even when the value does not change, so
            // listeners resume or pause again.
            set { this.isPermitSound = value; OnChangedBgmPermit?.Invoke(this, value); }
        }

        public event EventHandler<ChangeVolumeEventArgs> OnChangedBgmVolume;
        public event EventHandler<ChangeVolumeEventArgs> OnChangedSeVolume;
        public event EventHandler<ChangeVolumeEventArgs> OnChangedVoiceVolume;
        private float bgmVolume = 1.0f;
        private float seVolume = 1.0f;
        private float voiceVolume = 1.0f;
        public float BgmVolume
        {
            get { return bgmVolume; }
            // The event carries the stored value; BgmPlayer applies it as its default volume.
            set { bgmVolume = value; OnChangedBgmVolume?.Invoke(this, new ChangeVolumeEventArgs(bgmVolume)); }
        }
        public float SeVolume
        {
            get { return seVolume; }
            set { seVolume = value; OnChangedSeVolume?.Invoke(this, new ChangeVolumeEventArgs(seVolume)); }
        }
        public float VoiceVolume
        {
            get { return voiceVolume; }
            set { voiceVolume = value; OnChangedVoiceVolume?.Invoke(this, new ChangeVolumeEventArgs(voiceVolume)); }
        }

        private bool isPermitNotification = true;
        public bool IsPermitNotification
        {
            get { return isPermitNotification; }
            set
            {
                isPermitNotification = value;
                // Only an assignment of false clears notifications; assigning true does not
                // restore them.
                if(!value) Resolver.NotificationField.DeleteAll();
            }
        }

        /// <summary>
        /// Starts as the time this object is built.
        /// </summary>
        public DateTime DeleteCacheDateTime { get; set; } = DateTime.Now;

        public bool IsMoviePlay { get; set; }
    }

    public class ChangeVolumeEventArgs : EventArgs
    {
        public  float Volume { get; }
        public ChangeVolumeEventArgs(float volume)
        {
            Volume = volume;
        }
    }
}
