/*
 * A fixed set of four named levels, coded 0 to 3. Each level pairs an integer code with a decoded
 * display name.
 */
#nullable enable

internal sealed class LevelKind
{
	private string name;

	private int code;

	/// <summary>
	/// The constructor is public and does not check codes, so two instances can share a code.
	/// </summary>
	public LevelKind(int i, string text)
	{
		name = text;
		code = i;
	}

	public static readonly LevelKind OptionTwo = new LevelKind(2, StringDecoder2.GetString(1580496823));

	public static readonly LevelKind OptionOne = new LevelKind(1, StringDecoder2.GetString(1580493399));

	public static readonly LevelKind OptionZero = new LevelKind(0, StringDecoder2.GetString(1580493257));

	public static readonly LevelKind OptionThree = new LevelKind(3, StringDecoder2.GetString(1580593946));

	/// <summary>
	/// Returns the display name, not the code. GetCode gives the number.
	/// </summary>
	public override string ToString()
	{
		LevelKind kind = this;
		
		string result = kind.name;
		return result;
	}

	public int GetCode()
	{
		LevelKind kind = this;
		
		int result = kind.code;
		return result;
	}
}
