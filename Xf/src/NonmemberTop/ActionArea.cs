/*
 * Builds a centered vertical layout with a large play image button above a horizontal row holding
 * either one or two smaller image buttons. Every button size starts in design pixels and is scaled
 * by the ratio of LayoutResolver.NonmemberTopWidth to the 720 reference width. Each button's Tap
 * is re-raised as TapPlay, TapTransfer or TapRestore, with this view as sender. The constructor
 * rescales the size fields before it calls CreateDataActionArea, which reads them.
 */
using System;
using Xamarin.Forms;

namespace Xf
{
	namespace Page.NonmemberTop
	{
		class ActionArea : ContentView
		{
			/// <summary>
			/// 標準数値
			/// </summary>
			int standardWidth = 720;

			/// <summary>
			///  ゲームをはじめるボタン高さ
			/// </summary>
			int playHeight = 109;
			/// <summary>
			/// ゲームをはじめるボタン幅
			/// </summary>
			int playWidth = 572;

			/// <summary>
			///  引継ぎ・復元ボタン高さ
			/// </summary>
			int restoreHeight = 107;
			/// <summary>
			/// 引継ぎ・復元ボタン幅
			/// </summary>
			int restoreWidth = 281;
			/// <summary>
			/// エリアの縦サイズ
			/// </summary>
			public int AreaHeight;
			/// <summary>
			/// Raised through the null-conditional operator, so having no subscribers is harmless.
			/// </summary>
			public event EventHandler TapPlay;
			public event EventHandler TapTransfer;
			public event EventHandler TapRestore;
			public ActionArea (bool needRestore = true)
			{
				// Casting to float first avoids integer division, which would give 0 for any width
				// below 720. For example, a width of 360 gives a ratio of 0.5.
				float ratio = (float)(Domain.BL.Layout.LayoutResolver.NonmemberTopWidth) / standardWidth;
				// Each scaled value overwrites its field and is truncated toward zero, so with
				// ratio 0.5, 572 becomes 286 and 107 becomes 53.
				playHeight = (int)(playHeight * ratio);
				playWidth = (int)(playWidth * ratio);
				restoreHeight = (int)(restoreHeight * ratio);
				restoreWidth = (int)(restoreWidth * ratio);
				var play = new Xf.Controls.ImageButton ("btn_top_play_the_game.png"){ 
					HeightRequest = playHeight, WidthRequest = playWidth
				};
				play.Tap += (s,e)=>{
					TapPlay?.Invoke(this, new EventArgs());
				};

				var layout = new StackLayout ();
				layout.Children.Add (play);
				layout.Children.Add (CreateDataActionArea (needRestore));
				layout.Orientation = StackOrientation.Vertical;
				layout.HorizontalOptions = LayoutOptions.Center;
				layout.Spacing = 10d;

				Content = layout;
			}

			Xamarin.Forms.View CreateDataActionArea(bool needRestore){
				var layout = new StackLayout () { 
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.Center,
					Spacing = 10d
				};

				// When needRestore is true the row holds transfer and restore; otherwise it holds
				// only the transfer button, at the same scaled size.
				if (needRestore) {
					var transfer = new Xf.Controls.ImageButton ("btn_top_transfer.png"){ 
						HeightRequest = restoreHeight, WidthRequest = restoreWidth
					};
					transfer.Tap += (s,e)=>{
						TapTransfer?.Invoke(this, new EventArgs());
					};
					layout.Children.Add (transfer);

					var restore = new Xf.Controls.ImageButton ("btn_top_restore_data.png"){ 
						HeightRequest = restoreHeight, WidthRequest = restoreWidth
					};
					restore.Tap += (s,e)=>{
						TapRestore?.Invoke(this, new EventArgs());
					};
					layout.Children.Add (restore);

				} else {
					var transfer = new Xf.Controls.ImageButton ("btn_top_transfer.png"){ 
						HeightRequest = restoreHeight, WidthRequest = restoreWidth
					};
					transfer.Tap += (s,e)=>{
						TapTransfer?.Invoke(this,new EventArgs());
					};
					layout.Children.Add (transfer);
				}
				return layout;
			}

			/// <summary>
			/// Raises TapPlay with this view as sender, just as the play button's Tap handler does.
			/// </summary>
			void OnTapPlay (object s, EventArgs e)
			{
				TapPlay?.Invoke (this, new EventArgs ());
			}
		}
	}
}
