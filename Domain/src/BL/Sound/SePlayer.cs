/*
 * Singleton sound-effect player. It starts at the user's SE volume and follows its changes. It
 * stops on sleep, on movie playback, when sound is disabled or when the BGM permit turns off. Play
 * fetches "audio/se/<name>.m4a" through the download cache and skips FileNotFound. Otherwise it
 * replaces the player with Resolver.AudioPlayer, set non-looping at the given volume.
 */
using System;
using System.Threading.Tasks;

using Core.Extensions;

using Domain.BL.ResourceDownload;

namespace Domain.BL.Sound
{
	public class SePlayer : SoundPlayerBase
	{
		public static readonly SePlayer Instance = new SePlayer();

		private SePlayer()
		{
			Volume = GameRegistry.UserOption.SeVolume;
			GameRegistry.UserOption.OnChangedBgmPermit += OnChangeSoundStatus;
			GameRegistry.UserOption.OnChangedSeVolume += ChangeDefaultsVolume;

			Resolver.Sleep += (s, e) => ActionExecutor.Execute(Stop);
			Resolver.SoundStatus.OnChangeEnabled += OnChangeSoundStatus;
			Resolver.MoviePlay += (s, e) => ActionExecutor.Execute(Stop);
		}

		public override async Task Play(string resourceName, float volume)
		{
			if (resourceName.IsNullOrWhiteSpace())
				return;

			// Stored before the playability check so Resume can play it once sound is allowed.
			ResourceName = resourceName;

			if (!Resolver.SoundStatus.isPlayable())
				return;

			var result = await GetDownloadResult(new ResourceLoader(resourceName, "audio/se", "m4a"));

			if (result.Status.Equals(ResourceStatus.FileNotFound))
			{
				return;
			}

			player?.Dispose();
			player = Resolver.AudioPlayer;

			player.Looping = false;
			player.Volume = volume;

			Play(result);
		}

		private void OnChangeSoundStatus(object sender, bool enabled)
		{
			if (!enabled)
				ActionExecutor.Execute(Stop);
		}
	}
}
