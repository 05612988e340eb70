/*
 * Reads a compound file's index, content and optional auxiliary streams, rebuilds them in
 * memory-backed writers and puts them back into the same compound file when saving. Open parses
 * the manifest from the index stream. ComposeOutput copies the existing content into the body
 * writer, and the index bytes after the manifest into the tail writer. RecordEntry appends records
 * to the body and stores their offset and length in the manifest. Save writes the manifest again
 * at the start of the tail and replaces the three streams before writing the file, while
 * CaptureMarks and RebaseStreams drop leading bytes and track how many were dropped.
 */
using System;
using System.IO;

internal sealed class PackageArchive
{
    private BinaryReader contentReader;

    private BinaryReader indexReader;

    private BinaryWriter bodyWriter;

    private BinaryWriter tailWriter;

    /// <summary>
    /// Set from outside; ComposeOutput subtracts manifestEnd from it to find how many index bytes
    /// to carry over.
    /// </summary>
    private long bodyOffset;

    private PackageManifest manifest;

    private BinaryReader auxReader;

    private BinaryWriter auxWriter;

    /// <summary>
    /// Position in the index stream just after the manifest, recorded by Open.
    /// </summary>
    private long manifestEnd;

    private CompoundFile compoundFile;

    internal PackageContext context;

    /// <summary>
    /// Mark fields hold writer lengths taken by CaptureMarks; base fields add up how many leading
    /// bytes RebaseStreams has dropped from each writer.
    /// </summary>
    private long bodyMark;

    private long bodyBase;

    private long auxMark;

    private long auxBase;

    private long tailMark;

    private long tailBase;

    /// <summary>
    /// All three writers start as empty memory streams and are tied to the compound file only when
    /// UpdateStreams adds them.
    /// </summary>
    public PackageArchive()
    {
        bodyWriter = new BinaryWriter(new MemoryStream());
        tailWriter = new BinaryWriter(new MemoryStream());
        auxWriter = new BinaryWriter(new MemoryStream());
    }

    public BinaryReader GetContentReader()
    {
        return contentReader;
    }

    public void SetContentReader(BinaryReader reader)
    {
        contentReader = reader;
    }

    public BinaryReader GetIndexReader()
    {
        return indexReader;
    }

    public void SetIndexReader(BinaryReader reader)
    {
        indexReader = reader;
    }

    public BinaryWriter GetBodyWriter()
    {
        return bodyWriter;
    }

    public BinaryWriter GetTailWriter()
    {
        return tailWriter;
    }

    public long GetBodyOffset()
    {
        return bodyOffset;
    }

    public void SetBodyOffset(long offset)
    {
        bodyOffset = offset;
    }

    internal long GetAuxBase()
    {
        return auxBase;
    }

    /// <summary>
    /// Call before writing the bytes that the next RebaseStreams should keep.
    /// </summary>
    internal void CaptureMarks()
    {
        bodyMark = bodyWriter.BaseStream.Length;
        auxMark = auxWriter.BaseStream.Length;
        tailMark = tailWriter.BaseStream.Length;
    }

    /// <summary>
    /// Keeps only the bytes each writer received after CaptureMarks, copies them into a fresh
    /// memory stream and adds the dropped length to the matching base. A 1000-byte body marked at
    /// 600 keeps 400 bytes, and bodyBase grows by 600. Without an earlier CaptureMarks the marks
    /// are 0 and whole streams are copied. The writers are replaced, so writers fetched earlier no
    /// longer feed what Save writes.
    /// </summary>
    internal void RebaseStreams()
    {
        bodyBase += bodyMark;
        auxBase += auxMark;
        tailBase += tailMark;
        int num = (int)(bodyWriter.BaseStream.Length - bodyMark);
        byte[] array = new byte[num];
        bodyWriter.BaseStream.Position = bodyMark;
        bodyWriter.BaseStream.Read(array, 0, num);
        MemoryStream output = new MemoryStream();
        bodyWriter = new BinaryWriter(output);
        bodyWriter.Write(array);
        num = (int)(auxWriter.BaseStream.Length - auxMark);
        array = new byte[num];
        auxWriter.BaseStream.Position = auxMark;
        auxWriter.BaseStream.Read(array, 0, num);
        MemoryStream output2 = new MemoryStream();
        auxWriter = new BinaryWriter(output2);
        auxWriter.Write(array);
        num = (int)(tailWriter.BaseStream.Length - tailMark);
        array = new byte[num];
        tailWriter.BaseStream.Position = tailMark;
        tailWriter.BaseStream.Read(array, 0, num);
        MemoryStream output3 = new MemoryStream();
        tailWriter = new BinaryWriter(output3);
        tailWriter.Write(array);
    }

    internal PackageManifest GetManifest()
    {
        return manifest;
    }

    public BinaryReader GetAuxReader()
    {
        return auxReader;
    }

    public void SetAuxReader(BinaryReader reader)
    {
        auxReader = reader;
    }

    public BinaryWriter GetAuxWriter()
    {
        return auxWriter;
    }

    public void Open(string path)
    {
        using (FileStream stream = new FileStream(path, FileMode.Open))
            Open(stream);
    }

