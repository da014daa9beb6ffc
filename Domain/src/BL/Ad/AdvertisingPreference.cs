/*
 * Preference stored under "AdvertisingFlag" recording whether AdMeasurement already sent the
 * install and first-purchase events.
 */
using Domain.BL.Preference;

namespace Domain.BL.Ad
{
    [Preference("AdvertisingFlag")]
    class AdvertisingPreference : IPreference<AdvertisingPreference>
    {
        public bool IsTruckInstalled { get; set; }
        public bool IsTruckFirstPurchased { get; set; }

        public AdvertisingPreference() { }
    }
}
