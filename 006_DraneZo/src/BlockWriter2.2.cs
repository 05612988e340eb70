/*
 * Writes a text stream of titled item dumps and font records, keeping a name-to-item dictionary
 * and a list of file mappings so that repeated items and files can be detected. Block boundaries
 * are tracked only for an instance built with the Stream constructor. When stored items plus the
 * WriteText counts reach a nonzero multiple of 4095, the writer is flushed and the stream position
 * is added to the offset list. Each AddItem overload stores the item, runs that boundary check and
 * then writes the dump. Dispose closes the writer this instance holds, including one passed in by
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class BlockWriter2 : IDisposable
{
    private TextWriter writer;

    public BlockWriter2(TextWriter writer, NameSource nameSource)
    {
        this.writer = writer;
        this.nameSource = nameSource;
    }

    /// <summary>
    /// Set only by the Stream constructor. While it is null, IsAtBlockBoundary returns false and no
    /// offsets are recorded.
    /// </summary>
    private Stream stream;

    /// <summary>
    /// Chains to the TextWriter constructor with a StreamWriter over the stream, then keeps the
    /// stream so its Position can be read at block boundaries.
    /// </summary>
    public BlockWriter2(Stream stream, NameSource nameSource) : this(new StreamWriter(stream), nameSource)
    {
        this.stream = stream;
        this.nameSource = nameSource;
    }

    private NameSource nameSource;

    /// <summary>
    /// Creates any missing directory for the path and overwrites the file. Other processes may
    /// still open the file for reading.
    /// </summary>
    public BlockWriter2(string path, NameSource nameSource)
    {
        ImageHelpers.EnsureDirectoryExists(path);
        this.writer = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read));
        this.nameSource = nameSource;
    }

    /// <summary>
    /// Sum of the counts passed to WriteText since the last boundary it triggered; the boundary
    /// test adds it to the item count.
    /// </summary>
    private int pendingCount;

    /// <summary>
    /// Returns the live list, so callers see offsets added later and can change it.
    /// </summary>
    public List<int> GetBlockOffsets()
    {
        return this.blockOffsets;
    }

    /// <summary>
    /// Incremented before each use, so the first generated name carries 0002.
    /// </summary>
    private int nameCounter = 1;

    private readonly Dictionary<string, StringTable4> items = new Dictionary<string, StringTable4>();

    /// <summary>
    /// Names are stored lowercased and paths are reduced to the bare file name.
    /// </summary>
    private readonly List<KeyValuePair<string, string>> fileMappings = new List<KeyValuePair<string, string>>();

    private List<int> blockOffsets = new List<int>();

    /// <summary>
    /// Matches when the name equals a recorded name ignoring case and the file name of path equals
    /// the recorded file name ignoring case. Directories are not compared, so two paths ending in
    /// the same file name count as the same file.
    /// </summary>
    public bool ContainsFile(string name, string path)
    {
        string value = name.ToLower();
        foreach (KeyValuePair<string, string> keyValuePair in this.fileMappings)
        {
            if (keyValuePair.Key.Equals(value, StringComparison.OrdinalIgnoreCase))
            {
                string fileName = Path.GetFileName(path);
                string fileName2 = Path.GetFileName(keyValuePair.Value);
                if (fileName != null && fileName.Equals(fileName2, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The first time a name and file pair is seen, writes a FONT to ENDU record with the name and
    /// the full path. A repeat returns false and writes nothing.
    /// </summary>
    public bool RegisterFile(string name, string path)
    {
        if (this.ContainsFile(name, path))
        {
            return false;
        }
        this.fileMappings.Add(new KeyValuePair<string, string>(name.ToLower(), Path.GetFileName(path)));
        StringBuilder stringBuilder = new StringBuilder("FONT");
        stringBuilder.AppendLine();
        stringBuilder.AppendLine(string.Format(" {0} ", name));
        stringBuilder.AppendLine(string.Format("  {0}", path));
        stringBuilder.AppendLine("ENDU");
        this.writer.Write(stringBuilder.ToString());
        return true;
    }

    public void AddFileMapping(string name, string path)
    {
        this.fileMappings.Add(new KeyValuePair<string, string>(name.ToLower(), Path.GetFileName(path)));
    }

    /// <summary>
    /// Returns false without writing when all three variants are null or empty. Otherwise variants
    /// appear in the order regular, bold, italic. Regular and bold are each followed by Regular
    /// when a later variant exists and by REGU when none does; italic gets no marker.
    /// </summary>
    public bool WriteSourceInfo(string name, string regular, string bold, string italic)
    {
        if (string.IsNullOrEmpty(regular) && string.IsNullOrEmpty(bold) && string.IsNullOrEmpty(italic))
        {
            return false;
        }
        StringBuilder stringBuilder = new StringBuilder("FONT");
        stringBuilder.AppendLine();
        stringBuilder.AppendLine(string.Format(" {0} ", name));
        StringBuilder stringBuilder2 = new StringBuilder();
        if (!string.IsNullOrEmpty(regular))
        {
            stringBuilder2.AppendLine(string.Format("  {0}", regular));
            stringBuilder2.AppendFormat("  {0} ", regular);
            stringBuilder2.Append((!string.IsNullOrEmpty(bold) || !string.IsNullOrEmpty(italic)) ? "Regular" : "REGU");
        }
        if (!string.IsNullOrEmpty(bold))
        {
            // The separator chosen depends on whether an earlier variant has already been written.
            stringBuilder2.Append((stringBuilder2.Length != 0) ? StringTable5.Lookup(-844753803) : StringTable5.Lookup(-844737164));
            stringBuilder2.AppendFormat("\t{0}\t", bold);
            stringBuilder2.Append((!string.IsNullOrEmpty(italic)) ? "Regular" : "REGU");
        }
        if (!string.IsNullOrEmpty(italic))
        {
            stringBuilder2.Append((stringBuilder2.Length != 0) ? StringTable5.Lookup(-844753803) : StringTable5.Lookup(-844737164));
            stringBuilder2.AppendFormat("\t{0}\t", italic);
        }
        stringBuilder.Append(stringBuilder2.ToString());
        stringBuilder.AppendLine("ENDU");
        this.writer.Write(stringBuilder.ToString());
        return true;
    }

    /// <summary>
    /// Count is added before the check, so the call that brings the total to a multiple of 4095
    /// records the offset before its own text is written. Example: 10 items, 4000 pending and a
    /// count of 85 give 4095, so the offset is saved and pending resets to 0.
    /// </summary>
    public void WriteText(string text, int count)
    {
        this.pendingCount += count;
        if (this.IsAtBlockBoundary())
        {
            this.FinishBlock();
            this.pendingCount = 0;
        }
        this.writer.Write(text);
    }

    /// <summary>
    /// The item is counted before the boundary check, so the item that makes the total a multiple
    /// of 4095 begins the new block. Its dump is titled /GS plus the generated name.
    /// </summary>
    public string AddItem(StringTable4 item)
    {
        string text = this.CreateUniqueName();
        this.items.Add(text, item);
        this.FinishBlock();
        this.writer.Write(item.DumpWithTitle("/GS" + text));
        return text;
    }

    /// <summary>
    /// True only with a stream, a nonzero total and a total divisible by 4095; for example 4095 or
    /// 8190, but not 0 or 4096.
    /// </summary>
    private bool IsAtBlockBoundary()
    {
        return this.stream != null && this.items.Count + this.pendingCount > 0 && (this.items.Count + this.pendingCount) % 4095 == 0;
    }

    public void FinishBlock()
    {
        if (this.IsAtBlockBoundary())
        {
            this.FlushWriter();
            this.GetBlockOffsets().Add((int)this.stream.Position);
        }
    }

    /// <summary>
    /// If the name is already used, nothing is stored or written, and the name is still returned.
    /// </summary>
    public string AddItem(StringTable4 item, string name)
    {
        if (!this.items.ContainsKey(name))
        {
            this.items.Add(name, item);
            this.FinishBlock();
            this.writer.Write(item.DumpWithTitle("/GS" + name));
        }
        return name;
    }

    /// <summary>
    /// Unlike the other overloads, the title is the name as given, with no /GS prefix, and a
    /// duplicate name makes Dictionary.Add throw.
    /// </summary>
    public string AddItem(string name, StringTable4 item)
    {
        this.items.Add(name, item);
        this.FinishBlock();
        this.writer.Write(item.DumpWithTitle(name));
        return name;
    }

    /// <summary>
    /// Uses the dictionary's default value equality, whereas FindName compares contents.
    /// </summary>
    public bool ContainsItem(StringTable4 item)
    {
        return this.items.ContainsValue(item);
    }

    public bool ContainsItem(string name)
    {
        return this.items.ContainsKey(name);
    }

    /// <summary>
    /// Returns the key of the first item, in dictionary enumeration order, whose contents match, or
    /// null when none does.
    /// </summary>
    public string FindName(StringTable4 item)
    {
        string result = null;
        foreach (KeyValuePair<string, StringTable4> keyValuePair in this.items)
        {
            if (keyValuePair.Value.ContentEquals(item))
            {
                result = keyValuePair.Key;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Builds a prefix from nameSource.ajwa() with leading spaces and dots removed, then adds the
    /// counter as at least four invariant-culture digits. For example, prefix P with counter 1
    /// gives P0002; past 9999 the number simply grows longer.
    /// </summary>
    public string CreateUniqueName()
    {
        char[] array = new char[]
        {
            ' ',
            '.'
        };
        string text = this.nameSource.ajwa().TrimStart(array);
        this.nameCounter++;
        string str = text;
        int num = this.nameCounter;
        return str + num.ToString("0000", ImageHelpers.GetInvariantCulture().NumberFormat);
    }

    /// <summary>
    /// Same prefix as CreateUniqueName, but the counter is left unchanged.
    /// </summary>
    internal string GetTrimmedName()
    {
        char[] array = new char[]
        {
            ' ',
            '.'
        };
        return this.nameSource.ajwa().TrimStart(array);
    }

    public void FlushWriter()
    {
        this.writer.Flush();
    }

    public void CloseWriter()
    {
        this.writer.Close();
    }

    /// <summary>
    /// Does nothing when not disposing, and does nothing on later calls because writer is set to
    /// null after the first disposal.
    /// </summary>
    protected void ReleaseResources(bool disposing)
    {
        if (!disposing)
        {
            return;
        }
        if (this.writer == null)
        {
            return;
        }
        this.writer.Dispose();
        this.writer = null;
    }

    public void Dispose()
    {
        this.ReleaseResources(true);
        GC.SuppressFinalize(this);
    }
}
