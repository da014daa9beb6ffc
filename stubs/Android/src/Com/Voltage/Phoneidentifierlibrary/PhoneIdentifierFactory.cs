// Stand-in for the maker's phone-identifier library, written from the app's one call: the terminal
// key is made on the device once and kept in its data folder.
using System;

namespace Com.Voltage.Phoneidentifierlibrary
{
    public static class PhoneIdentifierFactory
    {
        public static string GetTerminalKey(global::Android.Content.Context context) => global::Android.StandIn.Kept("terminal_key", () => Guid.NewGuid().ToString("N"));
    }
}
