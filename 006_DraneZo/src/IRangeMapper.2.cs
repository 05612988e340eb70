/// <summary>
/// Returns a FontMeasurer for a given lnm range.
/// </summary>
internal interface IRangeMapper
{
	FontMeasurer GetMeasurer(lnm range);
}
