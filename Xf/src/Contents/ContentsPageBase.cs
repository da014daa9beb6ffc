/*
 * Hosts the main web view screen, with a popup banner overlay, footer actions and a support menu.
 * The constructor builds two view models whose events act on the web view and the footer. It
 * stacks a dimmed background, a banner image and the popup view on the main layout, and routes the
 * popup's close tap back into ShowPopupBanner. Appearing and resuming both run the launch
 * sequence; resuming always fetches the popup list, while appearing does so only when IsShowPopup
 * is set. Banners are taken one at a time from a queue, and the main and popup web views send
 * every URL through the same override check.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Core.Extensions;
using Core.Net;
using Domain;
using Domain.BL.Ad;
using Domain.BL.Charge;
using Domain.BL.Footer;
using Domain.BL.Image;
using Domain.BL.Layout;
using Domain.BL.Notice;
using Domain.BL.Preference;
using Domain.BL.Sound;
using Domain.BL.Torritia;
using Domain.Config.Message;
using Xamarin.Forms;
using Xf.Controls;
using Xf.Controls.Popup;
using Xf.Controls.UserDialogs;
using Xf.Controls.Web;

namespace Xf.Page.Contents
{
	public class ContentsPageBase : WebViewPageBase
	{
		private readonly ContentsPageViewModel pageViewModel;

		private readonly ChargeViewModel chargeViewModel;

		private readonly PopupView Popup;

		private readonly RelativeLayout PopupBackground;

		protected FillImage PopupBackgroundImage;

		/// <summary>
		/// When false, the launch sequence loads the top URL itself; when true, the first load
		/// waits until ShowPopupBanner finds the popup queue empty.
		/// </summary>
		bool IsShowPopup { get; set; }

		/// <summary>
		/// Set only by the main web view's page-finished handler and never reset. It chooses
		/// between the resume and startup banner styles and stops repeated initial loads.
		/// </summary>
		bool HasWebViewLoaded { get; set; }

		public ContentsPageBase(bool isShowPopup = true)
		{
			
			// Black at alpha 0.5, stretched over the whole page behind the popup to dim the
			// content.
			PopupBackground = new RelativeLayout
			{
				BackgroundColor = Color.FromRgba(0, 0, 0, 0.5),
			};

			PopupBackgroundImage = new FillImage("bg_popup_banner.png"){
				Aspect = Aspect.AspectFill
			};

			Resolver.VLinkService.AccessVLinkAPI();
			IsShowPopup = isShowPopup;
			HasWebViewLoaded = false;

			pageViewModel = BuildPageViewModel();
			chargeViewModel = BuildChargeViewModel();
			// Subscribes to app-wide Resolver members, so each page instance adds another
			// image-save handler and replaces the shared alert delegate.
			BuildAlertMessage();
			Popup = BuildPopup();


			// The popup layers are added to mainLayout later, in SetPopUpLayout, so they come
			// after its existing children and draw above them.
			Content = mainLayout;

			// Flushes web view cookies whenever the app goes to sleep, so the session cookie
			// survives the app being stopped.
			Resolver.Sleep += (s, e) =>
			{
				Resolver.WebViewCookieService.Flush();
			};            

			// Closing a banner re-enters ShowPopupBanner, which dequeues the next ID, so banners
			// appear in sequence until the queue is empty.
			Popup.TapClose = ShowPopupBanner;
            SetSupportMenu();
            SetPopUpLayout();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
            ExecuteLaunchTask();
			ExecuteTaskOnAppearing();
		}

        public override void OnResume(){
            ExecuteLaunchTask();
            ExecuteTaskOnResume();
            // Resume passes true to the service check, while URL navigation passes false.
            ExecuteJsgServiceCheckTask();
        }

		private void ExecuteTaskOnAppearing()
		{
			if (IsShowPopup)
			{
                // Only pages built with isShowPopup fetch popups here; OnResume fetches them
                // regardless of the flag.
                ActionExecutor.ExecuteTask(PopupRemainingConfirmation);	
			}
		}

		private void ExecuteTaskOnResume()
		{
            ActionExecutor.ExecuteTask(() =>
            {
                return PopupRemainingConfirmation();
            });
		}

        public void ExecuteJsgServiceCheckTask(){
            ActionExecutor.ExecuteTask(() =>
            {
                return ServiceCheckDisplayMessageIfNeeded(true);
            });
        }

        /// <summary>
        /// Seeds a login session cookie for the Torritia domain from the stored login ID before any
        /// load. Finished loads run the base finish handling, then the subclass hook, and only then
        /// mark HasWebViewLoaded.
        /// </summary>
        protected override XWebView BuildWebView(){
            var jsgCookies = new DomainCookies(Resolver.AppConfig.TorritiaUrl);
            jsgCookies.Add(new Cookie("JSG_LOGIN_SESSION",GameRegistry.Setting.TorritiaLoginId));

            var cookieList = new List<DomainCookies> {
                jsgCookies
            };

            var webView = new XWebView()
            {
                DomainCookieList = cookieList,
                UserAgent = GameRegistry.Player.GetUserAgent(),
                OnPageStartedAction = () => {
                    OnStartLoading();
                },
                OnPageFinishedAction = (url) => {

                    OnFinishLoading(url);
                    OnPageFinishedCustomAction(url);
                    HasWebViewLoaded = true;
                }
            };           
            webView.SetCookies();
            webView.ShouldOverrideUrlLoadingAction = ShouldOverrideUrlLoadingAction;

            return webView;
        }

        /// <summary>
        /// Empty hook for subclasses, called after pages finish in both the main web view and the
        /// popup web view.
        /// </summary>
        protected virtual void OnPageFinishedCustomAction(Uri url)
        {
            
        }

		private bool IsNeedInitialLoading()
		{
			// With IsShowPopup true this is always false, so the first load is left to
			// ShowPopupBanner once the popup queue is empty.
			return HasWebViewLoaded == false && IsShowPopup == false;
		}

		/// <summary>
		/// Sends the launch notice and makes the first load of a page shown without popups, then
		/// registers the device and ad keys, reflects a purchase still owned and registers the
		/// push device token.
		/// </summary>
		private void ExecuteLaunchTask()
		{
			// Each step is awaited in turn, so the launch notice finishes before the initial load,
			// and the purchase grant runs only after device and ad registration.
			ActionExecutor.ExecuteTask(async () =>
			{
				await ActionExecutor.ExecuteTaskAsync(new LaunchingRepository().NotifyAsync);
				if (IsNeedInitialLoading())
				{
					await InitialLoading();
				}
				await ActionExecutor.ExecuteTaskAsync(new Domain.BL.Device.DeviceRepository().RegisterIdentifierKeyAsync);
				await ActionExecutor.ExecuteTaskAsync(new AdRepository().Register);
				await ActionExecutor.ExecuteTaskAsync(chargeViewModel.GrantItemIfNeeded);
				Resolver.DeviceTokenService.Register();
			});
		}

        private ContentsPageViewModel BuildPageViewModel()
        {
            var viewModel = new ContentsPageViewModel();

            viewModel.OnInjectJs += (s, script) =>
            {
                // The null-conditional skips injection while WebView is still null.
                WebView?.InjectJs(script);
            };

            viewModel.OnRebuildFooter += (s, response) =>
            {
                RebuildFooter(response);
            };
            viewModel.OnPlayMovie += (s, response) =>
            {
                PlayMovie(response.Type);
            };

            viewModel.OnClearCache += (s, e) => {
                CacheClear();
            };

            viewModel.OnSupportMenu += (s, e) =>
            {
                // SwitchVisible ignores the request while the menu is still sliding.
                this.SupportMenu.SwitchVisible();
            };

            return viewModel;
        }

        private ChargeViewModel BuildChargeViewModel()
        {
            var viewModel = new ChargeViewModel();

            viewModel.OnLoadUrl += (s, url) =>
            {
                // Lets the charge flow navigate the main web view directly.
                WebView.LoadUrl(url);
            };

            return viewModel;
        }

        /// <summary>
        /// Returns true when a view model claims the URL. The charge model is asked first, so a URL
        /// it claims never reaches the page model. Every navigation also queues a service check.
        /// </summary>
        private bool ShouldOverrideUrlLoadingAction(string url)
        {
            ActionExecutor.ExecuteTask(() =>
            {
                return ServiceCheckDisplayMessageIfNeeded(false);
            });

            if (chargeViewModel.ShouldOverrideUrlLoading(url))
            {
                return true;
            }
            if (pageViewModel.ShouldOverrideUrlLoading(url))
            {
                return true;
            }

            return false;
        }

        private PopupView BuildPopup()
        {
            // The popup's web view shares URL routing with the main view but does not set
            // HasWebViewLoaded, so popup loads never count as the first load.
            return new PopupView()
            {
                webView = {
                    ShouldOverrideUrlLoadingAction = ShouldOverrideUrlLoadingAction,
                    OnPageFinishedAction = (url) =>
                    {
                        OnPageFinishedCustomAction(url);
                    }
                },
            };
        }

        private void SetPopUpLayout()
        {
            // Layers go on in order: full-page dim, then the banner image, then the popup on top.
            // Both backgrounds start hidden.
            mainLayout.Children.Add(PopupBackground, null, null,
                                    Constraint.RelativeToParent(p => p.Width), Constraint.RelativeToParent(p => p.Height));
            PopupBackground.IsVisible = false;

            // Leaves FooterContentHeight uncovered at the bottom; for example, a 800-high parent
            // and a 50-high footer content give a 750-high image.
            mainLayout.Children.Add(PopupBackgroundImage, null, null,
                                    Constraint.RelativeToParent(p => p.Width), Constraint.RelativeToParent(p => p.Height - LayoutResolver.FooterContentHeight));
            PopupBackgroundImage.IsVisible = false;

            mainLayout.Children.Add(Popup,
                                    Constraint.Constant(0), Constraint.Constant(0),
                                    Constraint.RelativeToParent((parent) =>
                                                                {
                                                                     return parent.Width;
                                                                }), 
                                    Constraint.RelativeToParent((parent) =>
                                                                {
                                                                     return parent.Height;
                                                                }));
        }

        private void ShowPopupBanner()
        {
            var list = GameRegistry.PopupList.PopupIdList;

            if (list.Count <= 0)
            {
                // With an empty queue and no finished load yet, this performs the first load that
                // the popup flow was holding back.
                if (HasWebViewLoaded == false)
                {
					ActionExecutor.ExecuteTask(InitialLoading);
                }
                PopupBackground.IsVisible = false;
                PopupBackgroundImage.IsVisible = false;

                return;
            }

            PopupBackground.IsVisible = true;
            // The shown time keeps the popups from showing again until the next reset hour.
            ActionExecutor.ExecuteTask(() => new PopupShow { LastShowTime = DateTime.Now }.SaveAsync());

            // After a page has loaded, the banner uses the resume style with no backdrop image.
            // Before that, it uses the startup style over the backdrop image above the footer.
            if (HasWebViewLoaded)
            {
                PopupBackgroundImage.IsVisible = false;
                // Dequeue removes the ID, so each ID in a fetched list is shown once.
                Popup.ShowResumePopupBanner(list.Dequeue());
            }
            else
            {
                PopupBackgroundImage.IsVisible = true;
                Popup.ShowStartUpPopupBanner(list.Dequeue());
            }
        }

        /// <summary>
        /// The body runs synchronously; the Task signature lets ExecuteTask and await call it.
        /// </summary>
        private async Task InitialLoading()
        {
            WebView.LoadUrl(GameRegistry.Setting.GetTopUrlWithAppliId());
        }

        private async Task PopupRemainingConfirmation()
        {
            // The token source lives only for this single fetch and is not cancelled here.
            using (var ts = new System.Threading.CancellationTokenSource())
            {
                // Replaces the shared list, so any IDs left in the previous queue are dropped.
                GameRegistry.PopupList = await new NoticeRepository().FindPopupListAsync(ts.Token);
            }
            ShowPopupBanner();
        }

        private void BuildAlertMessage()
        {
            Resolver.ImageSaveFinish += (s, e) =>
            {
                // Dialogs are raised through BeginInvokeOnMainThread, so the handler works
                // whatever thread raises the event.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (e.Success)
                    {
                        await UserDialog.AlertAsync<ImageSaveMessage>();
                    }
                    else
                    {
                        await UserDialog.AlertAsync<ImageSaveErrorMessage>();
                    }
                });
            };

            Resolver.NotificationField.AlertNotification = async (message) =>
            {
                await UserDialog.AlertAsync(message);
            };
        }

        private void RebuildFooter(FooterButtonResponse response)
        {
            Footer.SetFooterButton(response.FooterInfo);
            // Tap handlers belong to the FooterButton objects in ButtonList, so they are attached
            // again in case SetFooterButton rebuilt the list.
            Footer.SetEventAction();
        }

		protected override void OnTapBack(object s, bool isSupportClose)
        {
			// When isSupportClose is true, the web view history is left untouched.
			if (isSupportClose)
			{
				return;
			}
            WebView.TryGoBack();
        }
    }
}
