/*
 * Inspector attribute that links a field to a sibling field named by string and to the enum values
 * that field must hold. Both constructors turn the given values into an Enum array, and the second
 * constructor also sets HideInInspector.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
public class ConditionalEnumShowAttribute : PropertyAttribute {
	public bool HideInInspector;
	public Enum[] targetEnums;
	public string ConditionalSourceField = string.Empty;

	public ConditionalEnumShowAttribute(string conditionalSourceField, params object[] targetEnums)
	{
		ConditionalSourceField = conditionalSourceField;
		HideInInspector = false;
		this.targetEnums = castEnums(targetEnums);
	}

	public ConditionalEnumShowAttribute(string conditionalSourceField, bool hideInInspector, params object[] targetEnums)
	{
		ConditionalSourceField = conditionalSourceField;
		HideInInspector = hideInInspector;
		this.targetEnums = castEnums(targetEnums);
	}

	/// <summary>
	/// Each argument is cast to Enum, so a non-enum argument throws InvalidCastException when the
	/// attribute is built. No arguments gives an empty array.
	/// </summary>
	private Enum[] castEnums(object[] enums)
	{
		Enum[] result = new Enum[enums.Length];
		for (int i = 0; i < enums.Length; ++i)
			result[i] = (Enum)enums[i];
		return result;
	}
}
