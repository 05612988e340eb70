/*
 * Serializable descriptor whose display name is looked up through StringDecoder2.
 */
using System;

[Serializable]
internal sealed class CoonsPatchDescriptor : DescriptorBase3
{
    public override string GetDisplayName()
    {
        return StringDecoder2.GetString(1580221784);
    }
}
