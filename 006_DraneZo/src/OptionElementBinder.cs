/*
 * Publishes Disabled and Label of HtmlOptionElement as read-write script properties, under a
 * namespace key shared with HrElementBinder; setters coerce raw values with Convert.ChangeType.
 */
using System;

internal sealed class OptionElementBinder : BindingBase<HtmlOptionElement>
{
	public override string ElementName
	{
		get { return StringTable.GetString(-74614643); }
	}

	public override string ElementNamespace
	{
		get { return StringTable.GetString(-74625644); }
	}

	protected override void DefineMappings(BindingContext<HtmlOptionElement>.PropertyBuilder desc)
	{
		desc.AddProperty(StringTable.GetString(-74625962), ValueKind.ReadWrite, a => CreateValue((object)a.Disabled), (a, v) => a.Disabled = (bool)Convert.ChangeType(v.GetRawValue(), typeof(bool)));
		desc.AddProperty(StringTable.GetString(-74614613), ValueKind.ReadWrite, a => CreateValue(a.Label), (a, v) => a.Label = (string)Convert.ChangeType(v.GetRawValue(), typeof(string)));
	}
}
