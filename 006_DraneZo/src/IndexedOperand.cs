/*
 * An operand that keeps an integer index parsed from its text and writes out only its arguments
 * when emitted.
 */
using System;
using System.Text;
using System.Linq;

internal sealed class IndexedOperand : OperandBase2
{
    private int _index;
    public override string Kind()
    {
        return StringTable5.Lookup(-844201380);
    }

    public int GetIndex()
    {
        return _index;
    }

    public void SetIndex(int index)
    {
        _index = index;
    }

    public override int ParseIndex(string text)
    {
        // Drops the first two characters and the last one, then parses what is left: "ab12c" gives
        // Substring(2, 2) = "12", so 12. Text under three characters throws
        // ArgumentOutOfRangeException; non-numeric text throws FormatException.
        _index = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return _index;
    }

    public override void Emit(RenderContext2 context)
    {
        if (GetArguments() != null && GetArguments().Length > 0)
        {
            context.GetWriter().Write(GetArguments());
        }
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(ValueBase3.Indent);
        // Replaces a placeholder in the looked-up template with the index.
        builder.Append(StringTable5.Lookup(-844201374).Replace(StringTable5.Lookup(-844751025), _index.ToString()));
        builder.Append(GetArguments());
        return builder.ToString();
    }
}
