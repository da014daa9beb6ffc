/*
 * Hands the url to Device.OpenUri on the main thread and answers Success without waiting, through
 * the same Xamarin.Forms call as LinkBrowserLaunchService.
 */
using System;
using System.Threading.Tasks;

using Domain.BL.LinkApi;
using Xamarin.Forms;

namespace Domain.BL.LinkApi.Service
{
    public class LinkUrlSchemeLaunchService : ILinkApiService
    {
        public async Task<ILinkApiResponse> ExecuteAsync(string url)
        {
            return await Task.Factory.StartNew<LinkApiResponse>(() =>
            {
                // Success is returned before the callback runs, so a bad url or a failed launch is
                // not reflected in the response.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => Xamarin.Forms.Device.OpenUri(new Uri(url)));
                return new LinkApiResponse
                {
                    Status = LinkApiStatusCode.Success,
                };
            });
        }
    }
}
