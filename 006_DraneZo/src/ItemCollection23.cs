/*
 * Script value that exposes a set of operands as writable indexed entries, followed by a header
 * entry and a task entry. Its reported size and numeric value count only the operands.
 */
using System.Runtime.CompilerServices;
using System;

[Serializable]
internal sealed class ItemCollection23 : ScriptValue
{
    protected ValueBinding3 HeaderItem;
    private int entryCount;
    private IRenderContext3 renderContext;

    public ItemCollection23(IRenderContext3 doc, PropertySpec panelProvider, Operand[] panels) : base(doc.GetNamespaces().frgq())
    {
        renderContext = doc;
        // Each operand is bound under its index as text, so three operands get the keys 0, 1 and
        // 2. The header and task entries are added after them.
        for (int i = 0; i < panels.Length; i++)
        {
            var entry = new ValueBinding3(this, i.ToString(), panels[i]);
            entry.SetReadOnly(false);
            this.AddEntry(entry);
        }

        // Taken from the operand count before the header and task are added, so EntryCount and
        // AsDouble leave those two entries out; three operands give 3.0.
        this.entryCount = panels.Length;
        this.HeaderItem = new ValueBinding3(this, StringDecoder2.GetString(1580889744), panelProvider);
        this.HeaderItem.SetReadOnly(false);
        this.AddEntry(this.HeaderItem);
        var task = new ModelTask(doc, this, StringDecoder2.GetString(1580726757));
        task.SetReadOnly(false);
        this.AddEntry(task);
    }

    protected PropertySpec GetHeaderValue()
    {
        // Reads the entry by the same key that HeaderItem was added under; a non-PropertySpec
        // value yields null.
        return this[StringDecoder2.GetString(1580889744)] as PropertySpec;
    }

    protected void SetHeaderValue(PropertySpec value)
    {
        this[StringDecoder2.GetString(1580889744)] = value;
    }

    public override bool IsTruthy()
    {
        return false;
    }

    public override double AsDouble()
    {
        return (double) this.EntryCount();
    }

    public override int EntryCount()
    {
        return this.entryCount;
    }

    public override void SetEntryCount(int value)
    {
        this.entryCount = value;
    }

    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580889767);
    }

    public Operand LookupEntry(ItemCollection23 row)
    {
        // Uses the count of the row that is passed in, not the count of this instance.
        return this.renderContext.GetTextContent().CreateNumber((double) row.entryCount);
    }
}
