/*
 * Inspector attribute that can mark fields, properties, classes or structs with the name of a
 * source field and a hide flag; it only holds these two values and has no logic of its own.
 */
using UnityEngine;
 
[System.AttributeUsage (System.AttributeTargets.Field| System.AttributeTargets.Property |
    System.AttributeTargets.Class | System.AttributeTargets.Struct, Inherited = true)]
public class ConditionalShowAttribute : PropertyAttribute
{
    public string ConditionalSourceField = string.Empty;
    //True if hiding in inspector
    public bool HideInInspector = false;
 
    /// <summary>
    /// The one-argument form always leaves the hide flag false, and the two-argument form sets it
    /// explicitly.
    /// </summary>
    public ConditionalShowAttribute(string conditionalSourceField)
    {
        this.ConditionalSourceField = conditionalSourceField;
        this.HideInInspector = false;
    }
 
    public ConditionalShowAttribute(string conditionalSourceField, bool hideInInspector)
    {
        this.ConditionalSourceField = conditionalSourceField;
        this.HideInInspector = hideInInspector;
    }
}
