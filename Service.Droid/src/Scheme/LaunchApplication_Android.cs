/*
 * Opens the store address from the app config in whichever activity handles a view intent for it,
 * started from the Forms context.
 */
using System;
using Android.Content;
using Android.Net;
using Domain.BL.Scheme;
using Xamarin.Forms;

namespace Service.Droid.Scheme
{
	class LaunchApplication_Android : ILaunchApplication
	{
		public LaunchApplication_Android() {}

		public void OpenApplication()
		{
			var url = Android.Net.Uri.Parse(Domain.Resolver.AppConfig.OsPlatFormStore);
			var intent = new Intent(Intent.ActionView, url);
			Forms.Context.StartActivity(intent);
		}
	}
}
