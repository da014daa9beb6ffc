/*
 * Tags fields or properties with a name string, fixed at construction and exposed as Name.
 */
using System;

namespace Core.Attributes {
  [AttributeUsage (AttributeTargets.Field | AttributeTargets.Property)]
  public class FieldNameAttribute : Attribute {
    public FieldNameAttribute (string name)
    {
      this.Name = name;
    }
    public string Name { get; }
  }
}
