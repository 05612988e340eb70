/*
 * Binds ListElement's Compact flag as a read-write attribute. Assigned values go through
 * Convert.ChangeType to bool, so "true" or a nonzero number converts, while null or unparsable
 * text throws.
 */
using System;

internal sealed class ListPropertyMap : BindingBase<ListElement> {
    public override string Tag { get { return StringTable.GetString(-74614355); } }
    public override string Namespace { get { return StringTable.GetString(-74625644); } }
    protected override void BindAttributes(BindingContext<ListElement>.PropertyBuilder context) {
        context.BindAttribute(StringTable.GetString(-74625078), ValueKind.ReadWrite, e => CreateValue(e.Compact),
            (e, value)=> e.Compact = (bool)Convert.ChangeType(value.GetRawValue(), typeof(bool)));
    }
}
