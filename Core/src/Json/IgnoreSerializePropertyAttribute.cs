using System;

namespace Core.Json
{
    /// <summary>
    /// Marks a property that is read from JSON but is not meant to be written back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreSerializePropertyAttribute : Attribute
    {
    }
}
