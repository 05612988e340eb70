/*
 * Publishes four read-write properties of HrElement to scripts, under element and namespace names
 * read from StringTable; each setter coerces the incoming raw value to the property's type with
 * Convert.ChangeType.
 */
using System;

internal sealed class HrElementBinder : BindingBase<HrElement>
{
	public override string ElementName
	{
		get { return StringTable.GetString(-74627122); }
	}

	public override string ElementNamespace
	{
		get { return StringTable.GetString(-74625644); }
	}

	protected override void DefineMappings(BindingContext<HrElement>.PropertyBuilder desc)
	{
		desc.AddProperty(StringTable.GetString(-74625748), ValueKind.ReadWrite, a => CreateValue(a.Align), (a, v) => a.Align = (string)Convert.ChangeType(v.GetRawValue(), typeof(string)));
		// Coercion to bool accepts booleans, numbers (nonzero is true) and strings such as "true";
		// a null raw value throws InvalidCastException.
		desc.AddProperty(StringTable.GetString(-74627086), ValueKind.ReadWrite, a => CreateValue((object)a.NoShade), (a, v) => a.NoShade = (bool)Convert.ChangeType(v.GetRawValue(), typeof(bool)));
		desc.AddProperty(StringTable.GetString(-74891450), ValueKind.ReadWrite, a => CreateValue(a.Size), (a, v) => a.Size = (string)Convert.ChangeType(v.GetRawValue(), typeof(string)));
		desc.AddProperty(StringTable.GetString(-74902733), ValueKind.ReadWrite, a => CreateValue(a.Width), (a, v) => a.Width = (string)Convert.ChangeType(v.GetRawValue(), typeof(string)));
	}
}
