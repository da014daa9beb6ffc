/*
 * Link API result: a nullable LinkApiStatusCode plus a list of returned values.
 */
using System.Collections.Generic;

namespace Domain.BL.LinkApi
{
    public interface ILinkApiResponse
    {
        LinkApiStatusCode? Status { get; set; }

        List<object> Contents { get; set; }
    }
}
