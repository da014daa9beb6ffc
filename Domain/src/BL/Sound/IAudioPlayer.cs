/*
 * Disposable audio player that plays a resource either from a downloaded file path or by
 * streaming. It also offers pause and resume, looping and volume control.
 */
using System;

namespace Domain.BL.Sound
{
    public interface IAudioPlayer : IDisposable
    {
        void PlayDownload(string path);

        void PlayStreaming(string path);

        void Resume();

        // Stop, Pauseは呼ぶと確実に音を止める点で違う。Pauseは現在の再生ポジション止め、Stopはほんとに止める動作。
        void Pause();

        // 音を止める
        void Stop();

        // 再生を始める、イメージ的にはResume
        void Play();

        /// <summary>
        /// Compares a resource name with the name now playing to tell whether that resource is
        /// already playing.
        /// </summary>
        bool IsPlayingTheResource(string resourceName, string currentResourceName);

        bool Looping { get; set; }

        float Volume { get; set; }
    }
}
