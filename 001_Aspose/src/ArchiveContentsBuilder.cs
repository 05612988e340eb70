/*
 * Rewrites a package archive for saving. It reads the source content-type and relationship entries
 * and drops any content types or relationship types listed in excludedTypes. It then copies every
 * other source entry unchanged and writes newly generated parts along with new content-type and
 * relationship entries. skippedEntries, labels and relationships are filled first, from the source
 * and by WriteSharedTables, and are written out only afterwards, so the call order inside Build
 * matters. All output goes to the writer's single content stream, which Build finishes last.
 */
using System.Collections;
using System.Collections.Generic;
internal sealed class ArchiveContentsBuilder
{
    /// <summary>
    /// Archive whose entries are read and copied; when it is null, CopyRemainingEntries copies
    /// nothing.
    /// </summary>
    private ZipArchive sourceArchive;
    private WorkbookWriter2 writer;
    /// <summary>
    /// Entry names that must not be copied; only the presence of a key matters, and the stored
    /// value is just a marker.
    /// </summary>
    private Hashtable skippedEntries;
    /// <summary>
    /// Types to drop while reading, checked against both content types and relationship types.
    /// </summary>
    private Hashtable excludedTypes;
    /// <summary>
    /// Content-type records in the order they were read, followed by the ones WriteSharedTables
    /// adds; handed to the save context before being written.
    /// </summary>
    private List<LabelData> labels;
    /// <summary>
    /// Relationships keyed by id; ids from the source are kept and new ones are numbered around
    /// them.
    /// </summary>
    private Hashtable relationships;
    private ArchiveEntryStream output;
    internal ArchiveContentsBuilder(WorkbookWriter2 writer)
    {
        this.writer = writer;
        // PrepareSave runs before ContentWriter and PartCollection are read, so these fields see
        // the writer's state after preparation.
        this.writer.PrepareSave();
        output = writer.ContentWriter;
        sourceArchive = writer.PartCollection;
        skippedEntries = new Hashtable();
        excludedTypes = new Hashtable();
        labels = new List<LabelData>();
        relationships = new Hashtable();
    }
    internal void Build()
    {
        // Collecting must come first: it fills skippedEntries, which CopyRemainingEntries
        // consults, and the labels and relationships that WriteManifests later extends and writes.
        CollectSourceParts();
        CopyRemainingEntries();
        WriteManifests();
        // Finishing the stream comes last, after every entry has been written to it.
        writer.ContentWriter.Finish();
    }
    private void CollectSourceParts()
    {
        // The content-type and relationship entries are never copied, because WriteManifests
        // writes new versions of both under these same names.
        skippedEntries.Add(StringTable.Get(-301381422), WorkbookConstants.BoxedZeroDouble);
        skippedEntries.Add(StringTable.Get(-301380852), WorkbookConstants.BoxedZeroDouble);
        // Excluded types must be registered before reading, since both readers filter against
        // them.
        RegisterExcludedTypes();
        ReadContentTypes();
        ReadRelationships(StringTable.Get(-301380852));
    }
    private void RegisterExcludedTypes()
    {
        excludedTypes.Add(StringTable.Get(-301072802), WorkbookConstants.BoxedZeroDouble);
        excludedTypes.Add(StringTable.Get(-301295131), WorkbookConstants.BoxedZeroDouble);
        excludedTypes.Add(StringTable.Get(-301072393), WorkbookConstants.BoxedZeroDouble);
        excludedTypes.Add(StringTable.Get(-301086727), WorkbookConstants.BoxedZeroDouble);
        excludedTypes.Add(StringTable.Get(-301295324), WorkbookConstants.BoxedZeroDouble);
        excludedTypes.Add(StringTable.Get(-301086949), WorkbookConstants.BoxedZeroDouble);
        excludedTypes.Add(StringTable.Get(-301108663), WorkbookConstants.BoxedZeroDouble);
        excludedTypes.Add(StringTable.Get(-301108232), WorkbookConstants.BoxedZeroDouble);
    }
    private void WriteManifests()
    {
        // WriteSharedTables runs first because it appends the labels and relationships that the
        // following writes serialize.
        WriteSharedTables();
        writer.SaveContext.Labels = labels;
        WriteEntries();
        XmlStreamWriter relationshipsWriter = StreamHelper.CreateEntryWriter(StringTable.Get(-301380852), writer.ContentWriter, true);
        // The relationship values come from a Hashtable, so their output order is not tied to id
        // order.
        ArrayList values = new ArrayList();
        values.AddRange(relationships.Values);
        ContentTypeWriter.Write(relationshipsWriter, values);
        relationshipsWriter.Flush();
    }

