/*
 * Exposes the Type and Value members of ParamElement as read-write binding members, converting
 * incoming values to string and int respectively with Convert.ChangeType.
 */
using System;

internal sealed class ParamBinder : BindingBase<ParamElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string LocalName() { return StringTable.xmn(-74627531); }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() { return StringTable.xmn(-74625644); }

    protected override void RegisterProperties(BindingContext<ParamElement>.PropertyBuilder desc)
    {
        desc.fazh(StringTable.xmn(-74876735), ValueKind.ReadWrite, element => fazb(element.Type), (element, value) => { element.Type = (string)Convert.ChangeType(value.abdk(), typeof(string)); });
        // Value is stored as an int, so text such as "42" parses to 42, but "4.2" or an empty
        // string throws FormatException.
        desc.fazh(StringTable.xmn(-74890011), ValueKind.ReadWrite, element => fazb(element.Value), (element, value) => { element.Value = (int)Convert.ChangeType(value.abdk(), typeof(int)); });
    }
}
