/// <summary>
/// A CodeTable copied from another one's offset, width, height and pixels, plus an integer counter
/// starting at zero.
/// </summary>
internal sealed class RoundKey : CodeTable
{
	private int counter = 0;

    internal RoundKey( CodeTable source)
        : base(source.GetOffset(),source.GetWidth(),source.GetHeight(),source.GetPixels())			
	{
	}
	internal int GetCounter()
	{
		return counter;
	}
	internal void SetCounter(int value)
	{
		counter = value;
	}
}
