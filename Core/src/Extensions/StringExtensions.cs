using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace Core.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);

        public static string JoinString(this IEnumerable<string> values, string separator) => string.Join(separator, values);

        /// <summary>
        /// Splits at the first separator: "a=b=c" gives a and b=c; with no separator the value is empty.
        /// </summary>
        public static KeyValuePair<string, string> SplitKeyValue(this string value, char separator)
        {
            var index = value.IndexOf(separator);
            return index < 0
                ? new KeyValuePair<string, string>(value, string.Empty)
                : new KeyValuePair<string, string>(value.Substring(0, index), value.Substring(index + 1));
        }

        public static byte[] GetBytesFromUTF8(this string value) => Encoding.UTF8.GetBytes(value);

        /// <summary>
        /// Deserializes what it can: members that fail are skipped, and no object at all gives a new one.
        /// </summary>
        public static T PermitDeserializeFailure<T>(this string json) where T : new()
        {
            var settings = new JsonSerializerSettings { Error = (s, e) => e.ErrorContext.Handled = true };
            var result = JsonConvert.DeserializeObject<T>(json ?? string.Empty, settings);
            return result == null ? new T() : result;
        }
    }
}
