/*
 * Contract with one parameterless call, OpenApplication, which returns nothing and reports no
 * result.
 */
namespace Domain.BL.Scheme
{
    public interface ILaunchApplication
    {
        void OpenApplication();
    }
}
