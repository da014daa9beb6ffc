// Stand-in for Mono.Android's Android.Graphics types named by the app.
namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
    }

    public enum Format
    {
    }
}
