/*
 * Pairs the ComboBoxField form type with its Field base type; the static constructor caches both
 * in static fields, which the two overrides return.
 */
using System;
using System.Resources;
internal sealed partial class ComboBoxFieldBinding : FieldBindingBase
{
	static ComboBoxFieldBinding()
	{
		comboBoxFieldType = typeof(DraneZo.Forms.ComboBoxField);
		baseFieldType = typeof(DraneZo.Forms.Field);
	}

	public override System.Type GetTargetType()
	{
		return comboBoxFieldType;
	}

	protected override System.Type GetBaseType()
	{
		return baseFieldType;
	}
}
