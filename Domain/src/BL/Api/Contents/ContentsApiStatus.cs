/*
 * Internal status codes for the contents API, each labelled with its text through FieldName. The
 * numbering skips 2.
 */
using Core.Attributes;

namespace Domain.BL.Api.Contents
{
    internal enum ContentsApiStatus
    {
        [FieldName("OK")]
        Ok = 1,
        [FieldName("PARAMETER ERROR")]
        ParameterError = 3,
        [FieldName("SYSTEM ERROR")]
        SystemError = 4,
    }
}
