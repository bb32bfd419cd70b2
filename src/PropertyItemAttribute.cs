using System;

namespace torneTec.TargetLink.RteCodeGenerator.Common
{
  /// <summary>
  /// Pairs a property name with a visibility value for the member it is placed on.
  /// </summary>
  internal class PropertyItemAttribute : Attribute
  {
    internal PropertyItemAttribute(string propertyName, PropertyItemVisibilityEnum propertyItemVisibilityEnum)
    {
      PropertyName = propertyName;
      PropertyItemVisibility = propertyItemVisibilityEnum;
    }

    internal string PropertyName { get; set; }

    internal PropertyItemVisibilityEnum PropertyItemVisibility { get; set; }
  }

  /// <summary>
  /// Defines the visibility in the properties of the data dictionary.
  /// </summary>
  internal enum PropertyItemVisibilityEnum
  {
    /// <summary>
    /// Show in GUI and in data dictionary.
    /// </summary>
    Public,
    /// <summary>
    /// Show only in debug mode in the data dictionary.
    /// </summary>
    Private
  }
}
