/// <summary>
/// Provides its document and a numeric domain as doubles.
/// </summary>
internal interface IShadingSource : zwf
{
	IPageDocument GetDocument();

	double[] GetDomain();
}
