using System;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Core.Extensions
{
    /// <summary>
    /// Contains multiple extension methods to make life easier.
    /// </summary>
    public static class XamarinFormsExtensions
    {
        /// <summary>
        /// Executes an action when a tap gesture is recognized.
        /// </summary>
        /// <param name="view">The view to be attached.</param>
        /// <param name="action">The action to be executed.</param>
        public static void AddTapGesture(this View view, Action action)
        {
            // Each call adds another recognizer, so calling this twice on one view runs the action
            // twice per tap.
            view.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(action)
            });
        }

        /// <summary>
        /// Executes an action when a tap gesture is recognized.
        /// </summary>
        /// <param name="view">The view to be attached.</param>
        /// <param name="taskAction">The async action to be executed.</param>
        public static void AddTapGesture(this View view, Func<Task> taskAction)
        {
            // Command takes a plain Action, so the task is awaited inside an async void lambda.
            // The tap handler returns before the task ends, and no caller observes its result.
            view.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await taskAction.Invoke())
            });
        }

        /// <summary>
        /// Fades in the specified view.
        /// </summary>
        /// <param name="view">The view to animate.</param>
        /// <param name="length">The duration of the animation in milliseconds.</param>
        /// <param name="easing">The easing to apply to the animation.</param>
        /// <param name="opacity">The opacity to animate the view to.</param>
        public static async Task FadeIn(this View view, uint length, Easing easing = null, double opacity = 1.0)
        {
            // A null easing becomes Linear; the other animations here do the same.
            easing = easing ?? Easing.Linear;

            await view.FadeTo(opacity, length, easing);
        }

        /// <summary>
        /// Fades out the specified view.
        /// </summary>
        /// <param name="view">The view to animate.</param>
        /// <param name="length">The duration of the animation in milliseconds.</param>
        /// <param name="easing">The easing to apply to the animation.</param>
        /// <param name="opacity">The opacity to animate the view to.</param>
        public static async Task FadeOut(this View view, uint length, Easing easing = null, double opacity = 0.0)
        {
            // Unlike ScaleOut, this leaves IsVisible unchanged, so the view keeps its layout
            // space.
            easing = easing ?? Easing.Linear;

            await view.FadeTo(opacity, length, easing);
        }

        /// <summary>
        /// Scales in the specified view.
        /// </summary>
        /// <param name="view">The view to animate.</param>
        /// <param name="length">The duration of the animation in milliseconds.</param>
        /// <param name="easing">The easing to apply to the animation.</param>
        public static async Task ScaleIn(this View view, uint length, Easing easing = null)
        {
            easing = easing ?? Easing.Linear;

            // A zero length snaps the scale to 0 at once. Doing this before making the view
            // visible keeps it from flashing at full size.
            await view.ScaleTo(0.0, 0, easing);
            view.IsVisible = true;
            await view.ScaleTo(1.0, length, easing);
        }

        /// <summary>
        /// Scales out the specified view.
        /// </summary>
        /// <param name="view">The view to animate.</param>
        /// <param name="length">The duration of the animation in milliseconds.</param>
        /// <param name="easing">The easing to apply to the animation.</param>
        public static async Task ScaleOut(this View view, uint length, Easing easing = null)
        {
            easing = easing ?? Easing.Linear;

            // The view is hidden only after the scale reaches 0. ScaleIn resets the scale, so it
            // can show the view again.
            await view.ScaleTo(0.0, length, easing);
            view.IsVisible = false;
        }

        /// <summary>
        /// Slides a view to the left until it is centered.
        /// </summary>
        /// <param name="view">The view to animate.</param>
        /// <param name="length">The duration of the animation in milliseconds.</param>
        /// <param name="easing">The easing to apply to the animation.</param>
        /// <param name="scale">
        /// The target percentage to handle the width required. 1.0 is full width.
        /// </param>
        public static async Task SlideToLeftShow(this View view, uint length, Easing easing = null, double scale = 1.0)
        {
            easing = easing ?? Easing.Linear;

            // Width is read at call time, so the view must already be laid out. A width of 300
            // places it 300 units right, just off its own edge, before it becomes visible.
            await view.TranslateTo(view.Width, 0.0, 0, easing);
            view.IsVisible = true;
            await view.TranslateTo(0.0, 0.0, length, easing);
        }

        /// <summary>
        /// Slides a view to the right until it is hidden.
        /// </summary>
        /// <param name="view">The view to animate.</param>
        /// <param name="length">The duration of the animation in milliseconds.</param>
        /// <param name="easing">The easing to apply to the animation.</param>
        /// <param name="scale">
        /// The target percentage to handle the width required. 1.0 is full width.
        /// </param>
        public static async Task SlideToRightHide(this View view, uint length, Easing easing = null, double scale = 0.0)
        {
            easing = easing ?? Easing.Linear;

            // TranslationX stays at Width after hiding, which matches the start position
            // SlideToLeftShow sets.
            await view.TranslateTo(view.Width, 0.0, length, easing);
            view.IsVisible = false;
        }

        /// <summary>
        /// Fills the relative layout with the view.
        /// </summary>
        /// <param name="layout">The layout.</param>
        /// <param name="view">The view.</param>
        public static void AddFilledChild(this RelativeLayout layout, View view)
        {
            // Position stays pinned at 0,0, and the size is recomputed from the parent whenever
            // the layout resizes.
            layout.Children.Add(view,
                                Constraint.Constant(0.0),
                                Constraint.Constant(0.0),
                                Constraint.RelativeToParent(parent => parent.Width),
                                Constraint.RelativeToParent(parent => parent.Height));
        }

        /// <summary>
        /// Fills the relative layout with the width of the view.
        /// </summary>
        /// <param name="layout">The layout.</param>
        /// <param name="view">The view.</param>
        public static void AddFilledWidthChild(this RelativeLayout layout, View view)
        {
            // No height constraint is given, so the height comes from the view's own size request.
            layout.Children.Add(view,
                                Constraint.Constant(0.0),
                                Constraint.Constant(0.0),
                                Constraint.RelativeToParent(parent => parent.Width));
        }
    }
}
