using Domain;
using Domain.BL.Sound;
using Xamarin.Forms;

namespace Xf.Page.Movie
{
    /// <summary>
    /// Places a movie over a RelativeLayout and takes it out again when playback ends. Construction
    /// adds the view to the layout, Play starts it, and the finish handler stops it and removes it.
    /// </summary>
    public class MoviePlayer
    {
        MovieView movie;

        public MoviePlayer(MovieType type, RelativeLayout layout)
        {
            movie = new MovieView(type, false, true);
            movie.FinishedPlay += (sd, ev) =>
            {
                movie.Stop();
                layout.Children.Remove(movie);
            };

            // The movie begins MovieUpSize above the parent's top and is MovieUpSize taller than
            // the parent, so its bottom edge lines up with the parent's bottom.
            layout.Children.Add(movie,
                Constraint.Constant(0),
                Constraint.Constant(-Domain.Resolver.Device.MovieUpSize),
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height + Domain.Resolver.Device.MovieUpSize)
                );
        }

        public void Play()
        {
            movie.Start();
        }
    }
}
