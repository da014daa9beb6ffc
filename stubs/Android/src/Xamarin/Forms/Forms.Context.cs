// Stand-in for Xamarin.Forms.Platform.Android's Forms.Context: the activity given to Forms.Init.
namespace Xamarin.Forms
{
    public static partial class Forms
    {
        public static global::Android.Content.Context Context { get; internal set; }
    }
}
