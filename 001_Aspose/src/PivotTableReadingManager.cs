/*
 * Builds a record provider and a fixed header record for pivot cache data. Create returns a
 * provider only when the requested type equals the type mapped from the tables' current id.
 * ResolveValue then accepts only codecs whose code matches that type. RecordHeader4 is an 8-byte
 * record of type 1149 that holds a count.
 */
using System;

internal sealed class IndexedResource : FactoryBase
{
    public static IndexedResource Create(CryptoFactory2 crypto, EncodingTables2 tables, int recordType)
    {
        // A mismatch returns null here, so the constructor's exception is raised only for a type
        // that matches the current id but fails the range check.
        if (recordType != IdLookup.Map(tables.GetCurrentId()))
        {
            return null;
        }

        return new IndexedResource(crypto, tables, recordType);
    }

    private readonly int recordType;
    private IndexedResource(CryptoFactory2 crypto, EncodingTables2 tables, int recordType) : base(crypto, tables)
    {
        if (!CodecHelper.IsRangeCode(recordType))
        {
            throw new System.ArgumentException(CodecHelper.FormatCode(recordType) + ExceptionLocalization.GetMessage("IsNotPivotRecordType"), "recordType");
        }

        this.recordType = recordType;
    }

    public override IStreamSource ResolveValue(Codec codec)
    {
        if (codec == null || CodecHelper.GetCode(codec) != recordType)
        {
            throw new System.InvalidOperationException(ExceptionLocalization.GetMessage("CacheRecordTypeIsImproperForRecordsProvider") + codec);
        }

        return new FillWriter(NamespaceLookup.Resolve(IdLookup.Map(recordType), true, BaseStream, BufferFactory.Create()));
    }
}

internal sealed class RecordHeader4 : RecordBase
{
    internal RecordHeader4(int count)
    {
        RecordType = 1149;
        Data = new byte[8];
        // Bytes 0 to 3 stay zero, and the count fills bytes 4 to 7 in BitConverter's byte order.
        Array.Copy(BitConverter.GetBytes(count), 0, Data, 4, 4);
    }
}
