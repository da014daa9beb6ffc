using Core.Attributes;

namespace Core.EnumClass
{
    /// <summary>
    /// The link API names, as in link:app_control@NAME=PARAMETER.
    /// </summary>
    public enum LinkApiType
    {
        [FieldName("browser_launch")]
        LinkBrowserLaunch,
        [FieldName("url_scheme_launch")]
        LinkUrlSchemeLaunch,
        [FieldName("save_image")]
        SaveImage,
        [FieldName("launch_application")]
        LaunchApplication,
    }
}
