/// <summary>
/// Describes a writable Default-kind field whose value type is qgh.qgj.egpq, the value the static
/// Index holds via apjp. That Index is built once and the same instance is returned to every
/// caller.
/// </summary>
internal sealed class DefaultDescriptor : duh
{
    private static Index<CssValue> DEFAULT_VALUES;

    static DefaultDescriptor()
    {
        DEFAULT_VALUES = new Index<CssValue>();
        DEFAULT_VALUES.apjp(StringTable2.eqpa(734852306), qgh.qgj.egpq);
    }

    public override string Name => StringTable2.eqpa(734640608);

    public override FieldKind Kind => FieldKind.Default;

    public override bool IsReadOnly => false;

    public override CssValue ValueType()
    {
        return qgh.qgj.egpq;
    }

    public override Index<CssValue> __nf214044e89882957fbac949a()
    {
        return DEFAULT_VALUES;
    }
}
