/// <summary>
/// Scale takes a single float and returns nothing.
/// </summary>
internal interface Scalable
{
	void Scale(float p0);
}
