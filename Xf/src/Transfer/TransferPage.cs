/*
 * Shows the transfer site in a web view and lets TransferUrlHandler inspect every navigation. When
 * the handler raises OnTransfer, ReflectAsync sends the URL's query as a JSON object to
 * TransferService. It then confirms completion and opens ContentsPage, or, on any exception, lets
 * the user retry or leave.
 */
using System;
using System.Threading.Tasks;
using Core.Extensions;
using Domain;
using Domain.BL.Error;
using Domain.BL.Transfer;
using Domain.Config.Message;
using Xf.Controls.UserDialogs;
using Xf.Controls.Web;
using Xf.Page.Contents;

namespace Xf.Page.Transfer
{
    /// <summary>
    /// The platform's transfer web page; its response URL carries the transferred member's play
    /// data.
    /// </summary>
    public class TransferPage : PageBase
    {
        readonly XWebView webView = new XWebView();

        readonly TransferUrlHandler urlHandler = new TransferUrlHandler();

        public TransferPage()
        {
            // Subscribed before the first LoadUrl, so no navigation is missed.
            urlHandler.OnTransfer += (s, e) => ActionExecutor.ExecuteTask(() => ReflectAsync(e.Url));
            webView.UserAgent = GameRegistry.Player.GetUserAgent();
            // new Uri throws for a relative or malformed address.
            webView.ShouldOverrideUrlLoadingAction = (url) => urlHandler.ShouldHandle(new Uri(url));
            Content = webView;
            webView.LoadUrl(TransferConfig.TopUrl);
        }

        /// <summary>
        /// On failure the user may enter the code again or go back.
        /// </summary>
        async Task ReflectAsync(Uri url)
        {
            try
            {
                // A query of a=1&b=x gives {"a":"1","b":"x"}; a repeated key sends its last value.
                await new TransferService().ReflectAsync(url.ParseQueryToJson());
            }
            catch (Exception e)
            {
                ErrorHandler.Handle(e);
                if (await UserDialog.ConfirmAsync<TransferErrorMessage>())
                {
                    webView.LoadUrl(TransferConfig.TopUrl);
                }
                else
                {
                    PopPage();
                }
                return;
            }

            await UserDialog.AlertAsync<TransferCompleteMessage>();
            NavigatePage(new ContentsPage());
        }
    }
}
