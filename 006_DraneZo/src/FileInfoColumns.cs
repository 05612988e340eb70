/*
 * Exposes a FileEntry as two read-only entries, its Name and its LastModified value, each passed
 * through fazb; the title and description are StringTable lookups.
 */
using System;

internal sealed class FileInfoColumns : BindingBase<FileEntry>
{
    public override string FileTitle()
    {
        return StringTable.xmn(-74626483);
    }

    public override string FileDescription()
    {
        return StringTable.xmn(-74797321);
    }

    /// <summary>
    /// Both entries are ReadOnly with a null setter, so nothing here writes back to a FileEntry.
    /// </summary>
    protected override void BuildFileColumns(BindingContext<FileEntry>.PropertyBuilder columns)
    {
        columns.fazh(StringTable.xmn(-74890262), ValueKind.ReadOnly, new Func<FileEntry, BindingValue>(GetName), null);
        columns.fazh(StringTable.xmn(-74626440), ValueKind.ReadOnly, new Func<FileEntry, BindingValue>(GetLastModified), null);
    }

    private BindingValue GetName(FileEntry entry)
    {
        FileEntry item = entry;
        BindingValue value = fazb(item.Name);
        return value;
    }

    private BindingValue GetLastModified(FileEntry entry)
    {
        FileEntry item = entry;
        BindingValue value = fazb(item.LastModified);
        return value;
    }
}
