using System;
using System.Threading.Tasks;
using Domain;
using Domain.BL.Ad;
using Domain.BL.AppliVersion;
using Domain.BL.Error;
using Domain.BL.StartUp;
using Domain.Config.Message;
using Xamarin.Forms;
using Xf.Controls.UserDialogs;
using Xf.Page;
using Xf.Page.Contents;
using Xf.Page.IntroductionMovie;

namespace Xf
{
    /// <summary>
    /// The Forms application: start-up checks, then the first page, pushed over a blank start
    /// page.
    /// </summary>
    public class MainApp : Application
    {
        public MainApp()
        {
            MainPage = new NavigationPage(new PageBase());
        }

        /// <summary>
        /// A new player sees the intro movie, which leads to the non-member top page; a member
        /// goes to the contents page.
        /// </summary>
        protected override async void OnStart()
        {
            while (true)
            {
                try
                {
                    await new StartUpTask().RunAsync();
                    break;
                }
                catch (Exception e)
                {
                    ErrorHandler.Handle(e);
                    await UserDialog.AlertCommunicationErrorAsync();
                }
            }

            await UpdateIfNeeded(GameRegistry.VersionUpdater);
            AdMeasurement.Initialize();

            if (GameRegistry.Player.IsMember)
            {
                PageBase.NavigatePage(new ContentsPage());
            }
            else
            {
                PageBase.NavigatePage(new IntroductionMoviePage());
            }
        }

        /// <summary>
        /// A forced update never returns: each close of its dialog opens the store again.
        /// </summary>
        async Task UpdateIfNeeded(VersionUpdater updater)
        {
            if (!updater.IsUpdateTarget)
            {
                return;
            }

            var store = new Uri(Resolver.AppConfig.OsPlatFormStore);
            while (updater.mode == VersionUpdateMode.Force)
            {
                await UserDialog.AlertAsync<AppForceUpdateMessage>();
                Device.OpenUri(store);
            }

            if (await UserDialog.ConfirmAsync<AppUpdateMessage>())
            {
                Device.OpenUri(store);
            }
        }

        protected override void OnSleep()
        {
            Resolver.AppliInfo.IsActive = false;
            Resolver.OnSleep(this, EventArgs.Empty);
        }

        protected override void OnResume()
        {
            Resolver.AppliInfo.IsActive = true;
            Resolver.OnResume(this, EventArgs.Empty);
            ((MainPage as NavigationPage)?.CurrentPage as PageBase)?.OnResume();
        }
    }
}
