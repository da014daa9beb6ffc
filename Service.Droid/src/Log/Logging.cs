/*
 * Forwards error, info and warning messages to Android's system log under the given tag.
 */
namespace Service.Droid.Log
{
    using Domain.BL.Log;

    public class Logging : ILogging
    {
        /// <summary>
        /// Debug output is dropped, because this method writes nothing to the log.
        /// </summary>
        public void Debug(string tag, string message)
        {
        }

        public void Error(string tag, string message)
        {
            Android.Util.Log.Error(tag, message);
        }

        public void Info(string tag, string message)
        {
            Android.Util.Log.Info(tag, message);
        }

        public void Warn(string tag, string message)
        {
            Android.Util.Log.Warn(tag, message);
        }
    }
}
