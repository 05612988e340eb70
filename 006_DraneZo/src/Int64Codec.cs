/*
 * Reads a 64-bit integer from a parsed value's detail record using invariant-culture parsing. It
 * calls ThrowHelper.ThrowError12 when the record has no inner value or when the inner value's
 * child count is not 24.
 */
using System;

internal sealed class Int64Codec : SourceResolver<long>
{
    public override ValueHolder25<long> CreateBuilder(DocumentSession2 aContext) { return new LongValueHolder(aContext); }
    public override long Resolve(DocumentSession2 aContext, GrammarParser2 aValue) {
        WrapperNode2 record = aValue.GetDetailRecord();
        if (record.InnerValue() == null) { ThrowHelper.ThrowError12(); }
        LongValueHolder holder = (LongValueHolder)CreateBuilder(aContext);
        if (record.InnerValue().ChildCount() == 24) {
            holder.SetValue(Int64.Parse(record.InnerValue().TextValue(), System.Globalization.CultureInfo.InvariantCulture));
        } else {
            ThrowHelper.ThrowError12();
        }
        return holder.GetValue();
    }
}
