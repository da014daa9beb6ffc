using Domain.Config.Support;

namespace Xf.Controls
{
    /// <summary>
    /// The script a callback-JS button asks the page to run.
    /// </summary>
    public class CallbackJSButtonProperty
    {
        /// <summary>
        /// Opens the contact window on the contact page; the support menu and the footer both use it.
        /// </summary>
        public static readonly CallbackJSButtonProperty Contact = new CallbackJSButtonProperty($"{SupportConfig.ContactCallbackJS}('{SupportConfig.ContactUrl}')");

        public string CallbackScript { get; }

        public CallbackJSButtonProperty(string callbackScript)
        {
            CallbackScript = callbackScript;
        }
    }
}
