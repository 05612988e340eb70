/*
 * Supplies a field accessor whose target type is CheckboxField and whose proxy base type is Field,
 * both cached once in static readonly fields.
 */
using System;
using System.Runtime.CompilerServices;
using DraneZo.Forms;

internal sealed class CheckboxFieldProxy : FieldPropertyAccessor
{
	private static readonly Type targetType;

	private static readonly Type baseType;

	static CheckboxFieldProxy()
	{
		targetType = typeof(CheckboxField);
		baseType = typeof(Field);
	}

	[SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	[SpecialName]
	protected override Type ProxyBaseType()
	{
		return baseType;
	}
}
