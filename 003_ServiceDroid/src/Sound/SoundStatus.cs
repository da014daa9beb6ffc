using System;
using Domain.BL.Sound;

namespace Service.Droid.Sound
{
    /// <summary>
    /// Sound on/off changes of the device. The ringer mode itself is read by DeviceService.IsSilent
    /// each time a sound starts.
    /// </summary>
    public class SoundStatus : ISoundStatus
    {
        public event EventHandler<bool> OnChangeEnabled;
    }
}
