/*
 * Fetches the server's update information and compares it with the installed app.
 */
using System.Threading.Tasks;
using Domain.BL.Api.Torritia;
using Core.Extensions;
using System.Threading;

namespace Domain.BL.AppliVersion
{
    public class VersionRepository
    {
        public async Task<VersionUpdater> FindVersionUpdaterAsync(CancellationToken ct = default(CancellationToken))
        {
            // A GET to "appVersionCheck" on the torritia API with app_id attached, run through
            // Resolver's result getter with the given token; the body becomes UpdateInfo.
            var responseString = await Resolver
                .CreateTorritiaHttpClientResultGetter(
                    new TorritiaHttpClient(
                          TorritiaHttpConditionFactory.Create("appVersionCheck")
                          ).Get().SetAppliId(),
                    ct
                ).GetAsync();
            var info = responseString.PermitDeserializeFailure<UpdateInfo>();
            return new VersionUpdater(Resolver.AppliInfo, info);
        }

    }
}
