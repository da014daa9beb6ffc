// Stand-in for Mono.Android's Android.App.Application: the app process's application object.
using System;
using Android.Runtime;

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            Context = this;
        }

        public static Android.Content.Context Context { get; private set; }

        public virtual void OnCreate()
        {
        }
    }
}
