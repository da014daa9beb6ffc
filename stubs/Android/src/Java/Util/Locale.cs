// Stand-in for Mono.Android's Java.Util.Locale: the phone is set to Japanese, Japan.
namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public static Locale Default { get; } = new Locale();

        public string Country => "JP";

        public override string ToString() => "ja_JP";
    }
}
