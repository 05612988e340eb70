/*
 * Fluent builder for AgreementParameters. The constructor fixes either a CellRange4 source or a
 * ValueWrapper, and WithFilter or WithTokenizer can add one more input. Build picks one of three
 * inputs, wraps it in a writer from ConversionHelper2 and casts the reader's value to
 * FunctionWrapper.
 */
using System;

internal sealed class RecordBuilder5
{
	private readonly CellRange4 source;

	private readonly ValueWrapper value;

	private ByteBuffer7 filter;

	private QueryResult tokenizerResult;

	public RecordBuilder5(CellRange4 c)
	{
		source = c;
		value = null;
	}

	public RecordBuilder5(ValueWrapper c)
	{
		source = null;
		value = c;
	}

	public RecordBuilder5 WithFilter(ByteBuffer7 c)
	{
		filter = c;
		return this;
	}

	public RecordBuilder5 WithTokenizer(DataSource2 c, char[] e)
	{
		// Uses value as set by the constructor, which is null for a builder made from a
		// CellRange4.
		tokenizerResult = QueryResultFactory.CreateResult(c, e, value);
		return this;
	}

	public AgreementParameters Build(IValueReader c)
	{
		if (filter != null && tokenizerResult != null)
		{
			// Filter and tokenizer cannot both be set.
			throw new InvalidOperationException(StringTable.xjd(-301761528));
		}
		// A source takes precedence over filter and tokenizer and produces parameters with a null
		// reference.
		if (source != null)
		{
			CellReference4 reference = null;
			WritableContent input = source;
			ByteBuffer4 buffer = ConversionHelper2.CreateWriterForTarget(c, input);
			// The cast throws InvalidCastException if the reader's value is neither null nor a
			// FunctionWrapper.
			return new AgreementParameters(reference, (FunctionWrapper)c.Value(), buffer);
		}
		if (filter != null)
		{
			CellReference4 reference = new CellReference4(filter, value);
			WritableContent input = reference;
			ByteBuffer4 buffer = ConversionHelper2.CreateWriterForTarget(c, input);
			return new AgreementParameters(reference, (FunctionWrapper)c.Value(), buffer);
		}
		// Reached whenever neither a source nor a filter is set.
		CellReference4 reference2 = new CellReference4(tokenizerResult, value);
		WritableContent input2 = reference2;
		ByteBuffer4 buffer2 = ConversionHelper2.CreateWriterForTarget(c, input2);
		return new AgreementParameters(reference2, (FunctionWrapper)c.Value(), buffer2);
	}
}
