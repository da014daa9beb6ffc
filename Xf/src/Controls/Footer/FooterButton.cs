using System;
using Core.Extensions;
using Domain.BL.Footer;
using Xamarin.Forms;

namespace Xf.Controls.Footer
{
    /// <summary>
    /// Footer button drawn from its setting's image; Tap gets the button as sender.
    /// </summary>
    public class FooterButton : Image
    {
        public FooterButtonSetting ButtonInformation { get; }

        public EventHandler Tap;

        public FooterButton(FooterButtonSetting setting)
        {
            ButtonInformation = setting;
            this.AddTapGesture(() => Tap?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Shows the image from the contents server.
        /// </summary>
        public void SetFooterButton()
        {
            Source = ImageSource.FromUri(ButtonInformation.GetDisplayImageUrl());
        }

        /// <summary>
        /// Shows the image shipped with the app.
        /// </summary>
        public void SetDefaultFooterButton()
        {
            Source = ImageSource.FromFile(ButtonInformation.GetDisplayImageFileName());
        }
    }
}
