/*
 * How a load error is handled: ignore it, load an error page, or show a reload alert.
 */
namespace Domain.BL.Error
{
    public enum LoadType
    {
        Ignore = 0,
        LoadErrorPage,
        ShowReloadAlert,
    }
}
