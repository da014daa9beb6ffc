/*
 * JS API response that carries the whole footer button configuration.
 */
using Domain.BL.JsApi;

namespace Domain.BL.Footer
{
    public class FooterButtonResponse : JsApiResponse
    {
        public FooterButtonSettings FooterInfo { get; set; }
    }
}
