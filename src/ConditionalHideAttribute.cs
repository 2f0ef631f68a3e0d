/*
 * Defines a Unity PropertyAttribute that only stores settings: one or two source field names, a
 * hide flag and an inverse flag, for whatever reads the attribute to decide how the marked member
 * is shown. Each constructor sets the first source name and leaves every flag it does not take
 * false.
 */
using UnityEngine;

/// <summary>
/// ConditionalHideAttribute
/// </summary>
//      Use Example
//          // Hide field 'MyNum' when field 'enabled' changes/is false
//          [ConditionalHide("enabled")]
//          public int MyNum=0;
[System.AttributeUsage(
   System.AttributeTargets.Field |
   System.AttributeTargets.Property |
   System.AttributeTargets.Class |
   System.AttributeTargets.Struct)
]
public class ConditionalHideAttribute : PropertyAttribute
{
    public string ConditionalSourceField = string.Empty;
    /// <summary>
    /// No constructor sets this field, so it stays empty unless the attribute usage assigns it with
    /// a named argument.
    /// </summary>
    public string ConditionalSourceField2 = string.Empty;
    public bool HideInInspector;
    public bool Inverse;

    public ConditionalHideAttribute(string conditionalSourceField)
    {
        this.ConditionalSourceField = conditionalSourceField;
        this.HideInInspector = false;
        this.Inverse = false;
    }
    public ConditionalHideAttribute(
       string conditionalSourceField,
       bool hideInInspector)
    {
        this.ConditionalSourceField = conditionalSourceField;
        this.HideInInspector = hideInInspector;
        this.Inverse = false;
    }

    public ConditionalHideAttribute(
       string conditionalSourceField,
       bool hideInInspector,
       bool inverse
       )
    {
        this.ConditionalSourceField = conditionalSourceField;
        this.HideInInspector = hideInInspector;
        this.Inverse = inverse;
    }
}
