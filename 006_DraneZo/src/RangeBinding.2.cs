/*
 * Exposes Compact, Start and Type of a Range as read-write properties. Each incoming aabt value is
 * converted to bool, int or string with Convert.ChangeType before it is assigned.
 */
using System;

internal sealed class RangeBinding : BindingBase<Range>
{
    public RangeBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666245868);
    }

    public override string GetNamespaceUri()
    {
        return StringTable.xmu(1666247501);
    }

    protected override void RegisterMembers(BindingRegistry<Range>.Registrar registrar)
    {
        registrar.dvhb(StringTable.xmu(1666246923), ValueKind.ReadWrite, new Func<Range, ResultValue>(GetCompact), new Action<Range, ResultValue>(SetCompact));
        registrar.dvhb(StringTable.xmu(1666485929), ValueKind.ReadWrite, new Func<Range, ResultValue>(GetStart), new Action<Range, ResultValue>(SetStart));
        registrar.dvhb(StringTable.xmu(1666505687), ValueKind.ReadWrite, new Func<Range, ResultValue>(GetListType), new Action<Range, ResultValue>(SetListType));
    }

    private ResultValue GetCompact(Range range)
    {
        return dvgx((object) range.Compact);
    }

    private void SetCompact(Range range, ResultValue value)
    {
        // Numbers convert to bool by comparison with zero, so 0 gives false and 2 gives true.
        // Strings must read true or false, or a FormatException is thrown.
        range.Compact = (bool) Convert.ChangeType(value.aabt(), typeof(bool));
    }

    private ResultValue GetStart(Range range)
    {
        return dvgx((object) range.Start);
    }

    private void SetStart(Range range, ResultValue value)
    {
        // Doubles round to the nearest even integer, so 2.5 becomes 2 and 3.5 becomes 4. Values
        // beyond the int range throw OverflowException.
        range.Start = (int) Convert.ChangeType(value.aabt(), typeof(int));
    }

    private ResultValue GetListType(Range range)
    {
        return dvgx(range.Type);
    }

    private void SetListType(Range range, ResultValue value)
    {
        range.Type = (string) Convert.ChangeType(value.aabt(), typeof(string));
    }
}
