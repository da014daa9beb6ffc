/*
 * A slide-in support panel that stacks a title, a header and a detail section and re-raises their
 * taps as its own events. The panel starts hidden. SwitchVisible toggles it with a 200 ms slide,
 * and IsAnimating stops overlapping toggles and drops detail taps made while it slides.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain;
using Xamarin.Forms;
using Xf.Extensions;

namespace Xf.Page.Contents
{
	public class SupportMenu : RelativeLayout
	{
		public event System.EventHandler<System.Uri> OnLoadUrl;

		public event System.EventHandler<Xf.Controls.CallbackJSButtonProperty> OnCallbackJS;

		public event System.EventHandler OnPlayMovie;

		public event System.EventHandler TapReload;

		public event System.EventHandler TapCacheClear;

		/// <summary>
		/// Set only by SwitchVisible, so calling Show or Hide directly does not guard against other
		/// taps.
		/// </summary>
		private bool IsAnimating;

		public SupportMenu()
		{
			var mainLayout = new StackLayout
			{
				Spacing = 0,
			};

			this.SetBackGroundImage("bg_support.png");

			var title = new Xf.Controls.SupportMenu.SupportMenuTitle();

			var header = new Xf.Controls.SupportMenu.SupportMenuHeader();
			// Movie and URL taps close the menu before raising their event, while reload and cache
			// clear leave it open. Header taps raise their event even during a slide; only the
			// toggle is ignored.
			header.OnTapMovieButton += (s, e) =>
			{
				this.SwitchVisible();
				OnPlayMovie?.Invoke(this, e);
			};

			header.OnTapReload += (s, e) =>
			{
				TapReload?.Invoke(this, e);
			};

			header.OnTapCacheClear += (s, e) =>
			 {
				 TapCacheClear?.Invoke(this, e);
			 };

			header.OnTapLoadUrlButton += (s, e) => {
				this.SwitchVisible();
				OnLoadUrl?.Invoke(this, e);
			};

			var detail = new Controls.SupportMenu.SupportMenuDetail();

			detail.OnTapLoadUrlButton += (s, e) => {
				if(IsAnimating){
					return;
				}
				this.SwitchVisible();
				OnLoadUrl?.Invoke(this, e);
			};

			detail.OnTapCallbackJSButton += (s, e) => {
				if(IsAnimating){
					return;
				}
				this.SwitchVisible();
				OnCallbackJS?.Invoke(this, e);
			};

			mainLayout.Children.Add(title);
			mainLayout.Children.Add(header);
			mainLayout.Children.Add(detail);

			this.AddFilledWidthChild(mainLayout);

			this.IsVisible = false;
		}

		public async void SwitchVisible()
		{
			if(IsAnimating)
			{
				return;
			}
			IsAnimating = true;
			if (this.IsVisible)
			{
				await Hide();
			}
			else
			{
				await Show();
			}
			IsAnimating = false;
		}

		public async Task<bool> Show()
		{
			// Returns false without animating when the panel is already shown; Hide does the same
			// when it is already hidden.
			if (this.IsVisible)
			{
				return false;
			}

			await this.SlideToLeftShow(200u,null,1);

			return true;
		}

		public async Task<bool> Hide()
		{
			if (!this.IsVisible)
			{
				return false;
			}

			await this.SlideToRightHide(200u,null,0);

			return true;
		}
	}
}
