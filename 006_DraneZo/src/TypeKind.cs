/*
 * Closed set of six kinds, held in static fields, each pairing a decoded name with a code from 0
 * to 5. ParseKind matches a name without regard to case, and FromCode matches a code. Both test
 * the kinds in code order and return the first hit; any other input throws ArgumentException with
 * the input appended to a decoded message.
 */
using System;

internal sealed class TypeKind
{
	private string name;

	private int code;

	protected TypeKind(string name, int code)
	{
		this.name = name;
		this.code = code;
	}

	public static TypeKind Kind0 = new TypeKind(StringDecoder2.GetString(1581237101), 0);

	public static TypeKind Kind1 = new TypeKind(StringDecoder2.GetString(1580228608), 1);

	public static TypeKind Horizontal = new TypeKind(StringDecoder2.GetString(1580665695), 2);

	public static TypeKind Kind3 = new TypeKind(StringDecoder2.GetString(1581149819), 3);

	public static TypeKind Kind4 = new TypeKind(StringDecoder2.GetString(1580665675), 4);

	public static TypeKind Kind5 = new TypeKind(StringDecoder2.GetString(1580665631), 5);

	public static TypeKind ParseKind(string value)
	{
		// Both sides are lowered with the current culture's rules, and a null value throws before
		// any comparison. If two names lowered to the same text, the kind with the lower code
		// would win.
		string lowered = value.ToLower();
		if (lowered == Kind0.GetName().ToLower())
		{
			return Kind0;
		}

		if (lowered == Kind1.GetName().ToLower())
		{
			return Kind1;
		}

		if (lowered == Horizontal.GetName().ToLower())
		{
			return Horizontal;
		}

		if (lowered == Kind3.GetName().ToLower())
		{
			return Kind3;
		}

		if (lowered == Kind4.GetName().ToLower())
		{
			return Kind4;
		}

		if (lowered == Kind5.GetName().ToLower())
		{
			return Kind5;
		}

		throw new ArgumentException(StringDecoder2.GetString(1579544822) + value);
	}

	public static TypeKind FromCode(int value)
	{
		// For example, 2 returns Horizontal, while 6 or -1 falls through every test to the
		// exception.
		if (value == Kind0.GetCode())
		{
			return Kind0;
		}

		if (value == Kind1.GetCode())
		{
			return Kind1;
		}

		if (value == Horizontal.GetCode())
		{
			return Horizontal;
		}

		if (value == Kind3.GetCode())
		{
			return Kind3;
		}

		if (value == Kind4.GetCode())
		{
			return Kind4;
		}

		if (value == Kind5.GetCode())
		{
			return Kind5;
		}

		throw new ArgumentException(StringDecoder2.GetString(1579544822) + value.ToString());
	}

	public string GetName()
	{
		return name;
	}

	/// <summary>Returns an integer indicating the item's value</summary>
	/// <returns>A numeric value</returns>
	public int GetCode()
	{
		return code;
	}
}
