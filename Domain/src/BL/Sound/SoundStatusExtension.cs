/*
 * Decides whether sound may play. It returns false when the device is silent with no headset, when
 * the app is inactive, or while a movie plays; otherwise it returns the user's sound permission.
 */
namespace Domain.BL.Sound
{
  public static class SoundStatusExtension
  {
    public static bool isPlayable(this ISoundStatus soundStatus)
    {
      if(Resolver.Device.IsSilent && !Resolver.Device.IsHeadsetPlug)
      {
        return false;
      }
      if(!Resolver.AppliInfo.IsActive)
      {
        return false;
      }
      if(Resolver.IsMoviePlay)
      {
        return false;
      }
      return GameRegistry.UserOption.IsPermitSound;
    }
  }
}
