/// <summary>
/// Byte-backed white-space modes named after CSS white-space keywords, including a KHTMLNoWrap
/// variant.
/// </summary>
internal enum WhiteSpaceMode : byte
{
	Normal,

	Pre,

	PreWrap,

	PreLine,

	NoWrap,

	KHTMLNoWrap
}
