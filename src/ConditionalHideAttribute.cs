using UnityEngine;
using System;

/// <summary>
/// Marks a field whose drawing in the inspector depends on another field named by
/// ConditionalSourceField.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
public class ConditionalHideAttribute : PropertyAttribute
{
    /// <summary>
    /// Read by the inspector drawer; true asks for full hiding rather than only disabling when the
    /// source field is off.
    /// </summary>
    public bool HideInInspector;

    public string ConditionalSourceField = string.Empty;

    /// <param name='conditionalSourceField'>
    /// Conditional source field.
    /// </param>
    public ConditionalHideAttribute(string conditionalSourceField)
    {
        ConditionalSourceField = conditionalSourceField;
        HideInInspector = false;
    }

    /// <param name='conditionalSourceField'>
    /// Conditional source field.
    /// </param>
    /// <param name='hideInInspector'>
    /// Hide in inspector.
    /// </param>
    public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector)
    {
        // The upgrade classes pass true so fields stay out of view until their bool switch is
        // ticked.
        ConditionalSourceField = conditionalSourceField;
        HideInInspector = hideInInspector;
    }
}
