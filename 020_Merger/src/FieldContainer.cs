/*
 * Lazily yields the value of each public instance field declared on FieldContainer, cast to
 * FieldValue.
 */
using System.Collections.Generic;
using System.Reflection;

internal sealed class FieldContainer
{
	internal IEnumerable<FieldValue> GetFieldValues()
	{
		FieldInfo[] fields = typeof(FieldContainer).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
		foreach (FieldInfo field in fields)
		{
			// Null field values are yielded as null, and any other type throws
			// InvalidCastException.
			yield return (FieldValue)field.GetValue(this);
		}
	}
}
