/*
 * App startup sequence. It first loads preferences. It then starts the version lookup, resolves
 * membership, and starts the notice and recovery lookups. Finally it awaits all three lookups and
 * stores their results in GameRegistry. The notice and recovery requests start only after
 * membership is awaited, so they run after any nonmember data wipe.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Domain.BL.AppliVersion;
using Domain.BL.Member;
using Domain.BL.Notice;
using Domain.BL.Recovery;
using Core.Extensions;
using Domain.BL.Preference;

namespace Domain.BL.StartUp
{
	/// <summary>
	/// アプリが起動する際の初期化を行う
	/// </summary>
	public class StartUpTask
    {
        public async Task RunAsync()
        {
			// This must finish first, because the member check reads Player.SnsId, which is loaded
			// here.
			await GameRegistry.LoadPreferenceAsync();

            using (var ts = new CancellationTokenSource())
			{
				//バージョンアップ情報取得
				var resolveVersionUpdaterTask = new VersionRepository().FindVersionUpdaterAsync(ts.Token);

				//会員状況取得
				var memberStatus = await ResolveMemberStatusAndRemoveDataIfNonmember(ts.Token);
                GameRegistry.Player.SetMemberStatus(memberStatus);

                //お知らせ情報取得
                var resolvePopupListTask = new NoticeRepository().FindPopupListAsync(ts.Token);

				//復旧確認
				var resolveRecoveryDataTask = new RecoveryRepository().FindAsync(ts.Token);

				// The version task began before membership was resolved. Awaiting each task here
				// also raises any exception it threw.
				GameRegistry.VersionUpdater = await resolveVersionUpdaterTask;
				GameRegistry.RecoveryData = await resolveRecoveryDataTask;
                GameRegistry.PopupList = await resolvePopupListTask;
			}
        }

		private async Task<MemberStatus> ResolveMemberStatusAndRemoveDataIfNonmember(CancellationToken ct)
		{
			if(GameRegistry.Player.SnsId.IsNullOrWhiteSpace())
			{
				return new MemberStatus { IsMember = false };
			}

			var memberStatus = await new MemberRepository().FindAsync(ct);

            if (memberStatus.IsMember) return memberStatus;
            // A stored ID that is not a member has all preferences removed, the registry reset to
            // new objects, and its VLink data deleted. The status is still returned, so it gets
            // recorded on the new player.
            await PreferenceIO.Instance.RemoveAllAsync();
            GameRegistry.Refresh();
            Resolver.VLinkService.DeleteVLinkData();

            return memberStatus;
		}
	}
 }
