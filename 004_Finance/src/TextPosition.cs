/// <summary>
/// Immutable line, column and offset triple; each Advance method returns a new instance instead of
/// changing this one.
/// </summary>
sealed class TextPosition {
	private readonly int line;

	private readonly int column;

	private readonly int offset;


	public static readonly TextPosition Empty = new TextPosition(0, 0, 0);


	public TextPosition(int line, int column, int offset)
	{
		this.line = line;
		this.column = column;
		this.offset = offset;
	}


	public int GetLine()
	{
		return this.line;
	}


	public int GetColumn()
	{
		return this.column;
	}


	public int GetOffset()
	{
		return this.offset;
	}


	public int GetLastOffset()
	{
		// Offset minus one, so Empty gives -1.
		return this.offset - 1;
	}


	/// <summary>
	/// Moves along one line only; newlines inside the skipped text are not counted.
	/// </summary>
	public TextPosition Advance(int count)
	{
		return new TextPosition(this.line, this.column + count, this.offset + count);
	}


	public TextPosition AdvanceChar(char value)
	{
		int num = this.line;
		int num2 = this.column;
		if (value == '\n')
		{
			num++;
			num2 = 0;
		}
		return new TextPosition(num, ++num2, this.offset + 1);
	}


	public TextPosition AdvanceText(string value)
	{
		int num = this.line;
		int i = this.column;
		string text = value;
		for (int j = 0; j < text.Length; j++)
		{
			char c = text[j];
			if (c == '\n')
			{
				num++;
				i = 0;
			}
			i++;
		}
		return new TextPosition(num, i, this.offset + value.Length);
	}


	public override string ToString()
	{
		return "line " + this.line + ", column " + this.column + ", offset " + this.offset;
	}
}
