/*
 * Builds a record from an href string and an id, registers it with a PDF document through the
 * context's resource resolver, then marks it hidden and sealed. The flags gate access: the entry
 * list can only be read once the Sealed bit is set, which Create does as its last step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ContentRecord
{
    private string m_href;
    private string m_id;

    private muu m_store;
    private ItemFlags m_flags;
    private List<KindedElement> m_entries;

    [Flags]
    internal enum ItemFlags
    {
        None = 0,
        Locked = 1,
        Hidden = 2,
        Sealed = 4
    }

    public static ContentRecord Create(string href, string id, ContextBase context)
    {
        ContentRecord record = new ContentRecord();
        record.m_store = new StringValueFactory(href);
        record.m_id = id;
        record.m_entries = new List<KindedElement>();

        // The context must actually be a PdfDocumentContext; any other type makes this cast throw
        // InvalidCastException.
        PdfDocumentContext documentContext = (PdfDocumentContext)(object)context;
        PdfDocument document = documentContext.CreateDocument();
        // The resolver receives the record before any flag is set, so a GetEntries call made
        // during this step would throw.
        documentContext.GetResourceResolver().coyz(record, document);

        // After this m_flags is 6 (2 | 4), so IsHidden and IsSealed return true and IsLocked
        // returns false.
        record.SetFlag(ItemFlags.Hidden | ItemFlags.Sealed);

        return record;
    }

    internal muu GetStore()
    {
        return m_store;
    }

    public IList<KindedElement> GetEntries()
    {
        if (!IsSealed())
            throw new InvalidOperationException(StringTable5.Lookup(-844951342));
        return m_entries;
    }

    internal void AddEntry(KindedElement entry)
    {
        m_entries.Add(entry);
    }

    public bool IsLocked()
    {
        return (m_flags & ItemFlags.Locked) == ItemFlags.Locked;
    }

    public bool IsHidden()
    {
        return (m_flags & ItemFlags.Hidden) == ItemFlags.Hidden;
    }

    public bool IsSealed()
    {
        return (m_flags & ItemFlags.Sealed) == ItemFlags.Sealed;
    }

    private void MarkHidden()
    {
        SetFlag(ItemFlags.Hidden);
    }

    private void MarkSealed()
    {
        SetFlag(ItemFlags.Sealed);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void SetFlag(ItemFlags flags)
    {
        m_flags |= flags;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void AddFlags(ItemFlags flags)
    {
        m_flags |= flags;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void ClearFlag(ItemFlags flags)
    {
        // Example: flags 6 with Hidden cleared leaves 4, so only Sealed remains.
        m_flags &= ~flags;
    }
}
