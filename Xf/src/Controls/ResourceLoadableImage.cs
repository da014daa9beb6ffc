using Xamarin.Forms;

namespace Xf.Controls
{
    /// <summary>
    /// Image shown from an image file shipped with the app.
    /// </summary>
    public class ResourceLoadableImage : Image
    {
        public ResourceLoadableImage(string fileName)
        {
            Source = ImageSource.FromFile(fileName);
        }
    }
}
