/// <summary>
/// Extends IGradientBase with one getter for an IPageRenderer2 and one for a double array.
/// </summary>
internal interface IGradientProvider : IGradientBase
{
	IPageRenderer2 GetStops();

	double[] GetOffsets();
}
