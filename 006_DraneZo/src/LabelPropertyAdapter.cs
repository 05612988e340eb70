/// <summary>
/// The string value is one fixed attribute of the DOM element returned by GetValue3, read and
/// written directly.
/// </summary>
internal class LabelPropertyAdapter:ValueHolder11<DomElement>
{
    public override string GetValue()
    {
        return GetValue3().GetAttribute(StringDecoder2.DecodeString(1580704460));
    }

    public override void SetValue(string value)
    {
        GetValue3().SetAttribute(StringDecoder2.DecodeString(1580704460),value);
    }
}
