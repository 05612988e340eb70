/// <summary>
/// PDF object kinds numbered 0 (None) to 13 (Header), including trailer and header markers.
/// </summary>
internal enum PdfObjectType
{
	None,
	Null,
	String,
	Name,
	Comment,
	Boolean,
	Array,
	Dictionary,
	Object,
	Stream,
	Number,
	Trailer,
	FdfTrailer,
	Header
}
