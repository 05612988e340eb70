/*
 * Two pieces: a parser that matches text starting with a decoded prefix, registers itself under
 * that prefix and hands the rest of the text to ApplyArgument, and a proxy whose ILayout depth,
 * level and items accessors forward to whatever ApplyPendingTarget returns.
 */
using System.Collections.Generic;

internal sealed partial class PrefixedEntry : LocalizedParser
{
    public override ParseResult Parse(string text)
    {
        PrefixedEntry entry = this;
        // Drops the first eight characters, so text shorter than eight throws
        // ArgumentOutOfRangeException; Parse itself always returns null.
        entry.ApplyArgument(text.Substring(8));
        return null;
    }

    public override bool CanParse(string text)
    {
        return text.StartsWith(StringDecoder2.DecodeString(1579454401));
    }

    internal override void Register(Dictionary<string, LocalizedParser> parsers)
    {
        // Dictionary.Add throws if another parser already registered this key.
        parsers.Add(StringDecoder2.DecodeString(1579454401), this);
    }
}

internal sealed class ProxyCollection : DelegatingNode2, ILayout, IContentWriter, IPropertySet, System.IDisposable, IIrxSource
{
    public int GetDepth()
    {
        // Each accessor resolves the target again on every call, and the cast throws
        // InvalidCastException if that target does not implement ILayout.
        return ((ILayout)(object)ApplyPendingTarget()).GetDepth();
    }

    public void SetDepth(int depth)
    {
        ILayout layout = (ILayout)(object)ApplyPendingTarget();
        layout.SetDepth(depth);
    }

    public int GetLevel()
    {
        return ((ILayout)(object)ApplyPendingTarget()).GetLevel();
    }

    public void SetLevel(int level)
    {
        ILayout layout = (ILayout)(object)ApplyPendingTarget();
        layout.SetLevel(level);
    }

    public IEnumerable<IExtendedWriter> GetItems()
    {
        return ((ILayout)(object)ApplyPendingTarget()).GetItems();
    }

    public void SetItems(IEnumerable<IExtendedWriter> items)
    {
        ILayout layout = (ILayout)(object)ApplyPendingTarget();
        layout.SetItems(items);
    }
}
