namespace Xf.Controls.SupportMenu
{
    /// <summary>
    /// Title image at the top of the support menu.
    /// </summary>
    public class SupportMenuTitle : ResourceLoadableImage
    {
        public SupportMenuTitle() : base("support_title.png")
        {
        }
    }
}
