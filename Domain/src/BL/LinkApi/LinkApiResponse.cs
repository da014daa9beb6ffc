/*
 * Default response: Status starts as Success and Contents as an empty list, so services only set
 * what differs.
 */
namespace Domain.BL.LinkApi
{
    using System;
    using System.Collections.Generic;

    public class LinkApiResponse: ILinkApiResponse
    {
        public LinkApiStatusCode? Status { get; set; } = LinkApiStatusCode.Success;
        public List<Object> Contents { get; set; } = new List<Object>();
    }
}
