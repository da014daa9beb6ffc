/*
 * Confirm prompt after app data was reset, offering data recovery or a fresh start. The text is
 * rebuilt on each read and shows GameRegistry.RecoveryData.SnsId as the ID.
 */
namespace Domain.Config.Message
{
    public class GameStartMessage : IConfirmMessage
    {
        public string Title { get { return string.Empty; } }

        public string Message
        {
            get
            {
                // Format item {0} appears twice, so the first NewLine argument is used twice; {3}
                // is the SnsId.
                return string.Format("アプリの再インストールもしくは通信エラー等の影響により、アプリのデータが初期化されました。{0}データを復旧してプレイを継続する場合はデータ復旧ボタンを押してください。{1}{2}【注意】\n初めからスタートした場合、プレイ履歴、残" +
                                     "コイン" + "等全て削除されます。{0}(ID:{3})", System.Environment.NewLine, System.Environment.NewLine, System.Environment.NewLine, GameRegistry.RecoveryData.SnsId);
            }
        }

        public string Accept { get { return "データ復旧"; } }
        public string Cancel { get { return "初めからスタート"; } }
    }
}
