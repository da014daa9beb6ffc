namespace Xf.Controls
{
    /// <summary>
    /// The script a callback-JS button asks the page to run.
    /// </summary>
    public class CallbackJSButtonProperty
    {
        public string CallbackScript { get; }

        public CallbackJSButtonProperty(string callbackScript)
        {
            CallbackScript = callbackScript;
        }
    }
}
