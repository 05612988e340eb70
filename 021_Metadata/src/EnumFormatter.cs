/*
 * Converts enum values to their DescriptionAttribute text and back, using the member name when no
 * description exists. Parsing checks each value's description in turn and passes unmatched text to
 * Enum.Parse.
 */
using System;

internal sealed class EnumFormatter
{
	internal static string GetDescription(Enum value)
	{
		global::System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
		// Null when the value has no single named member, such as a combined flags value or an
		// undeclared number.
		if (field == null)
		{
			return value.ToString();
		}
		global::System.ComponentModel.DescriptionAttribute[] array = (global::System.ComponentModel.DescriptionAttribute[])field.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), inherit: false);
		if (array.Length != 0)
		{
			return array[0].Description;
		}
		return value.ToString();
	}

	internal static object ParseEnum(Type enumType, string text)
	{
		return ParseEnumByDescription(enumType, text, ignoreCase: false);
	}

	internal static object ParseEnumByDescription(Type enumType, string text, bool ignoreCase)
	{
		if (ignoreCase)
		{
			// Both sides are lowercased, so the comparison ignores case.
			text = text.ToLower();
		}
		foreach (Enum item in Enum.GetValues(enumType))
		{
			string description = GetDescription(item);
			if (ignoreCase)
			{
				description = description.ToLower();
			}
			if (description == text)
			{
				return item;
			}
		}
		// Throws when the text matches neither a description nor a member name.
		return Enum.Parse(enumType, text, ignoreCase);
	}
}
