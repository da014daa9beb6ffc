using System;

namespace Domain.BL.Sound
{
    /// <summary>
    /// 音ステータス変更
    /// </summary>
    public interface ISoundStatus
    {
        /// <summary>
        /// 音の停止
        /// Boolean: false
        /// 音の再開
        /// Boolean: true
        /// </summary>
        event EventHandler<bool> OnChangeEnabled;
    }
}
