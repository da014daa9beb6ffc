/*
 * Read-only device facts for shared code: OS and locale data, several identifier forms (VID
 * variants, IdentifierKey, IDFV), and screen size and scale values. Only IsHeadsetPlug can also be
 * set.
 */
namespace Domain.BL.User
{
    public interface IDeviceService
    {
        string OSVersion { get; }
        string Locale { get; }
        string CountryCode { get; }
        string Name { get; }
        string TelephoneService { get; }
        string DefaultUserAgent { get; }

        string VID { get; }
        string VIDforAdjust { get; }
        string IdentifierKey { get; }
        string IDFV { get; }
        int ScreenWidth { get; }

        int ScreenHeight { get; }

        double InitialScale { get; }

        bool IsSilent { get; }

        bool IsHeadsetPlug { get; set; }
        
        double WebViewDownSize { get; }
        double MovieUpSize { get; }
    }
}
