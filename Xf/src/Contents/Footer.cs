/*
 * Builds a footer bar of six buttons over a belt image, with a loading spinner that shares the
 * last grid cell. The constructor lays out the layers, fills ButtonList from default button info
 * and places the buttons in a grid. Later, SetFooterButton swaps in new settings only when they
 * differ from the current buttons and contain exactly six entries. Each tap is routed by the
 * button's action type to a public Action that the owner assigns. Because handlers attach to the
 * button objects themselves, a rebuilt list needs SetEventAction again. OnStartLoading and
 * OnFinishLoading swap the sixth button for the spinner and back.
 */
using Xamarin.Forms;
using Xf.Controls;
using Xf.Controls.Footer;
using Domain.BL.Footer;
using System.Collections.Generic;
using System;
using Core.Extensions;
using Core.EnumClass;
using Domain.BL.Layout;
using Domain;

namespace Xf.Page.Contents
{
    public class Footer : RelativeLayout
    {
        /// <summary>
        /// Must match the six grid columns and the fixed indexes 0 to 5 used in SetButtonLayout,
        /// OnStartLoading and OnFinishLoading.
        /// </summary>
        public const int MaxButtonNumber = 6;

        public readonly int FooterHeight;
        /// <summary>
        /// These delegates are null until the owner sets them; taps routed to an unset delegate do
        /// nothing, because of ?.Invoke.
        /// </summary>
        public Action TapBack;
        public Action TapReload;
        public Action<object> TapUrlLink;
        public Action TapSupport;
        public Action<object> TapCallbackJS;

        private RelativeLayout FooterLayout;
        private Grid GridFooterMenuButton;
        private List<FooterButton> ButtonList;
        private readonly ActivityIndicator LoadingIcon;

        public Footer()
        {
            FooterHeight = LayoutResolver.FooterHeight;
            FooterLayout = new RelativeLayout();

            // The top padding centres the content row; for example, a footer height of 60 and a
            // content height of 50 give 5. The columns total 5.4 stars, so on a 540-wide screen
            // the outer two are 70 wide and the inner four are 100 wide.
            GridFooterMenuButton = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Padding = new Thickness(0, (LayoutResolver.FooterHeight - LayoutResolver.FooterContentHeight) / 2, 0, 0),
                ColumnSpacing = 0,
                RowDefinitions = {
                    new RowDefinition { Height = LayoutResolver.FooterContentHeight },
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(0.7, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.7, GridUnitType.Star) },
                },
            };

            ButtonList = new List<FooterButton>();

            // Device.OnPlatform takes its iOS, Android and Windows Phone values in that order, so
            // the spinner is scaled 1.6 on iOS only.
            LoadingIcon = new ActivityIndicator
            {
                IsRunning = false,
                Color = Color.Black,
                Scale = Device.OnPlatform(1.6f, 1, 1),
            };

            HeightRequest = FooterHeight;
            WidthRequest = Resolver.Device.ScreenWidth;

