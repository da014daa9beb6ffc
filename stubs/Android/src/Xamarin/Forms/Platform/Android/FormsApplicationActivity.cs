// Stand-in for Xamarin.Forms.Platform.Android's FormsApplicationActivity: it shows the application's
// pages, prints the page on screen, creates the registered renderers of what is added, and passes the
// activity's pause and resume to the application's sleep and resume.
using System;
using System.Linq;
using Android.App;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        Application application;
        Page shownPage;
        bool started;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            application.DescendantAdded += (s, e) => Platform.CreateRendererIfNeeded(e.Element);
            application.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                {
                    ShowMainPage();
                }
            };
            ShowMainPage();
        }

        void ShowMainPage()
        {
            var page = application.MainPage;
            if (page == null)
            {
                return;
            }
            CreateRenderers(page);
            if (page is NavigationPage navigation)
            {
                navigation.Pushed += (s, e) => ShowPage(navigation.CurrentPage);
                navigation.Popped += (s, e) => ShowPage(navigation.CurrentPage);
                navigation.PoppedToRoot += (s, e) => ShowPage(navigation.CurrentPage);
                page = navigation.CurrentPage;
            }
            ShowPage(page);
        }

        static void CreateRenderers(Element element)
        {
            Platform.CreateRendererIfNeeded(element);
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                CreateRenderers(child);
            }
        }

        void ShowPage(Page page)
        {
            if (page == shownPage)
            {
                return;
            }
            shownPage?.SendDisappearing();
            shownPage = page;
            Console.WriteLine($"[page] {page.GetType().Name}");
            CreateRenderers(page);
            page.SendAppearing();
        }

        /// <summary>
        /// The first resume sends Start and later ones send Resume, while the Forms activity sends
        /// Start from OnStart.
        /// </summary>
        protected internal override void OnResume()
        {
            base.OnResume();
            if (started)
            {
                application?.SendResume();
                return;
            }
            started = true;
            application?.SendStart();
        }

        protected internal override void OnPause()
        {
            base.OnPause();
            application?.SendSleep();
        }

        public override void OnBackPressed()
        {
            if (application?.MainPage?.SendBackButtonPressed() ?? false)
            {
                return;
            }
            base.OnBackPressed();
        }
    }
}
