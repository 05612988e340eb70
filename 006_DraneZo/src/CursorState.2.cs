/// <summary>
/// Holds a position plus a start and end index, with -1 meaning unset. Reset returns to position 0
/// with both indexes -1, and Clone copies all three under the same owner. ToDisplayString labels
/// them W, H and D, for example "W = 0, H = -1, D = -1".
/// </summary>
internal sealed class CursorState
{
	private wzw owner;

	internal int Position;

	internal int StartIndex = -1;

	internal int EndIndex = -1;

	internal CursorState(wzw source)
	{
		owner = source;
	}

	internal void Reset()
	{
		Position = 0;
		StartIndex = -1;
		EndIndex = -1;
	}

	public CursorState Clone()
	{
		return new CursorState(owner)
		{
			Position = Position,
			StartIndex = StartIndex,
			EndIndex = EndIndex
		};
	}

	public int GetPosition()
	{
		return Position;
	}

	public int GetEndIndex()
	{
		return EndIndex;
	}

	public int GetStartIndex()
	{
		return StartIndex;
	}

	public string ToDisplayString()
	{
		string text = "";
            text += "W = ";
            text += Position;
            text += ", H = ";
            text += StartIndex;
            text += ", D = ";
            text += EndIndex;
            return text;
	}
}
