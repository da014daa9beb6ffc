namespace Domain.BL.LinkApi
{
    using System;
    using System.Collections.Generic;

    public interface ILinkApiResponse
    {
        LinkApiStatusCode? Status { get; set; }
        List<Object> Contents { get; set; }
    }

    public class LinkApiResponse: ILinkApiResponse
    {
        public LinkApiStatusCode? Status { get; set; } = LinkApiStatusCode.Success;
        public List<Object> Contents { get; set; } = new List<Object>();
    }
}
