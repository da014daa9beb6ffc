/*
 * Fetches the queue of popup ids to show. It returns an empty list without any request when the
 * player is not a member or when the PopupShow preference says popups were already shown since the
 * last reset.
 */
namespace Domain.BL.Notice
{
    using System.Threading;
    using System.Threading.Tasks;

    using Domain.BL.Api.Torritia;
    using Domain.BL.Preference;

    public class NoticeRepository
    {
        public async Task<PopupList> FindPopupListAsync(CancellationToken ct = default(CancellationToken))
        {
            if (!GameRegistry.Player.IsMember) return new PopupList();

            // If can not show, then return new PopupList
            var popupShow = await PreferenceIO.Instance.ResolveAsync<PopupShow>();
            // A missing preference (null) counts as never shown, so the request goes ahead.
            if (popupShow != null && ! popupShow.CanShow()) return new PopupList();

            var responseString = await Resolver.CreateTorritiaHttpClientResultGetter(new TorritiaHttpClient(TorritiaHttpConditionFactory.Create("pop_up_request")).Post().SetAppliId(), ct).GetFromSendDataAsync();
            var result = TorritiaApiSerializer.DeserializeAndEnsureStatus<PopupList>(responseString);
            // A JSON null for pop_up_id overwrites the default queue with null; this check keeps
            // callers always receiving a non-null queue.
            if (result.PopupIdList == null) return new PopupList();
            
            return result;
        }
    }
}
