/*
 * Turns WebView client errors into .NET exceptions. WebViewExceptionFactory maps each ClientError
 * to a WebExceptionStatus and wraps it in a WebViewException. Its IsRedirectLoop is true when the
 * inner status is ProtocolError, and here only RedirectLoop maps to that status. Codes that map to
 * UnknownError, or that are not listed, produce a plain Exception that carries the code name.
 */
using System;
using System.Net;

using Android.Util;
using Android.Webkit;
using Domain.BL.Error;
using Service.Droid;
using Xamarin.Forms.Platform.Android;

namespace Service.Droid.Error
{
	public class WebViewException : WebException, IWebViewException
	{
		public WebViewException(ClientError status, WebException inner)
			: base(string.Format("Status error! [{0}]", status.ToString()), inner)
		{
			IsRedirectLoop = inner.Status.Equals(WebExceptionStatus.ProtocolError);
		}

		public bool IsRedirectLoop { get; }
	}

	public class WebViewExceptionFactory
	{
		public WebViewExceptionFactory()
		{}

		public Exception CreateForWebResourceError(WebResourceError error)
		{
			return CreateForClientError(error.ErrorCode);
		}

		public Exception CreateForClientError(ClientError errorCode)
		{
			Exception exception = null;
			var status = WebExceptionStatus.UnknownError;
			switch(errorCode) {
			// Too many requests and the authentication failures are grouped with connection
			// failures.
			case ClientError.TooManyRequests:
			case ClientError.BadUrl:
			case ClientError.UnsupportedScheme:
			case ClientError.Io:
			case ClientError.Connect:
			case ClientError.ProxyAuthentication:
			case ClientError.Authentication:
			case ClientError.UnsupportedAuthScheme:
				status = WebExceptionStatus.ConnectFailure;
				break;
			case ClientError.FileNotFound:
			case ClientError.File:
				status = WebExceptionStatus.ReceiveFailure;
				break;
			case ClientError.FailedSslHandshake:
				status = WebExceptionStatus.SecureChannelFailure;
				break;
			case ClientError.RedirectLoop:
				status = WebExceptionStatus.ProtocolError;
				break;
			case ClientError.Timeout:
				status = WebExceptionStatus.Timeout;
				break;
			case ClientError.HostLookup:
				status = WebExceptionStatus.NameResolutionFailure;
				break;
			case ClientError.Unknown:
				status = WebExceptionStatus.UnknownError;
				break;
			}

			// For example, ClientError.Timeout gives a WebViewException with status Timeout, while
			// ClientError.Unknown falls through to a plain Exception whose message is "Unknown".
			if (status != WebExceptionStatus.UnknownError)
				exception = new WebViewException(errorCode, new WebException(errorCode.ToString(), status));

			return exception ?? new Exception(errorCode.ToString());
		}
	}
}
