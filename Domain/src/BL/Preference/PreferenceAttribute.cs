/*
 * Names the file under which PreferenceIO stores a preference type; PreferenceIO throws for any
 * type that lacks it.
 */
namespace Domain.BL.Preference
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class PreferenceAttribute : Attribute
    {
        public string FileName { get; }

        public PreferenceAttribute(string fileName)
        {
            FileName = fileName;
        }
    }
}
