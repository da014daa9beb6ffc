/*
 * Parses a link URL into a service key and a parameter, then runs the ILinkApiService registered
 * for that key and keeps its result in response. The key picks a service type from a static map,
 * and a fresh instance is created per call. Every failure, including an unknown key, is turned
 * into a LinkApiErrorResponse instead of propagating.
 */
namespace Domain.BL.LinkApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Core.EnumClass;
    using Core.Extensions;

    using Domain.BL.LinkApi;
    using Domain.BL.LinkApi.Service;

    using Exception = System.Exception;

    public class LinkApiController
    {
        /// <summary>
        /// Keys that differ only in letter case select the same service.
        /// </summary>
        private static readonly Dictionary<string, Type> serviceMap = new Dictionary<string, Type>(StringComparer.CurrentCultureIgnoreCase)
            {
                [LinkApiType.LinkBrowserLaunch.GetName()] = typeof(LinkBrowserLaunchService)
              , [LinkApiType.LinkUrlSchemeLaunch.GetName()] = typeof(LinkUrlSchemeLaunchService)
              , [LinkApiType.SaveImage.GetName()] = typeof(SaveImage)
              , [LinkApiType.LaunchApplication.GetName()] = typeof(LinkBrowserLaunchService)
            };

        private readonly string serviceKey;
        private readonly string parameter;
        public ILinkApiResponse response { get; private set; }
        
        public LinkApiController(Uri url)
        {
            // Every occurrence of the prefix is removed, not only a leading one. The key is the
            // text before the first "=" and the parameter is everything after it, so
            // "link:app_control@Key=a=b" gives key "Key" and parameter "a=b". With no "=", the key
            // is the whole string and Math.Min keeps Remove in range, leaving an empty parameter.
            var linkApiUrl = url.ToString().Replace("link:app_control@", "");
            serviceKey = linkApiUrl.Split("=").First();
            parameter = linkApiUrl.Remove(0, Math.Min(serviceKey.Length + 1, linkApiUrl.Length));
        }

        public async Task<ILinkApiResponse> ExecuteAsync()
        {
            try
            {
                // A key missing from the map throws KeyNotFoundException, which the catch below
                // turns into an error response.
                var service = Activator.CreateInstance(serviceMap[serviceKey]) as ILinkApiService;
                if( service == null) throw new InvalidOperationException($"Api service is not found! Api=[{serviceMap[serviceKey].Name}]");

                response = await service.ExecuteAsync(parameter);
                // Services may leave Status null; it defaults to Success so that
                // LinkApiCallbackScriptBuilder can read Status.Value.
                if (!response.Status.HasValue) response.Status = LinkApiStatusCode.Success;
            }
            catch (Exception e)
            {
                response = new LinkApiErrorResponse(e);
            }
            return response;
        }
    }
}
