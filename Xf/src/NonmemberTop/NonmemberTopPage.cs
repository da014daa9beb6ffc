using System;
using Core.Extensions;
using Domain;
using Domain.BL.Game;
using Domain.BL.Member;
using Domain.BL.Layout;
using Domain.BL.Maintenance;
using Domain.BL.Sound;
using Domain.Config.Message;
using Xf.Controls;
using Xf.Controls.UserDialogs;
using Xf.Extensions;
using Xf.Page.Contents;
using Xf.Page.Transfer;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace Xf.Page.NonmemberTop
{
    /// <summary>
    /// Entry page for users who are not members, offering play, restore and transfer. All three
    /// taps go through OnTapAction, which lets only one action run at a time. It runs a service
    /// check and a maintenance check before each action and repeats the whole sequence after any
    /// exception. A successful action pushes a page and sets isNavigatePage, which blocks further
    /// taps until OnAppearing clears it. The constructor also starts the background music and
    /// removes all web view cookies.
    /// </summary>
    public class NonmemberTopPage : PageBase
    {
        /// <summary>
        /// Set once a navigation has been pushed, so later taps on this page do nothing until it
        /// shows again.
        /// </summary>
        bool isNavigatePage;
        /// <summary>
        /// False while a tap's sequence is running, so a second tap is ignored until the first
        /// finishes.
        /// </summary>
        bool isActionEnabled = true;

        public NonmemberTopPage()
        {
            var mainLayout = new RelativeLayout();
            SetBackGround(mainLayout);

            var actionArea = new ActionArea(GameRegistry.RecoveryData.Exists);
            actionArea.TapPlay += (s, e) => OnTapAction(OnTapPlay);
            actionArea.TapRestore += (s, e) => OnTapAction(OnTapRestore);
            actionArea.TapTransfer += (s, e) => OnTapAction(OnTapTransfer);

            mainLayout.Children.Add(
                    actionArea,
                    Constraint.Constant(LayoutResolver.NonmemberTopXConstraint),
                    Constraint.RelativeToParent(p => LayoutResolver.NonmemberLayoutFromBottom ? p.Height - (actionArea.AreaHeight * 1.05f) : p.Height * 0.734375),
                    LayoutResolver.IsFullScreen ? Constraint.RelativeToParent(p => p.Width) : Constraint.Constant(LayoutResolver.NonmemberTopWidth)
                );

            Content = mainLayout;
            ActionExecutor.ExecuteTask(() => BgmPlayer.Instance.Play("bgm01"));
            Domain.Resolver.WebViewCookieService.RemoveAllCookie();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            isNavigatePage = false;
        }

        void SetBackGround(RelativeLayout mainLayout)
        {
            // Without layout resolution the top image is the whole background. With it, the common
            // background fills the page and the top image is placed as a child at the same x and
            // width as the action area.
            if (!LayoutResolver.NeedResolve)
            {
                mainLayout.SetBackGroundImage("nonmember_top.jpg");
                return;
            }

            mainLayout.SetBackGroundImage("bg_common.png");
            var image = new ResourceLoadableImage("nonmember_top.jpg");
            mainLayout.Children.Add(
                image,
                Constraint.Constant(LayoutResolver.NonmemberTopXConstraint),
                Constraint.Constant(0),
                Constraint.Constant(LayoutResolver.NonmemberTopWidth),
                LayoutResolver.IsFullScreen
                    ? Constraint.RelativeToParent(p => p.Height)
                    : Constraint.Constant(Domain.Resolver.Device.ScreenHeight)
                    );
        }

        /// <summary>
        /// Runs the service check, the maintenance check and then the action, retrying them after a
        /// communication error alert until they finish without throwing. The user cannot leave this loop except by
        /// success.
        /// </summary>
        async void OnTapAction(Func<Task> action)
        {
            if (!isActionEnabled || isNavigatePage)
            {
                return;
            }

            isActionEnabled = false;

            while (true)
            {
                try
                {
                    await ServiceCheckDisplayMessageIfNeeded(true);
                    // A maintenance state shows its alert and skips the action, and the loop then
                    // ends as if the action had succeeded.
                    if (!await DisplayMessageIfMaintenanceState())
                    {
                        await action();
                    }
                }
                catch
                {
                    // This catch also covers exceptions thrown by the action itself, so a failed
                    // game start or restore repeats the service and maintenance checks too.
                    await UserDialog.AlertCommunicationErrorAsync();
                    continue;
                }

                break;
            }

            // Taps are enabled again only after the last pass, so none start while a retry runs.
            isActionEnabled = true;
        }

        /// <summary>
        /// Navigates at once and returns a completed task, so OnTapAction's loop ends on its first
        /// pass.
        /// </summary>
        Task OnTapTransfer()
        {
            NavigatePage(new TransferPage());
            isNavigatePage = true;
            return Task.FromResult(true);
        }

        async Task OnTapRestore()
        {
            try
            {
                if (!await UserDialog.ConfirmAsync<RestoreConfirmationMessage>())
                {
                    return;
                }

                await new GameRestoreTask().RunAsync();
                NavigatePage(new ContentsPage(false));
                isNavigatePage = true;
            }
            catch (FailedToRestoreException)
            {
                await UserDialog.AlertAsync<RestoreErrorMessage>();
            }
        }

        async Task OnTapPlay()
        {
            // A false here can also mean the user chose restore instead; ConfirmGameStart has
            // already run it in that case.
            if (!await ConfirmGameStart())
            {
                return;
            }

            await new GameStartTask().RunAsync();
            NavigatePage(new ContentsPage(false));
            isNavigatePage = true;
        }

        async Task<bool> DisplayMessageIfMaintenanceState()
        {
            var result = await new MaintenanceRepository().FindStatusAsync();
            if (result.IsMaintenance)
            {
                await UserDialog.AlertAsync<MaintenanceMessage>();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true to start a new game. With no recovery data it starts without asking. With
        /// recovery data, declining the start prompt asks for initialization and starts only if the
        /// user confirms. Accepting the start prompt runs the restore and returns false, so
        /// OnTapPlay does not also start a new game.
        /// </summary>
        async Task<bool> ConfirmGameStart()
        {
            if (!GameRegistry.RecoveryData.Exists)
            {
                return true;
            }

            if (!await UserDialog.ConfirmAsync<GameStartMessage>())
            {
                //はじめからを選択
                if (await UserDialog.ConfirmAsync<InitializationConfirmationMessage>())
                {
                    return true;
                }

                return false;
            }
            else
            {
                //引継ぎを選択
                await OnTapRestore();

                return false;
            }
        }
    }
}
