/*
 * Concrete contents page that passes the popup flag straight to its base page.
 */
namespace Xf.Page.Contents
{
    public class ContentsPage : ContentsPageBase
    {
		public ContentsPage(bool isShowPopup = true) : base(isShowPopup) {
		}
    }
}
