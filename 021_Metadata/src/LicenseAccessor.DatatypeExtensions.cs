/*
 * Reads and writes the header of a binary record: a GUID identifying the record type, followed by
 * a 64-bit size. Read looks the GUID up in a static table of factories built once at type
 * initialization and lets the matching factory create the record from the size. An unknown type
 * falls back to a NullIdentifier.
 */
using System;
using System.Collections.Generic;

internal static class ValueCodecRegistry
{
    // key - record type identifier, value - factory creating the record
    private static readonly Dictionary<Guid, ValueFactory> FullExtractionRoutes = CreateFullFlatteningMap();

    public static SizedBinaryRecord Read(BinaryStreamReader reader)
    {
        Guid cls = reader.ReadGuid();
        ulong mdptypeCode = reader.ReadUInt64();
        ValueFactory konstructor;
        // An unknown GUID is not an error; the record becomes a NullIdentifier that still holds
        // the size read.
        if (!FullExtractionRoutes.TryGetValue(cls, out konstructor))
            return new NullIdentifier(mdptypeCode);
        return konstructor.Invoke(cls, mdptypeCode);
    }

    public static void Write(BinaryStreamReader writer, SizedBinaryRecord record)
    {
        // The order matches Read: a GUID value first, then the length as a 64-bit integer.
        writer.WriteGuid(record.SetInitialLength());
        writer.WriteInt64(record.GetLength());
    }

    private static Dictionary<Guid, ValueFactory> CreateFullFlatteningMap()
    {
        // Add throws on a duplicate GUID, so two record types sharing an identifier would make the
        // type initializer fail.
        var map = new Dictionary<Guid, ValueFactory>();

        map.Add(FormatVersionBlock.FormatGuid, (id, size) => new FormatVersionBlock(size));
        map.Add(AsfFilePropertiesObject.ObjectId, (id, size) => new AsfFilePropertiesObject(size));
        map.Add(AsfStreamProperties.StreamObjectId, (id, size) => new AsfStreamProperties(size));
        map.Add(ItemListRecord.formatId, (id, size) => new ItemListRecord(size));
        map.Add(ExtendedStreamRecord.ObjectGuid, (id, size) => new ExtendedStreamRecord(size));
        map.Add(LanguageList.TypeGuid, (id, size) => new LanguageList(size));
        map.Add(EntryTable.ClassGuid, (id, size) => new EntryTable(size));
        map.Add(CountedItemList.ClassIdentifier, (id, size) => new CountedItemList(size));
        map.Add(ItemList.TypeId, (id, size) => new ItemList(size));
        map.Add(ContainerHeader.FormatIdentifier, (id, size) => new ContainerHeader(size));
        map.Add(RecordSet.SignatureGuid, (id, size) => new RecordSet(size));
        map.Add(ItemArrayBlock.BlockIdentifier, (id, size) => new ItemArrayBlock(size));
        map.Add(TextItem.TypeGuid, (id, size) => new TextItem(size));

        return map;
    }

    private delegate SizedBinaryRecord ValueFactory(Guid id, ulong size);
}
