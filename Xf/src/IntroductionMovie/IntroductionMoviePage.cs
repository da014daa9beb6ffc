/*
 * Shows the opening movie full screen and, when it finishes, moves on to the non-member top page.
 * The movie starts each time the page appears, and it is stopped after the next page has been
 * pushed.
 */
using Xf.Controls;
using Xf.Controls.Media;
using Xf.Controls.UserDialogs;
using Xf.Page.Contents;
using Xf.Page.Movie;
using Xf.Page.NonmemberTop;
using Domain;
using Domain.BL.Sound;
using Xamarin.Forms;

namespace Xf.Page.IntroductionMovie
{
    internal class IntroductionMoviePage : PageBase
    {
        readonly MovieView movie = new MovieView(MovieType.Opening, true);

        public IntroductionMoviePage()
        {
           // Navigation is pushed before the movie is stopped; both happen on the movie's finish
           // event.
           movie.FinishedPlay += (s, e) =>
            {
                NavigatePage(new NonmemberTopPage());
                movie.Stop();
            };
            Content = movie;
        }

        protected override void OnAppearing()
        {

            base.OnAppearing();
                movie.Start();

        }
    }
}
