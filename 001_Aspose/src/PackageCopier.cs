/*
 * Copies the parts of a zip package into a single text document, writing only the entries that
 * have a matching label. The constructor rewinds the source stream, opens it as an archive and
 * indexes the labels. WriteDocument then writes a header, each matched entry and a footer to the
 * target. Selected labels get their content as Base64, while the others have their raw bytes
 * written directly to the underlying stream between lines of text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class PackageCopier
{
    internal ZipArchive archive;

    private Stream output;

    private StreamWriter writer;

    private Hashtable entries;

    internal PackageCopier(List<LabelData> labels, Stream source)
    {
        source.Seek(0L, SeekOrigin.Begin);
        archive = ZipArchive.Open(source);
        BuildEntryIndex(labels);
    }

    /// <summary>
    /// A label with an empty tooltip and a category is stored under the category itself, but its
    /// selection check uses the category's extension. Other labels are stored under a prefixed
    /// tooltip. A label is selected unless its key equals one of two fixed strings.
    /// </summary>
    internal void BuildEntryIndex(List<LabelData> labels)
    {
        entries = new Hashtable();
        foreach (LabelData label in labels)
        {
            string key = label.Tooltip;
            if (string.IsNullOrEmpty(key) && label.Category != null)
            {
                key = ExtensionParser.GetExtensionOf(label.Category);
                entries[label.Category] = label;
            }
            else
            {
                key = StringTable.GetString(-301356944) + key;
                entries[key] = label;
            }
            if (!(key == StringTable.GetString(-301383580)) && !(key == StringTable.GetString(-301373174)))
            {
                label.IsSelected = true;
            }
        }
    }

    internal void WriteDocument(Stream target)
    {
        output = target;
        writer = new StreamWriter(target, Encoding.UTF8);
        writer.WriteLine(StringTable.GetString(-301412461));
        writer.WriteLine(StringTable.GetString(-301412387));
        foreach (ArchiveEntry entry in archive)
        {
            WriteEntry(entry);
        }
        writer.WriteLine(StringTable.GetString(-301412607));
        writer.Flush();
    }

    private void WriteEntry(ArchiveEntry entry)
    {
        if (entry.GetPath() == StringTable.GetString(-301381422))
        {
            return;
        }
        LabelData label = null;
        if (entry.GetPath() != null)
        {
            // Looks for a label under the prefixed path first, then falls back to the label stored
            // under the path's extension.
            label = (entries[StringTable.GetString(-301357307) + entry.GetPath()] as LabelData);
        }
        if (label == null)
        {
            string key = ExtensionParser.GetExtensionOf(entry.GetPath());
            label = (entries[key] as LabelData);
        }
        if (label == null)
        {
            return;
        }
        byte[] content = StreamUtilities.ReadStreamBytes(archive.OpenEntryStream(entry), true);
        writer.Write(StringTable.GetString(-301412492));
        writer.Write(StringTable.GetString(-301412508) + entry.GetPath() + StringTable.GetString(-301352431));
        writer.Write(StringTable.GetString(-301412535) + label.Label + StringTable.GetString(-301352431));
        if (label.IsSelected)
        {
            writer.Write(StringTable.GetString(-301413200));
            writer.WriteLine(StringTable.GetString(-301382549));
            writer.Write(StringTable.GetString(-301413231));
            writer.WriteLine(Convert.ToBase64String(content));
            writer.WriteLine(StringTable.GetString(-301413126));
        }
        else
        {
            writer.WriteLine(StringTable.GetString(-301382549));
            writer.WriteLine(StringTable.GetString(-301413150));
            int start = 0;
            // When the second byte is 63, output starts at the first byte equal to 60 found from
            // offset 32 onward. If there is no such byte, or the content is 32 bytes or fewer,
            // nothing is written.
            if (content.Length > 1 && content[1] == 63)
            {
                start = Math.Min(32, content.Length);
                while (start < content.Length && content[start] != 60)
                {
                    start++;
                }
            }
            // Flushing before the raw write puts the pending text ahead of the bytes, since both
            // go to the same stream.
            writer.Flush();
            output.Write(content, start, content.Length - start);
            writer.Flush();
            writer.WriteLine();
            writer.WriteLine(StringTable.GetString(-301413162));
        }
        writer.WriteLine(StringTable.GetString(-301413319));
    }
}
