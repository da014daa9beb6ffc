/*
 * URLs for account transfer: the start URL, built from the configured server URL, path and app ID,
 * and the fixed URL that marks the transfer response. Both are built when the class is first used,
 * so Resolver must already be initialized by then.
 */
using System;

namespace Domain.BL.Transfer
{

    public static class TransferConfig
	{
		public static readonly Uri TopUrl = new Uri(Resolver.AppConfig.TorritiaUrl, $"{Resolver.AppConfig.TorritiaWebRequestPath}/transferStartRequest?app_id={Resolver.AppConfig.AppId}");
        public static readonly Uri ResponseUrl = new Uri("http://torritia/transferStartResponse");
    }
}
