/*
 * Fixes a NamedStringRecord's name and numeric code; it is built from bytes at an offset, or
 * empty.
 */
using System;

internal sealed class BinaryResource : NamedStringRecord
{
    public BinaryResource(Byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231434165), 1073741966)
    {
    }

    public BinaryResource()
        : base(StringTable.GetString2(-231434165), 1073741966)
    {
    }
}
