using System;
using Core.Extensions;

namespace Xf.Controls
{
    /// <summary>
    /// Image that raises Tap when tapped.
    /// </summary>
    public class ImageButton : ResourceLoadableImage
    {
        public event EventHandler Tap;

        public ImageButton(string fileName) : base(fileName)
        {
            this.AddTapGesture(() => Tap?.Invoke(this, EventArgs.Empty));
        }
    }
}
