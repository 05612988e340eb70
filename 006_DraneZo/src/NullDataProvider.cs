/// <summary>
/// A formatter with no data: GetCount and IndexOf always return zero, and Accept moves the document
/// state's position to the blend origin. ToString appends a fixed suffix to the default label.
/// </summary>
internal sealed class NullDataProvider : NumberFormatterBase {
    [System.Runtime.CompilerServices.SpecialName] public override string GetKey()
    {
        return StringDecoder2.GetString(1581200473);
    }
    public int GetCount() { return 0; }
    public override int IndexOf(string a) {return 0;}
    public override void Accept(IGraphicsContext3 document) {
        document.GetState().SetPosition(document.GetBlend().GetOrigin());
    }

    public override string ToString()
    {
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581200467);
    }
}
