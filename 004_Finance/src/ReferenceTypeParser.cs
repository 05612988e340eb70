internal sealed class ReferenceTypeParser
{
	public ReferenceTypeParser()
	{
	}
	
	/// <summary>
	/// Converts an int value to the CurveData type
	/// </summary>
	/// <param name="value">The int value</param>
	internal static CurveData ToPartKind(int value)
	{
		return (CurveData)value;
	}

	/// <summary>
	/// Converts a CurveData value to int
	/// </summary>
	/// <param name="value">The CurveData value</param>
	internal static int ToInteger(CurveData value)
	{
		return (int)value;
	}

	
	/// <summary>
	/// A string must match one of the fixed keys exactly, including "#other". A null string throws
	/// here, unlike IsBasicKey.
	/// </summary>
	internal static bool IsExtendedKey(string str)
	{
		if (str.Length == 0)
			return false;
		if (str[0] != '#')
			return false;

		switch (str)
		{
			case "#chineseSimplified":
			case "#english":
			case "#chineseTraditional":
			case "#german":
			case "#japanese":
			case "#korean":
			case "#french":
			case "#russian":
			case "#italian":
			case "#other":
				return true;
		}
		return false;
	}

	/// <summary>
	/// Same as IsExtendedKey but without "#other", and null is allowed and returns false.
	/// </summary>
	internal static bool IsBasicKey(string str)
	{
		if (str == null || str.Length == 0)
			return false;
		if (str[0] != '#')
			return false;

		switch (str)
		{
			case "#chineseSimplified":
			case "#english":
			case "#chineseTraditional":
			case "#german":
			case "#japanese":
			case "#korean":
			case "#french":
			case "#russian":
			case "#italian":
				return true;
		}
		return false;
	}
}
