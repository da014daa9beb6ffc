/*
 * Preference stored under "AdProperty" whose Completed flag makes AdRepository stop sending the
 * ad-identifier registration once the server has accepted it.
 */
using Domain.BL.Preference;

namespace Domain.BL.Ad
{
    /// <summary>
    /// 広告識別子管理クラス
    /// </summary>
    [Preference("AdProperty")]
    public class AdProperty : IPreference<AdProperty>
    {
        /// <summary>
        /// 広告識別子登録の可否フラグ。
        /// 確定問題で登録に失敗した場合も成功済とし二度とアクセスしない様に、通信失敗との個別判定フラグは定義しない
        /// </summary>
        public bool Completed { get; set; }

        public AdProperty() { }
    }
}
