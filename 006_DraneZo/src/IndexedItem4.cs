/*
 * Holds an optional index, with -1 meaning unset. The index is parsed from a token and used to
 * fetch an item from the context image for SetFont.
 */
using System.Text;

internal abstract class IndexedItem4 : NumberFormatterBase
{
    internal int index = -1;

    public virtual int GetIndex()
    {
        return index;
    }

    public virtual void SetIndex(int value)
    {
        index = value;
    }

    /// <inheritdoc />
    public override int __nffe9dc188f2578eaab895e81(string value)
    {
        if (value.Length > 2)
        {
            // The text after the first two characters must be an integer, so "xy17" gives 17 and
            // non-digits make int.Parse throw. Two or fewer characters leave index unchanged.
            index = int.Parse(value.Substring(2));
        }
        return 0;
    }

    /// <inheritdoc />
    public override void Accept(IGraphicsContext3 context)
    {
        // Indexes outside 0..32767, including the unset -1, are ignored.
        if (index >= 0 && index < 32768)
        {
            TextRun2 obj = context.GetImage().__na5606bf24a86a70cd8dc1f89(index);
            context.__na319ac8a7cbbde6d27a2be11().SetFont(obj, IsSelected());
        }
    }

    public string AppendIndex(string existing)
    {
        if (index < 0)
        {
            // An unset index also discards existing. With existing "a" and index 3 the result is
            // "a3;".
            return string.Empty;
        }
        return new StringBuilder(existing).Append(index).Append(';')
            .ToString();
    }

    public abstract bool IsSelected();

    public abstract override string GetKey();
}
