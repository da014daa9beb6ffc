using System;
using Xamarin.Forms;

namespace Xf.Controls.Images
{
    /// <summary>
    /// Animated GIF view; the renderer sets Start, which shows and animates the given bytes.
    /// </summary>
    public class XGifImage : View
    {
        public Action<byte[]> Start { get; set; }
    }
}
