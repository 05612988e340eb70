/// <summary>
/// Abstract base converting an Element2 into an IPageRenderer2.
/// </summary>
internal abstract class ResultConverter
{
	internal abstract IPageRenderer2 Convert(Element2 p0);
}
