/*
 * Builds a movie screen: a filled background image with a VideoView on top, scaled to the screen
 * height and centred, narrowed to the screen width when needed. The VideoView's finish callback is
 * passed on as this view's FinishedPlay event. Start and Stop hand the player calls to
 * ActionExecutor.
 */
using Core.Extensions;
using Domain;
using Domain.BL.Sound;
using Xf.Controls;
using Xf.Controls.Media;
using Xamarin.Forms;

namespace Xf.Page.Movie
{
    public class MovieView : ContentView
    {
        VideoView view;
        /// <summary>
        /// Public delegate field that handlers are added to with +=; it is raised when the inner
        /// VideoView reports that playback has finished.
        /// </summary>
        public System.EventHandler FinishedPlay;

        const int MovieImageHeight = 640;
        const int MovieImageWidth = 360;

        public MovieView(MovieType type, bool isControllerHidden = false, bool isFromWebView = false)
        {
            var isHidden = isControllerHidden;
            // Passing true does not always hide the controller. It is hidden only when the user
            // option IsMoviePlay is off; passing false always shows it.
            if (isControllerHidden)
            {
                isHidden = !GameRegistry.UserOption.IsMoviePlay;
            }

            var backGround = new RelativeLayout();
            var back = new ResourceLoadableImage("bg_popup_banner.png")
            {
                Aspect = Aspect.AspectFill
            };

            backGround.Children.Add(back,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));

            // Scales the 360 by 640 movie to the screen height, keeping its aspect. On a 1440 by
            // 1920 screen, width = 360 × 3 = 1080 and x = (1440 − 1080) / 2 = 180. On a 1080 by
            // 1920 screen, x comes out as 0.
            var width = MovieImageWidth * (Domain.Resolver.Device.ScreenHeight / (double)MovieImageHeight);
            var x = (int)((Domain.Resolver.Device.ScreenWidth - width) / 2);
            // When the movie would be as wide as the screen or wider, it is narrowed to the screen
            // width and starts at the left edge.
            if (x <= 0)
            {
                width = Domain.Resolver.Device.ScreenWidth;
                x = 0;
            }
            view = new VideoView
            {
                FileSource = type.GetName(),
                IsControllerHidden = isHidden,
                IsPlayFromWebView = isFromWebView
            };
       
            backGround.Children.Add(view,
              Constraint.Constant(x),
              Constraint.Constant(0),
              Constraint.RelativeToParent(p => width),
              Constraint.RelativeToParent(p => p.Height)
              );

            Content = backGround;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
            BackgroundColor = Color.White;

            view.FinishedPlay = () =>
            {
                FinishedPlay?.Invoke(this, System.EventArgs.Empty);
            };
        }

        public void Start()
        {
            ActionExecutor.Execute(view.Start);
        }

        public void Stop()
        {
            ActionExecutor.Execute(view.Stop);
        }
    }
}
