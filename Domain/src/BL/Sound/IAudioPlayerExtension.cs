/*
 * Audio-player extension methods shaped as event handlers. On finish, a looping player is left
 * alone, and any other player is disposed with a debug log line. On prepared, the player is
 * started.
 */
using System;

namespace Domain.BL.Sound
{
    public static class IAudioPlayerExtension
  {
    public static void OnFinish(this IAudioPlayer player, object sender, EventArgs e)
    {
        if (player.Looping) { return; }

      player.Dispose();
      Resolver.Logging.Debug("AudioPlayer", "resources have been released");
    }

    public static void OnPrepared(this IAudioPlayer player, object sender, EventArgs e)
    {
        player.Play();
    }
  }
}
