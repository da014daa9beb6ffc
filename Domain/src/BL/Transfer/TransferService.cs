/*
 * Applies the JSON returned when a transfer completes. It deserializes the JSON with a status
 * check and takes the login ID from the login session cookie. It then saves the play data, calls
 * VLinkService, and notifies the server. Only failures of that final notification are ignored.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Domain.BL.Api.Torritia;
using Domain.BL.JsApi;
using Domain.BL.Member;
using Newtonsoft.Json;

namespace Domain.BL.Transfer
{
    public class TransferService
    {
        public async Task ReflectAsync(string jsonResponse)
        {
            var resp = TorritiaApiSerializer.DeserializeAndEnsureStatus<CreateMemberResponse>(jsonResponse);

            // First throws when no cookie has this name, so in that case nothing below, including
            // the save, runs.
            resp.LoginId = Resolver.WebViewCookieService.GetCookies(Resolver.AppConfig.TorritiaUrl)
                .First(c => c.Name == "JSG_LOGIN_SESSION").Value;

            await GameRegistry.SavePlayDataAsync(resp);
            Resolver.VLinkService.AccessVLinkAPI();
            try
            {
                await new TransferRepository().NotifyComplete();
            }
            catch
            {
                //ignore connection error
            }
        }
    }
}
