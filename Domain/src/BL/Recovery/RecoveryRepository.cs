/*
 * Asks the server whether recovery data exists for this device. Members get Exists false without
 * any request. For everyone else it posts a "recovery_confirm_request" carrying two VLink ids,
 * with up to five retries, and TorritiaApiSerializer turns the reply into RecoveryData.
 */
using System.Threading;
using System.Threading.Tasks;

using Domain.BL.Api;
using Domain.BL.Api.Torritia;

namespace Domain.BL.Recovery
{
	public class RecoveryRepository
	{
		const int MaxRetryCount = 5;

		public async Task<RecoveryData> FindAsync(CancellationToken ct = default(CancellationToken))
		{
			if (GameRegistry.Player.IsMember)
				return new RecoveryData { Exists = false };

			var condition = TorritiaHttpConditionFactory.Create("recovery_confirm_request");
			condition.Parameters.Add("phone_identifier_key", Resolver.VLinkService.GetVIDForIdentifierKey())
				.Add("vlink_key", Resolver.VLinkService.GetVIDForVlinkKey());
			condition.Retry = new Core.Net.RetrySetting(MaxRetryCount);
			var getter = Resolver.CreateTorritiaHttpClientResultGetter(new TorritiaHttpClient(condition).Post().SetAppliId(), ct);

			return TorritiaApiSerializer.DeserializeAndEnsureStatus<RecoveryData>(await getter.GetFromSendDataAsync());
		}
	}
}
