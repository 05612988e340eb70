using System;

/// <summary>
/// Parent and Kind default to -1, meaning unset.
/// </summary>
internal sealed class SourceLocation : ILayoutSettings
{
	protected internal int Id;

	protected internal int Flags;

	protected internal int Repeat;

	/// <summary>
	/// source is not serialized. After deserializing, GetFamilyName can only return a stored
	/// fileName.
	/// </summary>
	[NonSerialized]
	protected internal IIndexedCollection3 source;

	protected internal string fileName;

	protected internal int Line;

	protected internal int Column;

	protected internal int Parent = -1;

	protected internal int Kind = -1;

	public SourceLocation(int id)
	{
		Id = id;
	}

	public SourceLocation(IIndexedCollection3 source, int id, int repeat, int line, int column)
	{
		this.source = source;
		Id = id;
		Repeat = repeat;
		Line = line;
		Column = column;
	}

	public SourceLocation(int id, string fileName)
	{
		Id = id;
		Repeat = 0;
		this.fileName = fileName;
	}

	/// <summary>
	/// Line and Column are copied only from another SourceLocation and otherwise stay 0.
	/// GetFamilyName may compute and cache the name on the source object.
	/// </summary>
	public SourceLocation(ILayoutSettings settings)
	{
		fileName = settings.GetFamilyName();
		Id = settings.GetIndex();
		Flags = settings.__n6666978e3dd3853be27acabf();
		Kind = settings.GetLevel();
		Parent = settings.GetSize();
		Repeat = settings.GetVariant();
		SourceLocation other = settings as SourceLocation;
		if (other != null)
		{
			Line = other.Line;
			Column = other.Column;
		}
	}

	public int GetIndex()
	{
		return Id;
	}

	public void SetIndex(int value)
	{
		Id = value;
	}

	public int __n6666978e3dd3853be27acabf()
	{
		return Flags;
	}

	public void SetOffset(int value)
	{
		Flags = value;
	}

	public int GetSize()
	{
		return Parent;
	}

	public void SetSize(int value)
	{
		Parent = value;
	}

	public int GetVariant()
	{
		return Repeat;
	}

	public void SetVariant(int value)
	{
		Repeat = value;
	}

	public int GetLine()
	{
		return Line;
	}

	public void SetLine(int value)
	{
		Line = value;
	}

	public int GetColumn()
	{
		return Column;
	}

	public void SetColumn(int value)
	{
		Column = value;
	}

	public int GetLevel()
	{
		return Kind;
	}

	public void SetLevel(int value)
	{
		Kind = value;
	}

	public IIndexedCollection3 GetSource()
	{
		return source;
	}

	public void SetSource(IIndexedCollection3 value)
	{
		source = value;
	}

	/// <summary>
	/// The slice is cached in fileName. Later changes to Line, Column or source do not refresh it
	/// until the name is set to null.
	/// </summary>
	public string GetFamilyName()
	{
		if (fileName != null)
		{
			return fileName;
		}
		if (source == null)
		{
			return null;
		}
		fileName = source.GetSlice(Line, Column);
		return fileName;
	}

	public void SetFamilyName(string value)
	{
		fileName = value;
	}

	public override string ToString()
	{
		string repeat = string.Empty;
		// The repeat part appears only for a positive Repeat.
		if (Repeat > 0)
		{
			repeat = StringTable5.Lookup(-844753863) + Repeat;
		}
		string text = GetFamilyName();
		if (text != null)
		{
			text = text.Replace(StringTable5.Lookup(-844753847), StringTable5.Lookup(-844753839));
			text = text.Replace(StringTable5.Lookup(-844753817), StringTable5.Lookup(-844753809));
			text = text.Replace(StringTable5.Lookup(-844753803), StringTable5.Lookup(-844753795));
		}
		else
		{
			// A missing name prints a fixed placeholder.
			text = StringTable5.Lookup(-844753719);
		}
		return string.Concat(new object[]
		{
			StringTable5.Lookup(-844753703),
			GetLevel(),
			StringTable5.Lookup(-844753871),
			Line,
			StringTable5.Lookup(-844756051),
			Column,
			StringTable5.Lookup(-844753507),
			text,
			StringTable5.Lookup(-844753673),
			Id,
			StringTable5.Lookup(-844753855),
			repeat,
			StringTable5.Lookup(-844753871),
			Flags,
			StringTable5.Lookup(-844756051),
			GetSize(),
			StringTable5.Lookup(-844753667)
		});
	}
}