    /// <summary>
    /// The manifest is read first because it decides which of two stream names holds the content.
    /// </summary>
    public void Open(Stream stream)
    {
        compoundFile = new CompoundFile(stream);
        indexReader = new BinaryReader(compoundFile.GetRoot().GetStream(StringTable5.Lookup(-843757862)));
        GetIndexReader().BaseStream.Position = 0L;
        manifest = new PackageManifest();
        manifest.Read(GetIndexReader());
        manifestEnd = GetIndexReader().BaseStream.Position;
        contentReader = new BinaryReader(compoundFile.GetRoot().GetStream(manifest.UsesAlternateContent() ? StringTable5.Lookup(-843757830) : StringTable5.Lookup(-843757833)));
        // The auxiliary stream is optional: if looking it up throws InvalidOperationException,
        // auxReader stays null.
        try
        {
            auxReader = new BinaryReader(compoundFile.GetRoot().GetStream(StringTable5.Lookup(-844790597)));
        }
        catch (Exception ex) when (ex is InvalidOperationException)
        {
        }
    }

    /// <summary>
    /// The auxiliary reader and writer are not closed here.
    /// </summary>
    public void CloseStreams()
    {
        GetContentReader().Close();
        GetIndexReader().Close();
        GetBodyWriter().Close();
        GetTailWriter().Close();
    }

    /// <summary>
    /// Needs Open and SetBodyOffset first. It copies the whole content stream into the body, writes
    /// the manifest to the tail, then copies the index bytes from manifestEnd up to bodyOffset;
    /// manifestEnd 120 and bodyOffset 500 copy 380 bytes.
    /// </summary>
    public void ComposeOutput()
    {
        GetContentReader().BaseStream.Position = 0L;
        GetBodyWriter().Write(GetContentReader().ReadBytes((int)GetContentReader().BaseStream.Length));
        int num = (int)GetBodyOffset() - (int)manifestEnd;
        manifest.Write(GetTailWriter());
        GetIndexReader().BaseStream.Position = manifestEnd;
        GetTailWriter().Write(GetIndexReader().ReadBytes(num));
    }

    /// <summary>
    /// Offsets are body-writer positions at the time of writing, so they include bytes already
    /// there, such as content from ComposeOutput. Only the last record of each kind stays in the
    /// manifest, and records of other types are written without being indexed.
    /// </summary>
    public void RecordEntry(RecordBase record)
    {
        long position = GetBodyWriter().BaseStream.Position;
        record.Write(GetBodyWriter());
        long num = GetBodyWriter().BaseStream.Position - position;
        if (record is FontRecord4)
        {
            manifest.FontRecordOffset = position;
            manifest.FontRecordLength = num;
        }
        else if (record is BlockIndex)
        {
            manifest.BlockIndexOffset = position;
            manifest.BlockIndexLength = num;
        }
        else if (record is EndRecord)
        {
            // Only the offset is stored for this kind.
            manifest.EndRecordOffset = position;
        }
        else if (record is ImageRecord2)
        {
            manifest.ImageRecordOffset = position;
            manifest.ImageRecordLength = num;
        }
        else if (record is FontTable)
        {
            manifest.FontTableOffset = position;
            manifest.FontTableLength = num;
        }
        else if (record is Header2)
        {
            manifest.HeaderOffset = position;
            manifest.HeaderLength = num;
        }
        else if (record is BlipStore)
        {
            manifest.BlipStoreOffset = position;
            manifest.BlipStoreLength = num;
        }
        else if (record is GroupRecord)
        {
            manifest.GroupRecordOffset = position;
            manifest.GroupRecordLength = num;
        }
        else if (record is FontResources)
        {
            manifest.FontResourcesOffset = position;
            manifest.FontResourcesLength = num;
        }
        else if (record is EntryTable)
        {
            manifest.EntryTableOffset = position;
            manifest.EntryTableLength = num;
        }
        else if (record is RecordTable)
        {
            manifest.RecordTableOffset = position;
            manifest.RecordTableLength = num;
        }
        else if (record is GradientRecord)
        {
            manifest.GradientRecordOffset = position;
            manifest.GradientRecordLength = num;
        }
        else if (record is TransformRecord2)
        {
            manifest.TransformRecordOffset = position;
            manifest.TransformRecordLength = num;
        }
        else if (record is ClipRecord)
        {
            manifest.ClipRecordOffset = position;
            manifest.ClipRecordLength = num;
        }
        else if (record is MetadataRecord)
        {
            manifest.MetadataRecordOffset = position;
            manifest.MetadataRecordLength = num;
        }
    }

    internal void Save(string path)
    {
        using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            Save(fileStream);
            fileStream.Flush();
            fileStream.Close();
        }
    }

    /// <summary>
    /// Requires an earlier Open, since compoundFile is set only there.
    /// </summary>
    internal void Save(Stream stream)
    {
        UpdateStreams();
        compoundFile.Save(stream);
    }

    /// <summary>
    /// Writes the manifest again at position 0 of the tail with the current offsets, over the copy
    /// from ComposeOutput. Each stream is then removed and added back, and the content stream name
    /// follows the same manifest flag that Open used.
    /// </summary>
    private void UpdateStreams()
    {
        GetTailWriter().BaseStream.Position = 0L;
        manifest.Write(GetTailWriter());
        compoundFile.GetRoot().Remove(StringTable5.Lookup(-843757862));
        compoundFile.GetRoot().Add(StringTable5.Lookup(-843757862), GetTailWriter().BaseStream);
        string name = (manifest.UsesAlternateContent() ? StringTable5.Lookup(-843757830) : StringTable5.Lookup(-843757833));
        compoundFile.GetRoot().Remove(name);
        compoundFile.GetRoot().Add(name, GetBodyWriter().BaseStream);
        compoundFile.GetRoot().Remove(StringTable5.Lookup(-844790597));
        compoundFile.GetRoot().Add(StringTable5.Lookup(-844790597), GetAuxWriter().BaseStream);
    }
}
