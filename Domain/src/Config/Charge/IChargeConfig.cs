/*
 * Exposes charge settings as read-only properties: some URLs as Uri, others as raw strings, plus a
 * string-to-string product ID map.
 */
using System;
using System.Collections.Generic;

namespace Domain.Config.Charge
{
    public interface IChargeConfig
    {
        string RequestUrlString { get; }
        Uri ChargeStartResponseUrl { get; }
        string ResponseErrorUrlString { get; }
        HashSet<Uri> RetryUrlStringList { get; }
        Uri CancelOrErrorUrl { get; }
        Dictionary<string, string> ProductIdMap { get; }
    }
}
