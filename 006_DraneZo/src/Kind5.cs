/// <summary>
/// Wraps an int code, with three shared instances: Low 1, Medium 2 and High 3.
/// </summary>
internal sealed class Kind5
{
	private int value;

	public Kind5(int a)
	{
		value = a;
	}

	public static readonly Kind5 Low = new Kind5(1);

	public static readonly Kind5 Medium = new Kind5(2);

	public static readonly Kind5 High = new Kind5(3);

	public int GetValue()
	{
		return value;
	}
}
