/*
 * Wraps the Adjust analytics SDK. AdjustProvider is a single shared instance that starts the SDK
 * in the production environment, forwards app resume, pause and deep links, and tracks events
 * built as AdjustEventProvider objects by AdjustResolverExtension.CreateEvent. Initialize reads
 * App.Instance.ApplicationContext, so it must run after the Android application object exists.
 */
using System;
using Android.Net;
using Com.Adjust.Sdk;
using Domain.BL.Ad;
using static Android.App.Application;

namespace Service.Droid.Ad
{
	class AdjustEventProvider : AdjustEvent, IAdjustEventProvider
	{
		public AdjustEventProvider(string tokenId)
			: base(tokenId)
		{ }

		public void AddCallBack(string key, string value)
		{
			AddCallbackParameter(key, value);
		}

		public void SetPrice(double price, string currencyCode)
		{
			SetRevenue(price, currencyCode);
		}
	}

	class AdjustProvider : IAdjustProvider
	{
		AdjustProvider() { }

		public static readonly AdjustProvider Instance = new AdjustProvider();

		public void Initialize(string appToken)
		{
			var config = new AdjustConfig(App.Instance.ApplicationContext, appToken, AdjustConfig.EnvironmentProduction);
			Adjust.OnCreate(config);
		}

		public void TrackEvent(string id)
		{
			// Only an exactly empty id is skipped; a null id passes this check.
			if (id == string.Empty)
				return;

			var e = AdjustResolverExtension.CreateEvent<AdjustEventProvider>(this, id);
			Adjust.TrackEvent(e);
		}

		public void TrackEvent(AdProductInfo info)
		{
			// An event with a price of zero or less, an empty currency or an empty token is
			// dropped without any error.
			if (info.Price <= 0 ||
			    info.CountryCode == string.Empty ||
			    info.TokenId == string.Empty
			)
			{
				return;
			}

			var e = AdjustResolverExtension.CreateEvent<AdjustEventProvider>(this, info.TokenId);
			e.SetRevenue(info.Price, info.CountryCode);

			Adjust.TrackEvent(e);
		}

		public void OnResume()
		{
			Adjust.OnResume();
		}

		public void OnSleep()
		{
			Adjust.OnPause();
		}

		public void AppWillOpenUrl(System.Uri uri)
		{
			// The System.Uri is passed on through its absolute form, and AbsoluteUri throws for a
			// relative Uri.
			Adjust.AppWillOpenUrl(Android.Net.Uri.Parse(uri.AbsoluteUri));
		}
	}
}
