/*
 * Describes a reference made of a required text, an optional label, an optional position and parse
 * options whose counters give a match count and an end index. The setters are private, and only
 * the constructor calls them, so a reference cannot change after it is built.
 */
using System;

internal sealed class IndexedReference
{
    private string   text;

    private string   label;

    private int      position;

    private ParseOptions options;

    /// <summary>
    /// A position of -1 means no position, and HasPosition treats any negative value as absent. A
    /// null text throws ArgumentNullException after the field has been set.
    /// </summary>
    public IndexedReference(string text, string label = null, int position = -1, ParseOptions options = default)
    {
        SetText(text);
        if (GetText() == null)
        {
            throw new ArgumentNullException(StringTable.axlb(1488130617));
        }

        SetLabel(label);
        SetPosition(position);
        SetOptions(options);
    }

    public string GetText()
    {
        return text;
    }

    private void SetText(string value)
    {
        text = value;
    }

    public string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }

    public bool HasPosition()
    {
        return GetPosition() >= 0;
    }

    public int GetPosition()
    {
        return position;
    }

    private void SetPosition(int value)
    {
        position = value;
    }

    public bool HasOptions()
    {
        // True only when the options' match counter is positive; zero or negative means there are
        // no options.
        return GetOptions().dfsb > 0;
    }

    public ParseOptions GetOptions()
    {
        return options;
    }

    private void SetOptions(ParseOptions value)
    {
        options = value;
    }

    public int GetMatchCount()
    {
        return GetOptions().dfsb;
    }

    public int GetEndIndex()
    {
        // Returns the stored counter plus one, so a stored 7 gives 8.
        return GetOptions().dfsc + 1;
    }

    public override string ToString()
    {
        // A count of zero or less gives the bare text; otherwise the count and the text are
        // formatted with a format string from the string table.
        if (GetMatchCount() <= 0)
        {
            return GetText();
        }

        return string.Format(StringTable.axlb(1488130612), GetMatchCount(), GetText());
    }

    public CursorScope CreateScope()
    {
        // Each call creates a new scope bound to this reference.
        CursorScope scope = new CursorScope(this);
        return scope;
    }
}
