/*
 * Binds script-visible attributes of FormControl2 to its properties. Each BindAttribute call pairs
 * a StringTable name with a getter that wraps the property through CreateValue. ReadWrite entries
 * also get a setter that converts the incoming raw value to the property's type with
 * Convert.ChangeType. The form reference and the type are read-only, with a null setter.
 */
using System;

/// <summary>
/// Attribute binder for FormControl2
/// </summary>
internal sealed class ControlPropertyMap : BindingBase<FormControl2> {

    public override string Tag { get { return StringTable.GetString(-74613397); } }
    public override string Namespace { get { return StringTable.GetString(-74625644); } }
    protected override void BindAttributes(BindingContext<FormControl2>.PropertyBuilder context) {
        // Convert.ChangeType to string turns a null raw value into null. The int and bool setters
        // below throw on null or on text that does not parse: "3" becomes Cols 3, but "three"
        // fails with a FormatException.
        context.BindAttribute(StringTable.GetString(-74627406), ValueKind.ReadWrite,
            e => CreateValue(e.DefaultValue),
            (e, value) => e.DefaultValue = (string)Convert.ChangeType(value.GetRawValue(), typeof(string)));
        // Returns null when the control has no form. Otherwise the node is wrapped through
        // ValueConverter for the context from GetScriptContext, instead of going through
        // CreateValue.
        context.BindAttribute(StringTable.GetString(-74625957), ValueKind.Read, e => {
            DomNode2 node = e.Form;
            if (node == null) {
                return null;
            }
            return ValueConverter.Wrap(node, GetScriptContext()).ToBindingValue();
        }, null);
        context.BindAttribute(StringTable.GetString(-74625630), ValueKind.ReadWrite, e => CreateValue(e.AccessKey),
            (e, value) => e.AccessKey = (string)Convert.ChangeType(value.GetRawValue(), typeof(string)));
        context.BindAttribute(StringTable.GetString(-74897786), ValueKind.ReadWrite, e => CreateValue(e.Cols),
            (e, value) => e.Cols = (int)Convert.ChangeType(value.GetRawValue(), typeof(int)));
        context.BindAttribute(StringTable.GetString(-74625962), ValueKind.ReadWrite, e => CreateValue(e.Disabled),
            (e, value) => e.Disabled = (bool)Convert.ChangeType(value.GetRawValue(), typeof(bool)));
        context.BindAttribute(StringTable.GetString(-74890262), ValueKind.ReadWrite, e => CreateValue(e.Name),
            (e, value) => e.Name = (string)Convert.ChangeType(value.GetRawValue(), typeof(string)));
        context.BindAttribute(StringTable.GetString(-74627555), ValueKind.ReadWrite, e => CreateValue(e.ReadOnly),
            (e, value) => e.ReadOnly = (bool)Convert.ChangeType(value.GetRawValue(), typeof(bool)));
        context.BindAttribute(StringTable.GetString(-74627117), ValueKind.ReadWrite, e => CreateValue(e.Rows),
            (e, value) => e.Rows = (int)Convert.ChangeType(value.GetRawValue(), typeof(int)));
        context.BindAttribute(StringTable.GetString(-74625566), ValueKind.ReadWrite, e => CreateValue(e.TabIndex),
            (e, value) => e.TabIndex = (int)Convert.ChangeType(value.GetRawValue(), typeof(int)));
        // With a null setter, scripts can read Type but have no way to assign it.
        context.BindAttribute(StringTable.GetString(-74876735), ValueKind.Read, e => CreateValue(e.Type), null);
        context.BindAttribute(StringTable.GetString(-74890011), ValueKind.ReadWrite, e => CreateValue(e.Value),
            (e, value) => e.Value = (string)Convert.ChangeType(value.GetRawValue(), typeof(string)));

    }

}
