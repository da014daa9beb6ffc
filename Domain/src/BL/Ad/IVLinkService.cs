/*
 * Defines VidType and the contract for getting VID values. VLink is called first, and the
 * unique-id API is the fallback when it fails. Each getter returns a VID shaped for one consumer
 * key.
 */
namespace Domain.BL.Ad
{
    /// <summary>
    /// Selects which form GetVIDForTerminalKey returns. Default applies when the caller passes no
    /// argument.
    /// </summary>
    public enum VidType
    {
        Default,
        UniqueId
    }

    /// <summary>
    /// VLink関連のInterFace
    /// </summary>
    public interface IVLinkService
    {
        // ステップ1 : VLinkAPIを叩く
        void AccessVLinkAPI();

        // ステップ2 : VLink失敗時にGetUniqueIdAPIを叩く
        void AccessGetUniqueIdAPI();
        
        // 広告成果計測データが存在すれば削除する
        void DeleteVLinkData();

        /// <summary>
        /// For AdView Url
        /// </summary>
        void AccessGetUniqueID();

        // Terminal/Key用
        string GetVIDForTerminalKey(VidType type = VidType.Default);

        // Identifier/Key用
        string GetVIDForIdentifierKey();

        // Vlink/Key用
        string GetVIDForVlinkKey();

        // Adjust用
        string GetVIDForAdjust();

        string UniqueID();

        string VLinkAccd();
    }
}
