using System;
using System.Linq;
using Xamarin.Forms;

namespace Xf.Page
{
    public partial class PageBase
    {
        /// <summary>
        /// Static navigation helpers that act on the shared Instance page's navigation stack. Each
        /// push or pop is started without being awaited.
        /// </summary>
        public static void PopPage()
        {
            Instance.Navigation.PopAsync();
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor on T and throws if
        /// there is none.
        /// </summary>
        public static void NavigatePage<T>() where T : Xamarin.Forms.Page
        {
            Instance.Navigation.PushAsync(Activator.CreateInstance<T>());
        }

        public static void NavigatePage(System.Type type)
        {
            Instance.Navigation.PushAsync((Xamarin.Forms.Page)Activator.CreateInstance(type));
        }

        public static void NavigateModalPage<T>() where T : Xamarin.Forms.Page
        {
            Instance.Navigation.PushModalAsync(Activator.CreateInstance<T>());
        }

        public static void NavigatePage(Xamarin.Forms.Page page)
        {
            Instance.Navigation.PushAsync(page);
        }

        public static void RemovePage<T>() where T : PageBase
        {
            // Removes only the first page of type T in navigation stack order and does nothing if
            // no such page exists.
            var target = Instance.Navigation.NavigationStack.FirstOrDefault(p => p is T);
            if (target != null)
            {
                Instance.Navigation.RemovePage(target);
            }
        }
    }
}
