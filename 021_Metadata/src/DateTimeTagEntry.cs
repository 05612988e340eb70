/*
 * Metadata entry that keeps the raw item bytes and exposes a DateTime value under the DateTime
 * block flag.
 */
using System;
using GalnoRas.Metadata.Common;

internal sealed class DateTimeTagEntry : MetadataEntryBase
{
    public DateTimeTagEntry(int valueLen, int flags, string tag, byte[] data, DateTime value)
        : base(valueLen, flags, tag, data, BlockFlags.DateTime)
    {
        propertyValue = new PropertyValue(value);
    }
}
