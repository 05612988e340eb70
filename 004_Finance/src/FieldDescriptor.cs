/// <summary>
/// Holds a field's flag, name, alias, index and width, plus an optional end and start range; no
/// member changes these after construction. The five-argument constructor sets hasRange false and
/// leaves both range bounds at 0. The seven-argument one sets hasRange true and takes the end
/// before the start. MatchesDescriptor counts two descriptors as matching only if both have or both
/// lack a range. It compares names and aliases by string value and checks the bounds only when a
/// range exists.
/// </summary>
internal sealed class FieldDescriptor
{
	private bool flagged;

	private string name;

	private string alias;

	private bool hasRange;

	private int index;

	private int endIndex;

	private int width;

	private int startIndex;

	internal FieldDescriptor(bool isFlagged, string fieldName, string fieldAlias, int fieldIndex, int fieldWidth)
	{
		flagged = isFlagged;
		name = fieldName;
		alias = fieldAlias;
		hasRange = false;
		index = fieldIndex;
		width = fieldWidth;
	}

	internal FieldDescriptor(bool isFlagged, string fieldName, string fieldAlias, int fieldIndex, int fieldWidth, int fieldEnd, int fieldStart)
	{
		flagged = isFlagged;
		name = fieldName;
		alias = fieldAlias;
		hasRange = true;
		index = fieldIndex;
		width = fieldWidth;
		startIndex = fieldStart;
		endIndex = fieldEnd;
	}

	public bool IsFlagged()
	{
		return flagged;
	}

	public string GetName()
	{
		return name;
	}

	public string GetAlias()
	{
		return alias;
	}

	public bool HasRange()
	{
		return hasRange;
	}

	public int GetStartIndex()
	{
		return startIndex;
	}

	public int GetWidth()
	{
		return width;
	}

	public int GetEndIndex()
	{
		return endIndex;
	}

	public int GetIndex()
	{
		return index;
	}

	internal bool MatchesDescriptor(FieldDescriptor other)
	{
		if (hasRange == other.hasRange)
		{
			if (HasRange())
			{
				return flagged == other.flagged && name == other.name && alias == other.alias && index == other.index && width == other.width && startIndex == other.startIndex && endIndex == other.endIndex;
			}
			return flagged == other.flagged && name == other.name && alias == other.alias && index == other.index && width == other.width;
		}
		return false;
	}
}
