/*
 * Binds a LabelElement's form, access key and for-target. The form entry is read-only and wraps
 * its node through ValueConverter. The other two entries read through CreateValue and write back
 * strings produced by Convert.ChangeType, which turns a null payload into a null string.
 */
using System;
using System.Text;

internal sealed class LabelAttributeMap : BindingBase<LabelElement>
{
    public override string MapName()
    {
        return StringTable.GetString(-74627495);
    }

    public override string MapDescription()
    {
        return StringTable.GetString(-74625644);
    }

    protected override void RegisterAttributes(BindingContext<LabelElement>.PropertyBuilder builder)
    {
        builder.Add(StringTable.GetString(-74625957), ValueKind.Read, GetForm, null);
        builder.Add(StringTable.GetString(-74625630), ValueKind.ReadWrite, GetAccessKey, SetAccessKey);
        builder.Add(StringTable.GetString(-74627520), ValueKind.ReadWrite, GetFor, SetFor);
    }

    private BindingValue GetForm(LabelElement element)
    {
        DomNode2 node = element.Form;
        // A label with no form yields a null BindingValue instead of a wrapped node.
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }

    private BindingValue GetAccessKey(LabelElement element)
    {
        return CreateValue(element.AccessKey);
    }

    private void SetAccessKey(LabelElement element, BindingValue value)
    {
        element.AccessKey = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private BindingValue GetFor(LabelElement element)
    {
        return CreateValue(element.For);
    }

    private void SetFor(LabelElement element, BindingValue value)
    {
        element.For = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }
}
