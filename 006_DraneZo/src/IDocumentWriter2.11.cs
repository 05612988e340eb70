/*
 * Document writer contract that takes a stream, flushes, reports its output name and closed state,
 * tracks an index and a culture, and emits values, rows and blocks, where a block has separate
 * start and end calls that both take a BlockInfo.
 */
using System.Globalization;
using System.IO;

internal interface IDocumentWriter2
{
	string GetOutputName();

	void WriteStream(Stream stream);

	void Flush();

	IIndexWriter GetIndex();

	void SetIndexSource(IIndexSource source);

	bool IsClosed();

	void SetCulture(CultureInfo culture);

	void WriteValue(IKeyedValue value);

	void WriteBlock(BlockInfo block);

	void WriteRow(RowData row);

	void WriteRowOf(RowSource row);

	void WriteBlockEnd(BlockInfo block);
}
