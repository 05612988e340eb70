using System;

[Serializable]
internal sealed class DisplayNameSupplement : DescriptorBase3
{
    public override string GetName()
    {
        // A fixed name.
        return StringDecoder2.GetString(1581233981);
    }
}
