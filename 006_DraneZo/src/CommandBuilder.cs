/*
 * Holds an ordered list of child commands, text runs as ValueSink and single characters as Glyph,
 * and keeps the node's order at the smallest non-negative position any command was added with.
 * Each Add method builds the child, sets its width, passes it to OnAttached, makes this builder
 * its parent and then updates the order. BuildText joins the children's text in order, and
 * ToString appends that text, XML-escaped, after the base text.
 */
using System.Text;

/// <summary>
/// Collects text and character commands
/// </summary>
internal class CommandBuilder : ScalableShape2
{
    public void ClearCommands()
    {
        children.Clear();
    }

    public void AddCommand(string text, int style)
    {
        AddCommand(text, 0, null, null, null, style);
    }

    /// <summary>
    /// Gives every character the same position, so ("abc", 5) yields positions [5, 5, 5]; a
    /// negative position yields no positions and leaves the order unchanged.
    /// </summary>
    public void AddCommand(string text, int style, int position)
    {
        AddCommand(text, 0, null, RepeatValue(position, text.Length), null, style);
    }

    public void AddCommand(string text, int width, int[] offsets, int[] positions, int[][] groups, int style)
    {
        // Example: positions [-1, 7, 3] give 3; null or all-negative positions give -1, which
        // UpdateOrder ignores.
        int first = MinNonNegative(positions);
        ValueSink sink = new ValueSink(style, first, text, offsets, positions, groups);
        sink.SetWidth(width);
        OnAttached(sink);
        sink.SetParent(this);
        UpdateOrder(first);
    }

    public void AddCharCommand(char symbol, int width, bool flag, int style, int position)
    {
        Glyph glyph = new Glyph(style, position, symbol, flag);
        glyph.SetWidth(width);
        OnAttached(glyph);
        glyph.SetParent(this);
        UpdateOrder(position);
    }

    /// <summary>
    /// Builds the text of all commands
    /// </summary>
    public virtual string BuildText()
    {
        StringBuilder builder = new StringBuilder();
        foreach (CounterNode node in children)
        {
            object item = node;
            if (item is ValueSink sink)
            {
                builder.Append(sink.GetText());
                continue;
            }
            // Any child that is not a ValueSink is cast to Glyph, so a child of another type
            // throws InvalidCastException.
            builder.Append(((Glyph)item).GetSymbol());
        }
        return builder.ToString();
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(base.ToString());
        builder.Append(StringDecoder2.GetString(1579570462));
        builder.Append(CharacterClassifier3.EscapeXml(BuildText()));
        builder.Append('"');
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Keeps the smallest non-negative position as order
    /// </summary>
    private void UpdateOrder(int position)
    {
        // A negative order counts as unset, so the first non-negative position sets it; positions
        // 8, 5 and 9 leave it at 8, then 5, then 5.
        if (position >= 0)
        {
            int order = GetOrder();
            if (order >= 0)
            {
                if (position < order)
                {
                    SetOrder(position);
                    return;
                }
            }
            else
            {
                SetOrder(position);
            }
        }
    }

    private static int MinNonNegative(int[] values)
    {
        if (values != null)
        {
            int min = int.MaxValue;
            for (int i = 0, count = values.Length; i < count; i++)
            {
                int value = values[i];
                if (value >= 0 && value < min)
                {
                    min = value;
                }
            }
            if (min == int.MaxValue)
            {
                return -1;
            }
            return min;
        }
        return -1;
    }

    private int[] RepeatValue(int value, int count)
    {
        if (value >= 0)
        {
            int[] values = new int[count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = value;
            }
            return values;
        }
        return null;
    }
}
