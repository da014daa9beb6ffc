/*
 * Handles the URLs that the contents web view intercepts. ShouldOverrideUrlLoading asks the URL
 * handler, whose events start either a JS API call or a link API call. A JS API call runs its
 * controller, maps the response type to one of this view model's events, and then raises
 * OnInjectJs with the script the controller builds. A link API call runs its controller, and its
 * response is passed on to a handler that does nothing with it.
 */
using System;
using System.Threading.Tasks;
using Domain;
using Domain.BL.Cache;
using Domain.BL.JsApi;
using Domain.BL.Contents;
using Domain.BL.LinkApi;
using Domain.BL.Member;
using Domain.BL.Sound;
using Domain.BL.Support;
using Domain.BL.Url;
using Domain.BL.Footer;
using Domain.Config.Message;
using Xf.Controls.UserDialogs;

namespace Xf.Page.Contents
{
    class ContentsPageViewModel
    {
        public event EventHandler<string> OnInjectJs;
        public event EventHandler<FooterButtonResponse> OnRebuildFooter;
        public event EventHandler<MoviePlayResponse> OnPlayMovie;
        public event EventHandler OnClearCache;
        public event EventHandler OnSupportMenu;
        readonly ContentsUrlHandler urlHandler = new ContentsUrlHandler();

        public ContentsPageViewModel()
        {
            BindUrlHandlerEvent();
        }

        void BindUrlHandlerEvent()
        {
            // Each handler passes only the url from the event args on to the matching execute
            // method.
            urlHandler.OnJsApiRequested += (s, e) => ActionExecutor.ExecuteTask(() => ExecuteJsApiAsync(e.Url));
            urlHandler.OnJsAppControlRequested += (s, e) => ActionExecutor.ExecuteTask(() => ExecuteAppControlAsync(e.Url));
        }

        public bool ShouldOverrideUrlLoading(string url)
        {
            // A relative or malformed url makes the Uri constructor throw here, before the handler
            // is asked.
            return urlHandler.ShouldHandle(new Uri(url));
        }

        /// <summary>
        /// The response script is always injected after the response has been handled, whatever
        /// kind of response it was.
        /// </summary>
        public async Task ExecuteJsApiAsync(Uri url)
        {
            var controller = new JsApiController(url);
            await controller.ExecuteAsync();
            HandleJsApiResponseIfNeeded(controller.response);
            // OnInjectJs is raised without a null check, so a subscriber must be attached before
            // any JS API call finishes.
            OnInjectJs(this, controller.BuildResponseScript());
        }

        /// <summary>
        /// Checks the response types in a fixed order and raises at most one event. A null
        /// response, or any other type, matches nothing and raises no event.
        /// </summary>
        void HandleJsApiResponseIfNeeded(IJsApiResponse response)
        {
            var footerResponse = response as FooterButtonResponse;
            if (footerResponse != null)
            {
                // Unlike the other events, this one is raised without a null check, so a footer
                // response with no subscriber throws.
                OnRebuildFooter(this, footerResponse);
                return;
            }

            var movieResponse = response as MoviePlayResponse;
            if (movieResponse != null)
            {
                // The movie, cache and support events are skipped silently when nobody subscribes.
                if (OnPlayMovie != null)
                    OnPlayMovie(this, movieResponse);
                return;
            }

            if (response is CacheClearResponse)
            {
                if (OnClearCache != null)
                    OnClearCache(this, EventArgs.Empty);
                return;
            }

            if (response is SupportOpenResponse)
            {
                if (OnSupportMenu != null)
                    OnSupportMenu(this, EventArgs.Empty);
                return;
            }
        }

        public async Task ExecuteAppControlAsync(Uri url)
        {
            var controller = new LinkApiController(url);
            await controller.ExecuteAsync();
            HandleLinkApiResponseIfNeeded(controller.response);
        }

        /// <summary>
        /// Link API responses are currently ignored.
        /// </summary>
        void HandleLinkApiResponseIfNeeded(ILinkApiResponse response)
        {
        }
    }
}
