/*
 * Converts TEnum values to and from text. Parsing ignores case, and formatting uses the enum's own
 * ToString.
 */
using System;
using System.Linq.Expressions;

internal sealed class EnumConverter2<TEnum> : EnumNameConverter where TEnum : struct
{
	protected override Enum ParseEnumCore(string text)
	{
		return (Enum)Enum.Parse(this.enumType, text, true);
	}

	protected override string FormatEnumCore(Enum value)
	{
		return value.ToString();
	}

	private readonly Type enumType = typeof(TEnum);
}
