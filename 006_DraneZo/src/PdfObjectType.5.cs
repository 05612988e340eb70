/// <summary>
/// Kinds of PDF syntax objects. None is zero and is distinct from the Null object kind.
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
