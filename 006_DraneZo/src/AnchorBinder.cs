/*
 * Maps AnchorElement onto the binding layer of BindingBase. LocalName and NamespaceUri supply its
 * identifying names from StringTable.xmn. RegisterProperties fills the builder with eleven string
 * members, one int member and two callables that take no arguments. Each getter hands the current
 * element value to fazb. Each setter converts the result of abdk on the incoming value with
 * Convert.ChangeType before assigning it, so the element only ever receives the declared CLR type.
 */
using System;

internal sealed class AnchorBinder : BindingBase<AnchorElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string LocalName() { return StringTable.xmn(-74625606); }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() { return StringTable.xmn(-74625644); }

    protected override void RegisterProperties(BindingContext<AnchorElement>.PropertyBuilder desc)
    {
        // Each fazh call takes the member name, its access kind, a getter and a setter. For a
        // string target, Convert.ChangeType passes null through as null and returns a string
        // unchanged. Any other object must implement IConvertible, or the conversion throws
        // InvalidCastException.
        desc.fazh(StringTable.xmn(-74625630), ValueKind.ReadWrite, element => fazb(element.AccessKey), (element, value) => { element.AccessKey = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        desc.fazh(StringTable.xmn(-74899569), ValueKind.ReadWrite, element => fazb(element.Charset), (element, value) => { element.Charset = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        desc.fazh(StringTable.xmn(-74625582), ValueKind.ReadWrite, element => fazb(element.Coords), (element, value) => { element.Coords = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        desc.fazh(StringTable.xmn(-74943696), ValueKind.ReadWrite, element => fazb(element.Href), (element, value) => { element.Href = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        desc.fazh(StringTable.xmn(-74625585), ValueKind.ReadWrite, element => fazb(element.Hreflang), (element, value) => { element.Hreflang = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        desc.fazh(StringTable.xmn(-74890262), ValueKind.ReadWrite, element => fazb(element.Name), (element, value) => { element.Name = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        desc.fazh(StringTable.xmn(-74625538), ValueKind.ReadWrite, element => fazb(element.Rel), (element, value) => { element.Rel = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        desc.fazh(StringTable.xmn(-74625548), ValueKind.ReadWrite, element => fazb(element.Rev), (element, value) => { element.Rev = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        desc.fazh(StringTable.xmn(-74898535), ValueKind.ReadWrite, element => fazb(element.Shape), (element, value) => { element.Shape = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        // TabIndex is the only integer member. A string such as "3" parses to 3 using the current
        // culture. Null or text like "abc" throws InvalidCastException or FormatException before
        // the element is touched.
        desc.fazh(StringTable.xmn(-74625566), ValueKind.ReadWrite, element => fazb(element.TabIndex), (element, value) => { element.TabIndex = (int)Convert.ChangeType(value.abdk(), typeof(int)); });
        desc.fazh(StringTable.xmn(-74626393), ValueKind.ReadWrite, element => fazb(element.Target), (element, value) => { element.Target = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        desc.fazh(StringTable.xmn(-74876735), ValueKind.ReadWrite, element => fazb(element.Type), (element, value) => { element.Type = (string)Convert.ChangeType(value.abdk(), typeof(string)); });

        // Both callables ignore their argument list and only forward to daki and dakj on the
        // element.
        desc.fazg(StringTable.xmn(-74625763), (element, _) => element.daki());
        desc.fazg(StringTable.xmn(-74625784), (element, _) => element.dakj());
    }
}
