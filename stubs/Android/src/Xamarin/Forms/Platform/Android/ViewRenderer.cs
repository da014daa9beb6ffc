// Stand-in for Xamarin.Forms.Platform.Android's view renderers: a renderer is attached to its Forms
// element, owns the native control it sets, and hears of element changes.
using System;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer : IDisposable
    {
        VisualElement Element { get; }

        global::Android.Views.View View { get; }

        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.View, IVisualElementRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        global::Android.Views.View IVisualElementRenderer.View => Control;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        /// <summary>
        /// This only stores the control, while Forms on Android also adds it as the renderer's
        /// child view.
        /// </summary>
        protected void SetNativeControl(TNativeView control) => Control = control;

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }
    }

    /// <summary>
    /// Which renderer belongs to which element.
    /// </summary>
    public static class Platform
    {
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        public static IVisualElementRenderer GetRenderer(VisualElement element) => renderers.TryGetValue(element, out var renderer) ? renderer : null;

        /// <summary>
        /// Creates and attaches the registered renderer of an element that has none.
        /// </summary>
        internal static void CreateRendererIfNeeded(Element element)
        {
            if (!(element is VisualElement visual) || GetRenderer(visual) != null)
            {
                return;
            }
            var type = Internals.Registrar.Registered.GetHandlerTypeForObject(visual);
            // An element with no registered renderer gets none in this stub, while Forms on
            // Android falls back to a default renderer.
            if (type == null || !typeof(IVisualElementRenderer).IsAssignableFrom(type))
            {
                return;
            }
            var renderer = (IVisualElementRenderer)Activator.CreateInstance(type);
            renderers.Add(visual, renderer);
            renderer.SetElement(visual);
        }
    }
}
