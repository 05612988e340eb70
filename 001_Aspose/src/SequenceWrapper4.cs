internal sealed partial class SequenceWrapper4 : WritableContent
{
/// <summary>
/// Built once in a constructor and returned unchanged by Open.
/// </summary>
private readonly Asn1Collection items;
public SequenceWrapper4(params RuleItem[] rules)
{
    // Array covariance lets the RuleItem array be passed as WritableContent without copying its
    // elements.
    WritableContent[] contents = rules;
    items = DerSequence.FromArray(contents);
}
public SequenceWrapper4(System.Collections.Generic.IEnumerable<RuleItem> rules)
{
    // The enumerable is read through Asn1Vector.FromEnumerable before the sequence is built.
    if (rules == null)
    {
        throw new System.ArgumentNullException(StringTable.GetString(-301957940));
    }
    items = DerSequence.FromReadOnlyItems(Asn1Vector.FromEnumerable((System.Collections.Generic.IEnumerable<WritableContent>)rules));
}
/// <summary>
/// IReadOnlyCollection is more specific than IEnumerable, so an argument such as
/// List&lt;RuleItem&gt; that implements both binds here. The cast relies on the interface's
/// covariance.
/// </summary>
public SequenceWrapper4(System.Collections.Generic.IReadOnlyCollection<RuleItem> rules)
{
    if (rules == null)
    {
        throw new System.ArgumentNullException(StringTable.GetString(-301958087));
    }
    items = DerSequence.FromCollection((System.Collections.Generic.IReadOnlyCollection<WritableContent>)rules);
}
/// <summary>
/// Returns null for null and returns an existing wrapper unchanged; any other value is converted
/// through Asn1Collection.FromObject.
/// </summary>
public static SequenceWrapper4 Create(object value)
{
    if (value == null)
    {
        return null;
    }
    SequenceWrapper4 wrapper = value as SequenceWrapper4;
    if (wrapper != null)
    {
        return wrapper;
    }
    return new SequenceWrapper4(Asn1Collection.FromObject(value));
}
public static SequenceWrapper4 CreateStrict(CellRangeExpression source, bool isExplicit)
{
    return new SequenceWrapper4(Asn1Collection.FromStream(source, isExplicit));
}
public static SequenceWrapper4 CreateLenient(CellRangeExpression source, bool isExplicit)
{
    return new SequenceWrapper4(Asn1Collection.FromStreamOptional(source, isExplicit));
}
/// <summary>
/// Returns the same collection object on every call.
/// </summary>
public override BinaryObject Open()
{
    return items;
}
}
