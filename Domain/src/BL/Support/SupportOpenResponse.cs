/*
 * JS API response that adds no members to its base type.
 */
using Domain.BL.JsApi;

namespace Domain.BL.Support
{
    public class SupportOpenResponse : JsApiResponse
    {
        public SupportOpenResponse()
        {

        }
    }
}