    internal void WriteEntries()
    {
        // Writes the label list to the same entry name that ReadContentTypes read and that
        // CollectSourceParts kept from being copied.
        XmlStreamWriter contentTypesWriter = StreamHelper.CreateEntryWriter(StringTable.Get(-301381422), output, true);
        LabelWriter.Write(contentTypesWriter, labels);
        contentTypesWriter.Flush();
    }

    internal void WriteSharedTables()
    {
        // Ids start at 1; each AddRelationship call returns the id it used, and the next call
        // resumes its search from there.
        int nextId = 1;
        WriteFooterPart();
        WriteBodyPart();
        nextId = AddRelationship(relationships, nextId, writer.SaveContext.PartNames.GetPrimaryTarget(), StringTable.Get(-301358638), null);
        nextId = AddRelationship(relationships, nextId, writer.SaveContext.PartNames.GetSecondaryTarget(), StringTable.Get(-301358790), null);
        // These labels use types that are also in excludedTypes, so any matching source labels
        // were dropped and only these remain.
        AddLabel(false, StringTable.Get(-301295106), StringTable.Get(-301295131), null);
        AddLabel(false, StringTable.Get(-301072778), StringTable.Get(-301072802), null);
        // The third part, its label and its relationship are added only when the save context
        // reports that it has one.
        if (writer.SaveContext.HasExtraPart())
        {
            AddLabel(false, StringTable.Get(-301072502), StringTable.Get(-301072393), null);
            nextId = AddRelationship(relationships, nextId, writer.SaveContext.PartNames.GetExtraTarget(), StringTable.Get(-301102088), null);
            WriteHeaderPart();
        }
    }

    internal void WriteHeaderPart()
    {
        // Reached only from WriteSharedTables when HasExtraPart is true.
        XmlStreamWriter partWriter = StreamHelper.CreateEntryWriter(StringTable.Get(-301102088), output, true);
        new CustomPropertiesWriter(writer.SaveContext).WriteProperties(partWriter);
        partWriter.Flush();
    }

    internal void WriteBodyPart()
    {
        XmlStreamWriter partWriter = StreamHelper.CreateEntryWriter(StringTable.Get(-301358790), output, true);
        new ExtendedPropertiesWriter(writer.SaveContext).WriteProperties(partWriter);
        partWriter.Flush();
    }

    internal void WriteFooterPart()
    {
        XmlStreamWriter partWriter = StreamHelper.CreateEntryWriter(StringTable.Get(-301358638), output, false);
        new DocumentPropertiesWriter(writer.SaveContext).WriteProperties(partWriter);
        partWriter.Flush();
    }

    private void ReadRelationships(string entryName)
    {
        // A result of -1 means the entry is absent; the source relationships stay empty and only
        // the generated ones are written.
        if (sourceArchive.EntryExists(entryName, true) == -1)
        {
            return;
        }

        XmlTokenReader reader = StreamHelper.OpenEntry(sourceArchive, entryName, true);
        Hashtable parsed = ChartBindingResolver.Parse(reader, null, entryName);
        reader.Close();
        // Relationships with an excluded type are dropped; the rest are keyed by rootPath, and
        // Hashtable.Add throws if two share one.
        foreach (FilePathInfo info in parsed.Values)
        {
            if (excludedTypes[info.relationType] == null)
            {
                relationships.Add(info.rootPath, info);
            }
        }
    }

