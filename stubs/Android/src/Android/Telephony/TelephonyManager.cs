// Stand-in for Mono.Android's Android.Telephony.TelephonyManager: a SIM of a Japanese carrier.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        public string SimOperator => "44010";
    }
}
