/*
 * Singleton voice player. It starts at the user's voice volume and follows its changes. It stops
 * on sleep, on movie playback, when sound is disabled or when the BGM permit turns off. Play
 * fetches "audio/voice/<name>.m4a" through the download cache and, unless the file was not found,
 * replaces the player with a non-looping Resolver.AudioPlayer.
 */
using System;
using System.Threading.Tasks;

using Core.Extensions;

using Domain.BL.ResourceDownload;

namespace Domain.BL.Sound
{
	public class VoicePlayer : SoundPlayerBase
	{
		public static readonly VoicePlayer Instance = new VoicePlayer();

		private VoicePlayer()
		{
			Volume = GameRegistry.UserOption.VoiceVolume;
			GameRegistry.UserOption.OnChangedBgmPermit += OnChangeSoundStatus;
			GameRegistry.UserOption.OnChangedVoiceVolume += ChangeDefaultsVolume;

			Resolver.Sleep += (s, e) => ActionExecutor.Execute(Stop);
			Resolver.SoundStatus.OnChangeEnabled += OnChangeSoundStatus;
			Resolver.MoviePlay += (s, e) => ActionExecutor.Execute(Stop);
		}

		public override async Task Play(string resourceName, float volume)
		{
			if (resourceName.IsNullOrWhiteSpace())
				return;

			ResourceName = resourceName;

			if (!Resolver.SoundStatus.isPlayable())
				return;

			var result = await GetDownloadResult(new ResourceLoader(resourceName, "audio/voice", "m4a"));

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
			// Re-enabling sound does not restart playback.
			if (!enabled)
				ActionExecutor.Execute(Stop);
		}
	}
}
