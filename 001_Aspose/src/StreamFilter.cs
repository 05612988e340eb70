/*
 * Base for decode filters: a subclass supplies the filter stream and a name. Decode writes the
 * whole source buffer through that stream into a new MemoryStream, and WriteFilterEntry records
 * the name with the writer. The static factories map a FilterKind to a subclass.
 */
using System.IO;
using Aspose.Cells;

internal abstract class StreamFilter
{
	[BoolFlag(true)]
	protected abstract FilterStream CreateFilterStream(Stream stream);

	protected abstract string GetFilterName();

	protected StreamFilter()
	{
	}

	internal virtual MemoryStream Decode(MemoryStream source)
	{
		MemoryStream memoryStream = new MemoryStream();
		FilterStream filterStream = CreateFilterStream(memoryStream);
		// MemoryStream.WriteTo copies the full buffer regardless of source's Position.
		source.WriteTo(filterStream);
		return memoryStream;
	}

	internal virtual void WriteFilterEntry(PdfWriter2 writer)
	{
		writer.tgi(StringTable.xjd(-301248132), StringTable.xjd(-301357307) + GetFilterName());
	}

	[BoolFlag(true)]
	internal static StreamFilter CreateDecoder(FilterKind kind, FilterParams parameters)
	{
		// None yields null, so callers must handle it. Only this overload builds the DCT and CCITT
		// fax decoders, passing parameters to the CCITT one, and unknown kinds throw InvalidData.
		return kind switch
		{
			FilterKind.None => null, 
			FilterKind.RunLengthDecode => new RunLengthFilter(), 
			FilterKind.LZWDecode => new LzwFilter(), 
			FilterKind.FlateDecode => new BinaryReaderFactory(), 
			FilterKind.DCTDecode => new DctFilter(), 
			FilterKind.CCITTFaxDecode => new CcittFaxFilter(parameters), 
			_ => throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.xjd(-301247286)), 
		};
	}

	[BoolFlag(true)]
	internal static StreamFilter CreateDecoder(FilterKind kind)
	{
		// Same mapping without parameters, so DCTDecode and CCITTFaxDecode throw InvalidData here.
		return kind switch
		{
			FilterKind.None => null, 
			FilterKind.RunLengthDecode => new RunLengthFilter(), 
			FilterKind.LZWDecode => new LzwFilter(), 
			FilterKind.FlateDecode => new BinaryReaderFactory(), 
			_ => throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.xjd(-301247286)), 
		};
	}
}
