/// <summary>
/// Holds a numeric code that maps to a category and a latin name, plus an optional sbyte payload
/// that reads back as an empty array until SetData is called.
/// </summary>
internal sealed class CodeSequence
{
	private bool hasData;

	private sbyte[] data;

	public int Code = -1;

	private int category;

	public CodeSequence(int fontToCharsetNum)
	{
		Code = fontToCharsetNum;
		hasData = false;
		category = ComputeCategory();
	}

	public int GetCategory()
	{
		int result = category;
		return result;
	}

	public bool HasData()
	{
		bool result = hasData;
		return result;
	}

	public int GetCode()
	{
		int result = Code;
		return result;
	}

	/// <summary>
	/// Code 1 gives 1, 2 gives 3 and 3 gives 4; any other code, including the default -1, gives 0.
	/// </summary>
	private int ComputeCategory()
	{
		if (Code == 1)
		{
			return 1;
		}
		if (Code == 2)
		{
			return 3;
		}
		if (Code == 3)
		{
			return 4;
		}
		return 0;
	}

	public string GetCodeName()
	{
		if (Code == 2)
		{
			return "latin2";
		}
		if (Code == 3)
		{
			return "latin3";
		}
		if (Code == 1)
		{
			return "latin1";
		}
		return "latin1";
	}

	public sbyte[] GetData()
	{
		if (hasData)
		{
			sbyte[] result = data;
			return result;
		}
		return new sbyte[0];
	}

	public void SetCode(int code)
	{
		Code = code;
		// The category is recomputed only here and in the constructor, so assigning the public
		// Code field directly leaves GetCategory at its old value.
		category = ComputeCategory();
	}

	public void SetData(sbyte[] value)
	{
		data = value;
		hasData = true;
	}
}
