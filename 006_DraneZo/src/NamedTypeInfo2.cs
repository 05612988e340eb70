/*
 * Descriptor whose only behavior is reporting a fixed type name from StringDecoder2.
 */
using System;
using System.Text;

[System.Serializable]
internal sealed class NamedTypeInfo2 : DescriptorBase3
{
    public override string GetTypeName()
    {
        return StringDecoder2.GetString(1581234117);
    }
}
