/// <summary>
/// Holds two integers set once by the constructor, with no accessors.
/// </summary>
internal class Pair6
{
	private int first;

	private int second;

	public Pair6(int first, int second)
	{
		this.first = first;
		this.second = second;
	}
}
