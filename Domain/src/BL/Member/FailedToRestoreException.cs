/*
 * Thrown by MemberRepository.RestoreAsync when the server reports no data to restore; the message
 * is fixed.
 */
namespace Domain.BL.Member
{
    using System;

    public class FailedToRestoreException : Exception
    {
        public FailedToRestoreException() : base("Not Found Restore Data!")
        {
        }
    }
}
