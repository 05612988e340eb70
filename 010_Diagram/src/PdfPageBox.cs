/// <summary>
/// Five page boxes, MediaBox through ArtBox, with implicit values 0 to 4.
/// </summary>
internal enum PdfPageBox
{
	MediaBox,
	CropBox,
	BleedBox,
	TrimBox,
	ArtBox
}
