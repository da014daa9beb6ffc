/*
 * Builds the default footer as six enabled FooterButtonSetting values in order 1 to 6. Each has
 * only its main image file set, and its active and inactive images are empty. Each
 * DefaultFooterButton gets its own list, filled when it is constructed.
 */
using System.Collections.Generic;
using Core.EnumClass;
using Domain.BL.Footer;
using Domain.Config.Support;

namespace Xf.Controls.Footer
{
    /// <summary>
    /// The six footer buttons shown until the page sends its own.
    /// </summary>
    public class DefaultFooterButton
    {
        /// <summary>
        /// Button 3 carries an absolute URL and button 6 a relative path, which WebViewPageBase
        /// resolves against ContentsUrl; button 5 carries a script instead of a URL.
        /// </summary>
        public List<FooterButtonSetting> DefaultInformation { get; } = new List<FooterButtonSetting>
        {
            Create(1, "btn_footer_back.png", FooterButtonActionType.Back),
            Create(2, "btn_footer_reload.png", FooterButtonActionType.Reload),
            Create(3, "btn_footer_help.png", FooterButtonActionType.UrlLink, SupportConfig.HowToPlayUrl.AbsoluteUri),
            Create(4, "btn_footer_support.png", FooterButtonActionType.Support),
            Create(5, "btn_footer_contact.png", FooterButtonActionType.CallbackJS, script: CallbackJSButtonProperty.Contact.CallbackScript),
            Create(6, "btn_footer_mypage.png", FooterButtonActionType.UrlLink, "mypage/top"),
        };

        /// <summary>
        /// Url and script default to empty; script is passed by name so that url stays empty.
        /// </summary>
        static FooterButtonSetting Create(int order, string image, FooterButtonActionType type, string url = "", string script = "")
        {
            return new FooterButtonSetting
            {
                Order = order,
                Enabled = true,
                FooterButtonImage = new ButtonImage { ImageFileName = image },
                FooterActiveButtonImage = new ButtonImage(),
                FooterInActiveButtonImage = new ButtonImage(),
                FooterButtonAction = new ButtonAction { ActionType = type, Url = url, CallbackScript = script },
            };
        }
    }
}
