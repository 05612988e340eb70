/*
 * Record that parses a nested range section while reading and, at finish, registers the parsed
 * resolver under its Version.
 */
using System;
using Aspose.Cells;

internal sealed class StreamSerializer : Record
{
	private FormulaRangeResolver rangeResolver;

	public StreamSerializer()
	{
	}

	[BoolFlag(false)]
	internal override void ReadNested(RecordReader4 reader, ParseToken token, ParseContext context, SheetTableBuilder builder)
	{
		// Any failure becomes an InvalidData CellsException, and the original exception is
		// dropped.
		try
		{
			rangeResolver = new FormulaRangeResolver(builder, context);
			rangeResolver.ParseSource(reader, builder.Definitions);
		}
		catch (Exception)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.Get(-301319366));
		}
	}

	internal override void Finish(ParseContext context, SheetTableBuilder builder)
	{
		// Skipped when no resolver was ever created.
		if (rangeResolver != null)
		{
			builder.Resolvers.Add(Version, rangeResolver);
		}
	}
}
