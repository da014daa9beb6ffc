/*
 * Singleton background-music player driven by app, movie and option events. The constructor
 * subscribes to resume, sleep, movie start and finish, and sound-permission changes; through
 * ActionExecutor each one either resumes or pauses. Play records the requested name before it
 * checks whether sound may play. It then downloads the m4a file under audio/bgm and replaces the
 * current player with a new looping platform player. It starts that player only while the app is
 * active.
 */
using System;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.ResourceDownload;

namespace Domain.BL.Sound
{
    public class BgmPlayer : SoundPlayerBase
    {
        private BgmPlayer()
        {
            this.Volume = GameRegistry.UserOption.BgmVolume;
            GameRegistry.UserOption.OnChangedBgmPermit += OnChangeSoundStatus;
            GameRegistry.UserOption.OnChangedBgmVolume += ChangeDefaultsVolume;
            Resolver.Resume += (s,e) => { ActionExecutor.ExecuteTask(Resume); };
            Resolver.Sleep += (s, e) => { ActionExecutor.Execute(Pause); };
            Resolver.SoundStatus.OnChangeEnabled += OnChangeSoundStatus;
            Resolver.MovieFinished += (s, e) => { ActionExecutor.ExecuteTask(Resume); };
            Resolver.MoviePlay += (s, e) => { ActionExecutor.Execute(Pause); };
        }

        public override async Task Play(string resourceName, float volume)
        {
        	if (resourceName.IsNullOrWhiteSpace())
        	{
          	return;
        	}
        	// Stored before the playability check, so the requested name is kept even when nothing
        	// is played.
        	ResourceName = resourceName;
			if (!Resolver.SoundStatus.isPlayable())
			{
				return;
        	}

			// While a fade-out is in progress the current name is cleared, and the fade flag is
			// reset in either case.
			if (volumeController.IsFadingOut)
			{
          	CurrentPlayerResourceName = string.Empty;
        	}
        	volumeController.IsFadingOut = false;

        	if (player != null && player.IsPlayingTheResource(resourceName, CurrentPlayerResourceName))
        	{
				return;
        	}

			// A missing file ends the call with the previous player still running, because the
			// player is swapped only after this check.
			var result = await GetDownloadResult(new ResourceLoader(resourceName, "audio/bgm", "m4a"));
        	if (result.Status.Equals(ResourceStatus.FileNotFound))
        	{
				return;
        	}

			// The previous player is stopped and released before the platform player replaces it.
			player?.Stop();
			player?.Dispose();
			player = Resolver.AudioPlayer;
			player.Looping = true;
			player.Volume = volume;
			CurrentVolume = volume;

			// When the app is inactive, the new player is set up with its volume but not started.
			if (!Resolver.AppliInfo.IsActive)
			{
				return;
			}

			Play(result);
    	}
		/// <summary>
		/// Shared handler for the permission and sound-status events: true resumes playback and
		/// false pauses it.
		/// </summary>
		private void OnChangeSoundStatus(object sender, bool enabled)
		{
			if (enabled)
			{
				ActionExecutor.ExecuteTask(Resume);
				return;
            }
			ActionExecutor.Execute(Pause);
        }

        /// <summary>
        /// Created when the type is first initialized, so the constructor's event subscriptions are
        /// made once.
        /// </summary>
        public static readonly BgmPlayer Instance = new BgmPlayer();
    }
}