    private void ReadContentTypes()
    {
        XmlTokenReader reader = StreamHelper.OpenEntry(sourceArchive, StringTable.Get(-301381422), true);
        // An empty root element yields no labels, and the reader is closed on this path.
        if (reader.IsEmptyElement())
        {
            reader.Close();
            return;
        }
        reader.MoveToContent();

        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader))
        {
            bool isDefault = false;
            string partName = null;
            string contentType = null;
            string extension = null;
            // Two element names are recognized. One carries a part name and a content type. The
            // other carries an extension, stored lowercased, and a content type, and marks the
            // label as default. Any other element leaves contentType null and is only skipped.
            string elementName = reader.GetQualifiedName();
            if (elementName == StringTable.Get(-301383643))
            {
                partName = reader.GetAttributeValue(StringTable.Get(-301383098), null);
                contentType = reader.GetAttributeValue(StringTable.Get(-301383047), null);
            }
            else
            {
                if (elementName == StringTable.Get(-301383558))
                {
                    extension = reader.GetAttributeValue(StringTable.Get(-301383564), null).ToLower();
                    contentType = reader.GetAttributeValue(StringTable.Get(-301383047), null);
                    isDefault = true;
                }
            }

            if (contentType != null)
            {
                // A type that is not excluded becomes a label. An excluded type on a named part
                // also stops that part from being copied. Substring(1) drops the first character
                // of the part name to form the entry key, and a repeated name makes Hashtable.Add
                // throw.
                if (excludedTypes[contentType] == null)
                {
                    AddLabel(isDefault, partName, contentType, extension);
                }
                else if (partName != null)
                {
                    skippedEntries.Add(partName.Substring(1), WorkbookConstants.BoxedZeroDouble);
                }
            }
            // Skipping the element's content leaves the reader positioned for the next start
            // element.
            reader.SkipElementContent();
        }
        reader.Close();
    }
    /// <summary>
    /// Maps the four values onto LabelData: the default flag goes to IsEnabled, the part name to
    /// Category, the content type to Label and the extension to Tooltip.
    /// </summary>
    private void AddLabel(bool isDefault, string category, string label, string tooltip)
    {
        LabelData item = new LabelData();
        item.IsEnabled = isDefault;
        item.Category = category;
        item.Tooltip = tooltip;
        item.Label = label;
        labels.Add(item);
    }
    private static int AddRelationship(Hashtable table, int startId, string target, string type, string mode)
    {
        int id = startId;
        string key = null;
        // Searches for the first free key at or above startId. Example: with ids 1 and 2 taken and
        // startId 1, keys 1 and 2 are tried and 3 is used and returned; a following call starting
        // at 3 then moves on to 4.
        while(true)
        {
            key = StringTable.Get(-301383331) + NumberFormatter.ToText(id);
            if (table[key] == null)
            {
                break;
            }

            id++;
        }

        // The new relationship is stored under the chosen key; every call in this class passes a
        // null mode.
        FilePathInfo info = new FilePathInfo(key, target, type, mode);
        table.Add(key, info);
        return id;
    }

    private void CopyRemainingEntries()
    {
        if (sourceArchive == null)
        {
            return;
        }

        // Every entry not marked in skippedEntries is copied under its own name, in the archive's
        // enumeration order.
        IEnumerator entries = sourceArchive.GetEnumerator();
        while(entries.MoveNext())
        {
            ArchiveEntry entry = (ArchiveEntry) entries.Current;
            if (skippedEntries[entry.GetName()] == null)
            {
                PackageEntryHelper.WriteEntryWithTimestamp(sourceArchive, entry, writer.ContentWriter, entry.GetName());
            }
        }
    }
}
