/*
 * Android application class that keeps a static reference to itself so that static helpers can
 * reach its context, resources and package data. OnCreate sets up the service resolver and
 * Insights and hooks unhandled-exception logging. Activities report their results through
 * NotifyActivityResult, which forwards them to OnActivityResult subscribers as
 * ActivityResultEventArgs. The telephony manager and the terminal key are fetched on first use and
 * then reused from static fields.
 */
using System;
using Android.Telephony;
using Android.Media;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.OS;
using Android.Net;
using Domain;
using Service.Droid.Error;
using Service.Droid.Scheme;
using Service.Droid.Notification;
using Service.Droid.Ad;
using Service.Droid.Config;
using Xamarin;
using Xamarin.Forms.Platform.Android;
using Service.Droid.Image;
using Service.Droid.Notification.Local;
using Core.Extensions;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Service.Droid
{
	[Application]
	public class App : Application
	{
		/// <summary>
		/// Set in the constructor and read by most static members, so these fail until Android has
		/// constructed the application.
		/// </summary>
		static App instance;
		static Android.Content.Context AppContext;
		static TelephonyManager telephonyManager;
		static string terminalKey;

		public App(IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
			instance = this;
		}

		public static App Instance {
			get { return instance; }
		}

		public event EventHandler<ActivityResultEventArgs> OnActivityResult;

		public Action ShowStatusBar { get; set; }

		public Action HideStatusBar { get; set; }

		public override void OnCreate()
		{
			base.OnCreate();

			AppContext = ApplicationContext;
			Resolver.Initialize(new ServiceResolver());

			Insights.Initialize(Domain.Resolver.AppConfig.OsXamarinInsightsAPIKey, AppContext, false);

			// Each unhandled managed exception that is raised to Android is logged, together with
			// its inner chain, through OutputLog.
			AndroidEnvironment.UnhandledExceptionRaiser += UnhandledException;
		}

		public static Android.Content.Res.Configuration Configuration {
			get { return instance.Resources.Configuration; }
		}

		/// <summary>
		/// The as-cast returns null instead of throwing when the service has a different type.
		/// </summary>
		static T GetSystemService<T>(string name) where T : class
		{
			return Android.App.Application.Context.GetSystemService(name) as T;
		}

		public static AudioManager GetAudioManager()
		{
			return GetSystemService<AudioManager>("audio");
		}

		public static int VersionCode
		{
			get {
				// Queried from the package manager on every read, not cached.
				return instance.PackageManager
							   .GetPackageInfo(instance.PackageName, Android.Content.PM.PackageInfoFlags.Activities)
							   .VersionCode;
			}
		}

		public static TelephonyManager TelephonyManager
		{
			get {
				if (telephonyManager == null)
					telephonyManager = (TelephonyManager)instance.GetSystemService(Context.TelephonyService);
				return telephonyManager;
			}
		}

		public static string IdentifierKey
		{
			get {
				// A null result is not cached, so in that case the lookup repeats on the next
				// read.
				if (terminalKey != null)
					return terminalKey;

				terminalKey = global::Com.Voltage.Phoneidentifierlibrary.PhoneIdentifierFactory.GetTerminalKey(Android.App.Application.Context);
				return terminalKey;
			}
		}

		public static int ScreenWidth
		{
			// Uses the smallest screen width in dp, which is the same in both orientations, while
			// ScreenHeight follows the current orientation.
			get { return Configuration.SmallestScreenWidthDp; }
		}

		public static int ScreenHeight
		{
			get { return Configuration.ScreenHeightDp; }
		}

		void UnhandledException(object sender, RaiseThrowableEventArgs e)
		{
			OutputLog(e.Exception);
		}

		/// <summary>
		/// Logs the exception and then recurses into its inner exceptions, with rank as the depth:
		/// an exception wrapping one inner exception logs rank 0, then rank 1.
		/// </summary>
		void OutputLog(System.Exception e, int rank = 0)
		{
			Resolver.Logging.Error("UNHANDLED ERROR", "rank: "+rank);
			Resolver.Logging.Error("UNHANDLED ERROR", ""+e);

			if (e.InnerException != null)
				OutputLog(e.InnerException, rank+1);
		}

		public static void NotifyActivityResult(Activity activity, int requestCode, int resultCode, Intent data)
		{
			// Copying the delegate to a local before the null check means a handler removed
			// between the check and the call cannot cause a null invocation.
			var resultEvent = instance.OnActivityResult;
			if (resultEvent == null)
				return;

			resultEvent(activity, new ActivityResultEventArgs(requestCode, resultCode, data));
		}
	}

	public class ActivityResultEventArgs : EventArgs
	{
		readonly int RequestCode;

		public ActivityResultEventArgs(int requestCode, int resultCode, Intent data)
		{
			RequestCode = requestCode;
			ResultCode = resultCode;
			Data = data;
		}

		public int ResultCode { get; }
		public Intent Data { get; }

		public bool IsTargetRequest(ActivityRequestCode code)
		{
			// Compares the stored request code with the integer value of the enum member.
			return RequestCode == (int)code;
		}
	}
}
