/*
 * Binds Hyperlink's Href and Target as read-write script attributes. Assigned values are converted
 * to string with Convert.ChangeType, so a null raw value becomes a null string.
 */
using System;

/// <summary>
/// Attribute binder for Hyperlink
/// </summary>
internal sealed class HyperlinkPropertyMap : BindingBase<Hyperlink> {
    /// <summary>
    /// Uses the same namespace id as ControlPropertyMap and ListPropertyMap.
    /// </summary>
    public override string Tag { get { return StringTable.GetString(-74625881); } }
    public override string Namespace { get { return StringTable.GetString(-74625644); } }
    protected override void BindAttributes(BindingContext<Hyperlink>.PropertyBuilder context) {

        context.BindAttribute(StringTable.GetString(-74943696), ValueKind.ReadWrite, e => CreateValue(e.Href),
            (e, value) => e.Href = (string)Convert.ChangeType(value.GetRawValue(), typeof(string)));

        context.BindAttribute(StringTable.GetString(-74626393), ValueKind.ReadWrite, e => CreateValue(e.Target),
            (e, value) => e.Target = (string)Convert.ChangeType(value.GetRawValue(), typeof(string)));
    }

}
