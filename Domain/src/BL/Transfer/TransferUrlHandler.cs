/*
 * Claims any URL that begins with the transfer response URL and raises OnTransfer for it.
 */
using System;
using Core.Extensions;
using Domain.BL.Log;
using Domain.BL.Member;
using Domain.BL.Url;

namespace Domain.BL.Transfer
{
  public class TransferUrlHandler : IUrlHandler
  {
    public event EventHandler<HandleUrlEventArgs> OnTransfer;

		public bool ShouldHandle(Uri url)
		{
			if (RaiseOnTransferResponseIfNeeded(url))
			{
				return true;
			}

			return false;
		}

		public bool RaiseOnTransferResponseIfNeeded(Uri url)
		{
			if (!url.StartsWith(TransferConfig.ResponseUrl))
			{
				return false;
			}

			// Invoked without a null check, so a handler must be subscribed before a matching URL
			// arrives.
			OnTransfer(this, new HandleUrlEventArgs(url));

			return true;
		}
	}
}
