/*
 * Shared playback state for the sound players, plus a fade-out helper. Subclasses implement Play
 * with a volume and set the protected player. The base keeps the last requested name, the name
 * last handed to the player, the user's default Volume and the last applied CurrentVolume, and
 * builds resume, stop and volume changes on them. The fade lowers the volume by 0.01 every 25 ms
 * until it reaches zero, then stops the player.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Core.Extensions;

using Domain.BL.Error;
using Domain.BL.ResourceDownload;
using Domain.BL.User;

namespace Domain.BL.Sound
{
	public class VolumeController
	{
		private const float MaxRate = 1.0f;
		private const float MinimumRate = 0.0f;
		private const float ChangeVolumeRate = 0.01f;
		private float currentVolume;

		public bool IsFadingOut { get; set; }

		/// <summary>
		/// Returns to the caller at once. Starting from 0.5, the fade takes about 50 steps of at
		/// least 25 ms each.
		/// </summary>
		public async void FadeOut(SoundPlayerBase player, CancellationToken ct = default(CancellationToken))
		{
			if (player == null) return;
			// A second call while a fade runs is ignored.
			if (IsFadingOut) return;

			IsFadingOut = true;
			currentVolume = player.CurrentVolume;

			while (IsFadingOut)
			{
				await Task.Delay(25);
				await Task.Run(() => UpdateVolume(player, -ChangeVolumeRate), ct);
			}
		}

		private void UpdateVolume(SoundPlayerBase player, float change)
		{
			if (player == null) return;

			float newVolume = currentVolume + change;
			if (newVolume <= MinimumRate)
			{
				newVolume = MinimumRate;
				if (IsFadingOut) player?.Stop();
				IsFadingOut = false;
				return;
			}
			else if (newVolume >= MaxRate)
			{
				newVolume = MaxRate;
				player?.Stop();
				IsFadingOut = false;
				return;
			}

			if (player == null)
			{
				IsFadingOut = false;
				return;
			}

			if (newVolume.Between(MinimumRate, MaxRate))
				player?.ChangeCurrentPlayingTuneVolume(newVolume);
			currentVolume = newVolume;
		}
	}

	public abstract class SoundPlayerBase
	{
		protected string ResourceName { get; set; } = string.Empty;
		protected float Volume { get; set; } = 1F;
		public float CurrentVolume { get; set; } = 1F;
		public string CurrentPlayerResourceName { get; set; } = string.Empty;
		protected VolumeController volumeController = new VolumeController();

		public abstract Task Play(string resourceName, float volume);
		protected IAudioPlayer player { get; set; }

		public async Task Resume()
		{
			if (!Resolver.SoundStatus.isPlayable()) return;
			if (ResourceName.IsNullOrWhiteSpace()) return;

			if (volumeController.IsFadingOut)
				return;

			// The same tune resumes where it paused; a different one restarts at the default
			// volume.
			if (CurrentPlayerResourceName == ResourceName)
				player?.Resume();
			else
				await Play(ResourceName);
		}

		public async Task Play(string resourceName)
		{
			try
			{
				await Play(resourceName, Volume);
			}
			catch (Exception e)
			{
				// Errors from a subclass's Play go to ErrorHandler, not to the caller.
				ErrorHandler.Handle(e);
			}
		}

		public void Pause()
		{
			player?.Pause();
		}

		public void Stop()
		{
			player?.Stop();
			// Clearing both names makes a later Resume do nothing until a new Play.
			ResourceName = string.Empty;
			CurrentPlayerResourceName = string.Empty;
		}

		public void FadeOutStop()
		{
			volumeController?.FadeOut(this);
		}

		public void ChangeCurrentPlayingTuneVolume(float volume)
		{
			if (player == null) return;
			if (!volume.Between(0F, 1F)) return;

			player.Volume = volume;
			CurrentVolume = volume;
		}

		public void ChangeCurrentPlayingTuneVolume(int percent)
		{
			if (percent < 0 || 100 < percent) return;

			// Scales the default volume: Volume 0.8 at 50 percent gives 0.4.
			var volumePerHundred = Volume * percent / 100f;
			ChangeCurrentPlayingTuneVolume(volumePerHundred);
		}

		public void ChangeDefaultsVolume(object sender, ChangeVolumeEventArgs e)
		{
			// The current tune changes first, then the new volume becomes the default for later
			// plays.
			ChangeCurrentPlayingTuneVolume(e.Volume);
			Volume = e.Volume;
		}

		public void RestoreDefaultsVolume()
		{
			ChangeCurrentPlayingTuneVolume(Volume);
		}

		protected void Play(DownloadResult result)
		{
			if (result == null) return;

			if (result.Status.Equals(ResourceStatus.Download))
				player?.PlayDownload(result.Setting.SavePath);
			else if (result.Status.Equals(ResourceStatus.TryStreaming))
				player?.PlayStreaming(result.Setting.DownloadPath.AbsoluteUri);

			// For loader-built settings this is the name given to Play, such as "click", so Resume
			// can tell whether the player holds that tune.
			CurrentPlayerResourceName = result.Setting.ResourceName;
		}

		protected async Task<DownloadResult> GetDownloadResult(ResourceLoader loader)
		{
			var loaderResult = await loader.GetDownloadResultStatus();

			var status = new ResourceStatusFactory().Create(ResourceName, loaderResult);
			return new DownloadResult(loader.Setting, status);
		}
	}
}
