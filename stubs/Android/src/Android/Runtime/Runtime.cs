// Stand-in for Mono.Android's Android.Runtime: JNI handle ownership and the unhandled exception hook.
using System;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>
        /// What the runtime does with an exception nothing caught: it tells UnhandledExceptionRaiser.
        /// </summary>
        public static void UnhandledException(Exception e)
        {
            UnhandledExceptionRaiser?.Invoke(null, new RaiseThrowableEventArgs(e));
        }
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception e)
        {
            Exception = e;
        }

        public Exception Exception { get; }
    }

    public class GeneratedEnumAttribute : Attribute
    {
    }
}
