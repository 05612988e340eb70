/// <summary>
/// Joins four input values into one string, with decoded separator strings before, between and
/// after them, where a null value adds nothing. It wraps the result in a value named after the
/// context's cursor, unnamed when the context or cursor is null.
/// </summary>
internal sealed class ConcatenatingNode : PathElement
{
    public override int GetSize() => 4;

    public override Value2 Evaluate(Value2[] values, ScopeContext context)
    {
        var sb = new System.Text.StringBuilder();
        sb.Append(StringDecoder2.GetString(1579523110) + values[0]?.ToString() + StringDecoder2.GetString(1580709144) + values[1]?.ToString() + StringDecoder2.GetString(1580709144) + values[2]?.ToString() + StringDecoder2.GetString(1580709144) + values[3]?.ToString() + StringDecoder2.GetString(1580704161));
        return ValueFactory.Create(context == null ? null : (context.GetCursor() == null ? null : context.GetCursor().GetName()), sb.ToString());
    }

}
