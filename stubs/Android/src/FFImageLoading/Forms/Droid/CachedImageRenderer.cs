// Stand-in for FFImageLoading's Android renderer set-up (FFImageLoading.Forms.Droid).
namespace FFImageLoading.Forms.Droid
{
    public class CachedImageRenderer
    {
        public static void Init()
        {
        }
    }
}
