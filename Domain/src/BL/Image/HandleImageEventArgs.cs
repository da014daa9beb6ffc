/*
 * Result of an image operation, reduced to a success flag.
 */
namespace Domain.BL.Image
{
    public class HandleImageEventArgs
    {
        public bool Success { get; }

        public HandleImageEventArgs(bool success)
        {
            Success = success;
        }
    }
}
