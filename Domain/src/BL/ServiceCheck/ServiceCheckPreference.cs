/*
 * Persisted time of the last service check, used to space out non-forced checks by at least ten
 * minutes.
 */
using System;
using Domain.BL.Preference;

namespace Domain.BL.ServiceCheck
{
    using Domain.BL.Api;
    using Newtonsoft.Json;

    [Preference("ServiceCheck")]
    public class ServiceCheckPreference : IPreference<ServiceCheckPreference>
    {
        private static readonly double SERVICE_CHECK_INTERVAL = 10;

        public DateTime? LatestDate { get; set; }

        public bool IsServiceCheckInterval()
        {
            if(!this.LatestDate.HasValue) return true;
            // Example: LatestDate 12 minutes ago gives 12, which is at least 10, so a check is
            // due; 3 minutes ago gives false.
            var elapsedMinutes = (DateTime.Now - this.LatestDate)?.TotalMinutes;
            return elapsedMinutes >= SERVICE_CHECK_INTERVAL;
        }
    }
}
