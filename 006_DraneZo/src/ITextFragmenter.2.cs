/// <summary>
/// Splits a text segment into an array of tiles, optionally bounded by a SizeF.
/// </summary>
internal interface ITextFragmenter
{
	Tile[] Split(TextSegment segment);
	Tile[] Split(TextSegment segment, System.Drawing.SizeF size);
}
