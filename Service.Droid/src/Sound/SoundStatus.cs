using System;
using Android.App;
using Android.Content;
using Android.Media;
using Domain.BL.Sound;

namespace Service.Droid.Sound
{
    /// <summary>
    /// Sound on/off changes of the device: the ringer-mode-changed broadcast raises OnChangeEnabled,
    /// false when the phone turns silent and true when it is back to normal. The ringer mode itself
    /// is read by DeviceService.IsSilent each time a sound starts.
    /// </summary>
    public class SoundStatus : ISoundStatus
    {
        public event EventHandler<bool> OnChangeEnabled;

        public SoundStatus()
        {
            Application.Context.RegisterReceiver(new RingerModeReceiver(this), new IntentFilter(AudioManager.RingerModeChangedAction));
        }

        class RingerModeReceiver : BroadcastReceiver
        {
            readonly SoundStatus status;

            public RingerModeReceiver(SoundStatus status)
            {
                this.status = status;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                var mode = (RingerMode)intent.GetIntExtra(AudioManager.ExtraRingerMode, (int)RingerMode.Normal);
                status.OnChangeEnabled?.Invoke(status, mode == RingerMode.Normal);
            }
        }
    }
}
