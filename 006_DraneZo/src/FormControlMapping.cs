/*
 * Exposes a FormControl's properties to the binding layer. ElementName and ElementNamespace return
 * lookup strings from StringTable. RegisterProperties gives the builder a name, access kind,
 * getter and setter for seven properties, and only the form property is read-only. Getters wrap
 * the control's value with fazb, and setters coerce whatever abdk() yields with Convert.ChangeType
 * before assigning it.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class FormControlMapping : BindingBase<FormControl>
{
	[SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74625997);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void RegisterProperties(BindingContext<FormControl>.PropertyBuilder builder)
	{
		// The form is registered with a null setter to match ValueKind.ReadOnly, so it can be read
		// but not assigned.
		builder.fazh(StringTable.xmn(-74625957), ValueKind.ReadOnly, GetForm, null);
		builder.fazh(StringTable.xmn(-74625630), ValueKind.ReadWrite, GetAccessKey, SetAccessKey);
		builder.fazh(StringTable.xmn(-74625962), ValueKind.ReadWrite, GetDisabled, SetDisabled);
		builder.fazh(StringTable.xmn(-74890262), ValueKind.ReadWrite, GetName, SetName);
		builder.fazh(StringTable.xmn(-74625566), ValueKind.ReadWrite, GetTabIndex, SetTabIndex);
		builder.fazh(StringTable.xmn(-74876735), ValueKind.ReadWrite, GetControlType, SetControlType);
		builder.fazh(StringTable.xmn(-74890011), ValueKind.ReadWrite, GetValue, SetValue);
	}

	private BindingValue GetForm(FormControl control)
	{
		// A control outside any form yields null rather than a converted value; otherwise the form
		// object goes through ValueConverter.cill with bybm(), and cilj() is called on the result.
		if (control.Form == null)
		{
			return null;
		}
		return ValueConverter.cill(control.Form, bybm()).cilj();
	}

	private BindingValue GetAccessKey(FormControl control)
	{
		return fazb(control.AccessKey);
	}

	private void SetAccessKey(FormControl control, BindingValue value)
	{
		// A null value is assigned as null here, whereas the bool and int setters below throw
		// InvalidCastException on null.
		control.AccessKey = (string)Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetDisabled(FormControl control)
	{
		return fazb(control.Disabled);
	}

	private void SetDisabled(FormControl control, BindingValue value)
	{
		control.Disabled = (bool)Convert.ChangeType(value.abdk(), typeof(bool));
	}

	private BindingValue GetName(FormControl control)
	{
		return fazb(control.Name);
	}

	private void SetName(FormControl control, BindingValue value)
	{
		control.Name = (string)Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetTabIndex(FormControl control)
	{
		return fazb(control.TabIndex);
	}

	private void SetTabIndex(FormControl control, BindingValue value)
	{
		// Convert rounds fractional numbers to the nearest integer, ties to even, so 2.6 becomes 3
		// and 2.5 becomes 2; a non-numeric string throws FormatException.
		control.TabIndex = (int)Convert.ChangeType(value.abdk(), typeof(int));
	}

	private BindingValue GetControlType(FormControl control)
	{
		return fazb(control.Type);
	}

	private void SetControlType(FormControl control, BindingValue value)
	{
		control.Type = (string)Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetValue(FormControl control)
	{
		return fazb(control.Value);
	}

	private void SetValue(FormControl control, BindingValue value)
	{
		control.Value = (string)Convert.ChangeType(value.abdk(), typeof(string));
	}
}
