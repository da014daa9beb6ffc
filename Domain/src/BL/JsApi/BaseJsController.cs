/*
 * Base for controllers that execute a call, keep its response and build the reply script.
 */
using System.Threading.Tasks;

namespace Domain.BL.JsApi
{
    public abstract class BaseJsController
    {
        public abstract Task<IJsApiResponse> ExecuteAsync();

        public abstract string BuildResponseScript();

        public IJsApiResponse response
        {
            get;
            protected set;
        }
    }
}
