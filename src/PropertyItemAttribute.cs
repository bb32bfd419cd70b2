using System;

namespace torneTec.TargetLink.RteCodeGenerator
{
  /// <summary>
  /// Pairs a property name with a visibility value for the member it is placed on.
  /// </summary>
  internal sealed class PropertyItemAttribute : Attribute
  {
    internal PropertyItemAttribute(string propertyName, PropertyItemVisibilityEnum propertyItemVisibilityEnum)
    {
      PropertyName = propertyName;
      PropertyItemVisibility = propertyItemVisibilityEnum;
    }

    internal string PropertyName { get; set; }

    internal PropertyItemVisibilityEnum PropertyItemVisibility { get; set; }
  }
}
