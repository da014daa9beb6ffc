using Xamarin.Forms;

namespace Xf.Controls
{
    /// <summary>
    /// Image stretched to fill its bounds.
    /// </summary>
    public class FillImage : ResourceLoadableImage
    {
        public FillImage(string fileName) : base(fileName)
        {
            Aspect = Aspect.Fill;
        }
    }
}
