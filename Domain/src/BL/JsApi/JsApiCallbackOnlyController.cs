/*
 * Builds a reply script for a fixed callbackonly URL with an empty success response, so the page
 * gets its callback without running any service.
 */
namespace Domain.BL.JsApi
{
    public class JsApiCallbackOnlyController
    {
        public string BuildScript(string callback)
        {
            return new JsApiCallbackScriptBuilder(new System.Uri("appcall://callbackonly"),
                                                  JsApiResponse.CreateSuccess(),
                                                  callback).Build();
        }
    }
}
