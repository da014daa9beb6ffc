/*
 * Base for device services. Platforms supply the raw device properties, and this class derives the
 * initial web-view scale and a carrier name from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Domain.BL.User
{
  public abstract class DeviceServiceBase : IDeviceService
  {
		protected abstract string SimOperator { get; }
		public abstract string OSVersion { get; }
		public abstract string Locale { get; }
		public abstract string CountryCode { get; }
		public abstract string Name { get; }
		public abstract string VID { get; }
		public abstract string VIDforAdjust { get; }
		public abstract string IdentifierKey { get; }
		public abstract int ScreenWidth { get; }
		public abstract int ScreenHeight { get; }
		public abstract string DefaultUserAgent { get; }
		public abstract bool IsSilent { get; }
        public abstract bool IsHeadsetPlug { get; set; }
        public abstract double WebViewDownSize { get; }
        public abstract double MovieUpSize { get; }

        public virtual string IDFV
        {
            get { return string.Empty; }
        }

    /// <summary>
    /// Example: a 1080-pixel screen with a 720-pixel base width gives 1080 / 720 * 100 = 150.
    /// </summary>
    public virtual double InitialScale { get { return (double)ScreenWidth / Resolver.AppConfig.ContentsViewBaseWidthPixel * 100.0 ; } }

    public string TelephoneService
    {
        get
        {
            if (string.IsNullOrEmpty(SimOperator))
            {
                return "unknown";
            }
            // A code found in one of the sets returns that set's key, and a code found in none
            // returns the raw code. A null or empty operator has already returned "unknown".
            return CarrierSimList.FirstOrDefault(x => x.Value.Contains(SimOperator)).Key ?? SimOperator;
        }
    }

    /// <summary>
    /// Maps each carrier key to its operator codes; FirstOrDefault returns the first key whose set
    /// contains the code.
    /// </summary>
    private Dictionary<string, HashSet<string>> CarrierSimList = new Dictionary<string, HashSet<string>>
    {
        { "docomo"   , new HashSet<string>() { "44010" } },
        { "softbank" , new HashSet<string>() { "44020" } },
        { "au"       , new HashSet<string>() { "44050", "44070" } },
        { "Y!mobile" , new HashSet<string>() { "44000" } },
    };
  }
}
