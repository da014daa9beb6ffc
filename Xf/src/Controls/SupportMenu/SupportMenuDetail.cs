/*
 * Vertical list of image buttons. The contact button raises OnTapCallbackJSButton with Contact,
 * and six link buttons below it raise OnTapLoadUrlButton with their own URL, in array order.
 */
using System;
using Domain.Config.Support;
using Xamarin.Forms;

namespace Xf.Controls.SupportMenu
{
    /// <summary>
    /// Support menu's list: the contact window, run by the page's script, and the support pages.
    /// </summary>
    public class SupportMenuDetail : StackLayout
    {
        public event EventHandler<Uri> OnTapLoadUrlButton;

        public event EventHandler<CallbackJSButtonProperty> OnTapCallbackJSButton;

        public SupportMenuDetail()
        {
            // With no subscriber, a tap does nothing.
            SupportMenuHeader.AddButton(this, "btn_support_contact.png", () => OnTapCallbackJSButton?.Invoke(this, CallbackJSButtonProperty.Contact));

            // Each URL is read once, when the menu is built. The foreach gives every closure its
            // own link, so each button raises its own URL.
            foreach (var link in new (string Image, Uri Url)[]
            {
                ("btn_support_transfer.png", SupportConfig.TransferUrl),
                ("btn_support_device.png", SupportConfig.DeviceUrl),
                ("btn_support_agreement.png", SupportConfig.AgreementUrl),
                ("btn_support_license.png", SupportConfig.LicenseUrl),
                ("btn_support_privacy.png", SupportConfig.PrivacyUrl),
                ("btn_support_history.png", SupportConfig.HistoryUrl),
            })
            {
                SupportMenuHeader.AddButton(this, link.Image, () => OnTapLoadUrlButton?.Invoke(this, link.Url));
            }
        }
    }
}
