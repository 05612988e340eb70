/// <summary>
/// Holds four integers, a name and a description, all set once by the constructor; only the four
/// integers and the name have getters.
/// </summary>
internal sealed class ImageDimensions
{
	private readonly int _first;

	private readonly int _second;

	private readonly int _third;

	private readonly int _fourth;

	private readonly string _name;

	private readonly string _description;

	internal ImageDimensions(int first, int second, int third, int fourth, string name, string description)
	{
		_first = first;
		_second = second;
		_third = third;
		_fourth = fourth;
		_name = name;
		_description = description;
	}

	internal int GetFirst()
	{
		return _first;
	}

	internal int GetSecond()
	{
		return _second;
	}

	internal int GetThird()
	{
		return _third;
	}

	internal int GetFourth()
	{
		return _fourth;
	}

	internal string GetName()
	{
		return _name;
	}
}
