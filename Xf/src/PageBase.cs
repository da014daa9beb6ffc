using System.Threading.Tasks;
using Domain;
using Domain.BL.ServiceCheck;
using Domain.Config.Message;
using Xamarin.Forms;
using Xf.Controls.UserDialogs;

namespace Xf.Page
{
    /// <summary>
    /// Base of the app's pages, all shown in the app's NavigationPage without a navigation bar.
    /// </summary>
    public partial class PageBase : ContentPage
    {
        /// <summary>
        /// The page last put into the navigation stack or shown; the navigation helpers push
        /// through it.
        /// </summary>
        public static PageBase Instance { get; private set; }

        NavigationPage navigationPage;

        public PageBase()
        {
            NavigationPage.SetHasNavigationBar(this, false);
        }

        /// <summary>
        /// A page leaving the stack hands Instance to the stack's root, which stays in it.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent is NavigationPage navigation)
            {
                navigationPage = navigation;
                Instance = this;
            }
            else if (Instance == this)
            {
                Instance = navigationPage?.RootPage as PageBase;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Instance = this;
        }

        /// <summary>
        /// Shows the service check's message when it has one, and exits the app when it says so.
        /// </summary>
        public async Task ServiceCheckDisplayMessageIfNeeded(bool isForce)
        {
            var serviceCheck = await new ServiceCheckRepository().ServiceCheckAsync(isForce);
            if (serviceCheck == null || !serviceCheck.IsDisplayMessage)
            {
                return;
            }

            await UserDialog.AlertAsync(new ServiceCheckMessage(serviceCheck));
            if (serviceCheck.IsWillExit)
            {
                Resolver.AppTerminal.Exit();
            }
        }

        /// <summary>
        /// Called by the app when it comes back from the background while this page is shown.
        /// </summary>
        public virtual void OnResume()
        {
        }
    }
}
