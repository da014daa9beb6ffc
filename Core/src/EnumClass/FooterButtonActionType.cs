using Core.Attributes;

namespace Core.EnumClass
{
    /// <summary>
    /// What a footer button does; the field names are the footer JSON "command" values.
    /// </summary>
    public enum FooterButtonActionType
    {
        [FieldName("none")]
        None,
        [FieldName("back")]
        Back,
        [FieldName("reload")]
        Reload,
        [FieldName("url_link")]
        UrlLink,
        [FieldName("support")]
        Support,
        [FieldName("callback_js")]
        CallbackJS,
    }
}
