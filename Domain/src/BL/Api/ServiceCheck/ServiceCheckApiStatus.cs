/*
 * Internal service-check API status codes that start at zero, each labelled through FieldName.
 */
using Core.Attributes;

namespace Domain.BL.Api.ServiceCheck
{
    internal enum ServiceCheckApiStatus
    {
        [FieldName("OK")]
        Ok = 0,

        [FieldName("PARAMETER ERROR")]
        ParameterError = 1,
    }
}
