/// <summary>
/// Filter specification that also supplies its font data as an IPdfObjectHolder.
/// </summary>
internal interface IFontSource : IFilterSpec
{
	IPdfObjectHolder GetFontData();
}
