/*
 * Torritia API status codes 0 to 3, each paired through FieldName with the status text the server
 * uses.
 */
using Core.Attributes;

namespace Domain.BL.Api.Torritia
{
    public enum TorritiaApiStatus
    {
        [FieldName("OK")]
        Ok = 0,
        [FieldName("PARAMETER ERROR")]
        ParameterError = 1,
        [FieldName("SYSTEM ERROR")]
        SystemError = 2,
        [FieldName("INVALID USER ERROR")]
        InvalidUserDataError = 3
    }
}
