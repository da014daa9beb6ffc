/*
 * URL handler that claims any URL starting with the configured charge request prefix and raises
 * OnStartChargeRequest for it.
 */
using Core.Extensions;
using Domain.BL.Url;
using System;

namespace Domain.BL.Charge
{
    /// <summary>
    /// 課金開始リクエストURLを検出し、OnStartChargeRequestを発生させる
    /// </summary>
    public class ChargeUrlHandler : IUrlHandler
    {
        public event EventHandler<HandleUrlEventArgs> OnStartChargeRequest;

        public bool ShouldHandle(Uri url)
        {
            if (RaiseOnStartChargeRequestIfNeeded(url))
            {
                return true;
            }

            return false;
        }

        private bool RaiseOnStartChargeRequestIfNeeded(Uri url)
        {
            if (!url.StartsWith(Resolver.ChargeConfig.RequestUrlString))
            {
                return false;
            }

            // The event is raised without a null check, so a handler must be subscribed before a
            // charge URL arrives.
            OnStartChargeRequest(this, new HandleUrlEventArgs(url));
            return true;
        }
    }
}
