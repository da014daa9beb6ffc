using System;
using System.Collections.Generic;
using System.Reflection;
using Core.Attributes;

namespace Core.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// The value's [FieldName] text, or its plain name when it has none.
        /// </summary>
        public static string GetName(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<FieldNameAttribute>()?.Name ?? value.ToString();
        }

        public static A GetAttribute<A>(this Type type) where A : Attribute => type.GetCustomAttribute<A>();

        /// <summary>
        /// Inclusive at both ends.
        /// </summary>
        public static bool Between<T>(this T value, T min, T max) where T : IComparable<T>
        {
            return min.CompareTo(value) <= 0 && value.CompareTo(max) <= 0;
        }

        /// <summary>
        /// Like ToDictionary, but a repeated key keeps the first item instead of throwing.
        /// </summary>
        public static Dictionary<string, T> ToSafeDictionary<T>(this IEnumerable<T> items, Func<T, string> keySelector)
        {
            var dictionary = new Dictionary<string, T>();
            foreach (var item in items)
            {
                dictionary.TryAdd(keySelector(item), item);
            }
            return dictionary;
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}
