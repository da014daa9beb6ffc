/*
 * Registers the device by posting two VID values from Resolver.VLinkService to
 * terminalRegistRequest. The contents cookie and the appli id are set, and the call awaits the
 * redirect response.
 */
using System.Threading.Tasks;
using Domain.BL.Api.Torritia;
using Domain.BL.Ad;

namespace Domain.BL.Device
{
    public class DeviceRepository
    {
        public async Task RegisterIdentifierKeyAsync()
        {
            var condition = TorritiaHttpConditionFactory.Create("terminalRegistRequest");
            // The cookie is set before the parameters are added and before the request is sent.
            condition.SetContentsCookie();
            condition.Parameters
                .Add("terminal_key", Resolver.VLinkService.GetVIDForTerminalKey(VidType.Default))
                .Add("vlink_key", Resolver.VLinkService.GetVIDForVlinkKey());

            await new TorritiaHttpClient(condition).Post().SetAppliId().RequestAsRedirectUriAsync();
        }
    }
}