            // The default settings must yield six buttons; otherwise ButtonList stays empty and
            // SetButtonLayout throws on its fixed indexes.
            SetFooterLayout();
            var initSettings = new FooterButtonSettings();
            initSettings.Information = new DefaultFooterButton().DefaultInformation;
            SetFooterData(initSettings);
            SetDefaultButtonImage();
            SetButtonLayout();
            SetEventAction();
        }

        private void SetFooterLayout()
        {
            var absoluteLayout = new AbsoluteLayout();
            var bg_image = new FillImage("bg_footer_belt.png")
            {
                HeightRequest = FooterHeight,
                WidthRequest = LayoutResolver.WebViewWidth,
                Aspect = Aspect.AspectFill,
            };
            // Proportional position (0, 1) pins the auto-sized belt image to the bottom edge of
            // its layout.
            AbsoluteLayout.SetLayoutFlags(bg_image, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(bg_image, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            absoluteLayout.Children.Add(bg_image);

            Children.Add(absoluteLayout,
                Constraint.Constant(0), Constraint.Constant(0), Constraint.RelativeToParent(p => p.Width), Constraint.Constant(FooterHeight));

            // FooterLayout is added after the belt layer, so the buttons draw above the image.
            Children.Add(FooterLayout,
                Constraint.Constant(0), Constraint.Constant(0), Constraint.RelativeToParent(p => p.Width), Constraint.Constant(FooterHeight));
        }

        public void SetFooterButton(FooterButtonSettings footerSettings)
        {
            // ComparingFooterButton returns true when any current button differs from the settings,
            // so settings identical to what is shown are skipped.
            if (ComparingFooterButton(footerSettings) == false)
            {
                return;
            }

            // On a count other than six the buttons shown are kept.
            if (SetFooterData(footerSettings) == false)
            {
                return;
            }

            SetButtonImage();
            SetButtonLayout();
        }

        private bool ComparingFooterButton(FooterButtonSettings footerSettings)
        {
            // On an empty ButtonList, Exists returns false, so the new settings are ignored.
            return ButtonList.Exists(button =>
             {
                 return footerSettings.ComparerTo(button.ButtonInformation);
             });
        }

        /// <summary>
        /// Rebuilds ButtonList from the settings when they hold exactly MaxButtonNumber buttons,
        /// and reports whether they did.
        /// </summary>
        private bool SetFooterData(FooterButtonSettings footerSettings)
        {
            try
            {
                // Builds into a local list, so ButtonList is untouched when the count is wrong or
                // a button constructor throws. The exception propagates to the caller.
                var buttons = new List<FooterButton>();
                footerSettings.ForEach(x =>
                {
                    buttons.Add(new FooterButton(x));
                });

                if (buttons.Count != MaxButtonNumber)
                {
                    return false;
                }
                ButtonList = buttons;
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        private void SetButtonImage()
        {
            ButtonList.ForEach(x =>
            {
                // Applies the images from each button's current information; the constructor uses
                // SetDefaultButtonImage instead.
                x.SetFooterButton();
            });
        }

        private void SetDefaultButtonImage()
        {
            ButtonList.ForEach(x =>
            {
                x.SetDefaultFooterButton();
            });
        }

        /// <summary>
        /// Clears the grid and takes it out of the layout first so repeated calls do not stack
        /// duplicate children; assumes ButtonList holds at least six entries or indexing throws.
        /// </summary>
        private void SetButtonLayout()
        {
            GridFooterMenuButton.Children.Clear();
            GridFooterMenuButton.Children.Add(ButtonList[0], 0, 0);
            GridFooterMenuButton.Children.Add(ButtonList[1], 1, 0);
            GridFooterMenuButton.Children.Add(ButtonList[2], 2, 0);
            GridFooterMenuButton.Children.Add(ButtonList[3], 3, 0);
            GridFooterMenuButton.Children.Add(ButtonList[4], 4, 0);
            GridFooterMenuButton.Children.Add(ButtonList[5], 5, 0);
            // The spinner shares cell (5,0) with the sixth button and is added after it, so it
            // draws on top. The two are shown alternately by OnStartLoading and OnFinishLoading.
            GridFooterMenuButton.Children.Add(LoadingIcon, 5, 0);

            FooterLayout.Children.Remove(GridFooterMenuButton);
            FooterLayout.Children.Add(GridFooterMenuButton,
                Constraint.Constant(0), Constraint.Constant(0), Constraint.RelativeToParent(p => p.Width), Constraint.RelativeToParent(p => p.Height));

        }
        public void SetEventAction()
        {
            ButtonList.ForEach(x =>
            {
                // Tap is assigned rather than added to, so calling SetEventAction again replaces
                // each handler instead of stacking them.
                x.Tap = (sender, e) =>
                {
                    // Enabled is read at tap time, so disabling a button later, as
                    // SetActiveFooterButton does, takes effect without rewiring.
                    if (x.ButtonInformation.Enabled == false)
                    {
                        return;
                    }
                    switch (x.ButtonInformation.FooterButtonAction.ActionType)
                    {
                        case FooterButtonActionType.None:
                            return;
                        case FooterButtonActionType.Back:
                            TapBack?.Invoke();
                            return;
                        case FooterButtonActionType.Reload:
                            TapReload?.Invoke();
                            return;
                        case FooterButtonActionType.UrlLink:
                            // UrlLink and CallbackJS pass the tapped button as sender, so the
                            // owner can read that button's data.
                            TapUrlLink?.Invoke(sender);
                            return;
                        case FooterButtonActionType.Support:
                            TapSupport?.Invoke();
                            return;
                        case FooterButtonActionType.CallbackJS:
                            TapCallbackJS?.Invoke(sender);
                            return;
                        default:
                            return;
                    }
                };
            });
        }

        public void OnStartLoading()
        {
            // Hides the sixth button so the spinner can show in its cell; this requires ButtonList
            // to hold at least six entries.
            ButtonList[5].IsVisible = false;
            LoadingIcon.IsRunning = true;
            LoadingIcon.IsVisible = true;
        }

        public void OnFinishLoading()
        {
            LoadingIcon.IsRunning = false;
            LoadingIcon.IsVisible = false;
            ButtonList[5].IsVisible = true;

        }

        public void SetActiveFooterButton()
        {
            ButtonList.ForEach(button =>
            {
                // Disables and redraws every CallbackJS button; their taps then stop at the
                // Enabled check.
                if (button.ButtonInformation.FooterButtonAction.ActionType == FooterButtonActionType.CallbackJS)
                {
                    button.ButtonInformation.Enabled = false;
                    button.SetFooterButton();
                }
            });
        }
    }
}
