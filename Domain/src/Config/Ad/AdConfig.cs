/*
 * The tutorial bonus path is static readonly rather than const, so callers read it at run time and
 * no rebuild is needed when it changes.
 */
namespace Domain.Config.Ad
{
    public static class AdConfig
    {
        public static readonly string TutorialClearUrlPath = "tutorial/bonus";
    }
}
