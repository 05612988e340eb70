/*
 * Four shared instances each wrap a KindCode. GetLabel maps the code to a string-table label, with
 * Second and Third sharing one label, and any other code throws NotSupportedException.
 */
using System;

internal sealed class Mode4
{
	private KindCode code;

	public static Mode4 First = new Mode4(KindCode.First);

	public static Mode4 Second = new Mode4(KindCode.Second);

	public static Mode4 Third = new Mode4(KindCode.Third);

	public static Mode4 Fourth = new Mode4(KindCode.Fourth);

	private Mode4(KindCode value)
	{
		SetCode(value);
	}

	public KindCode GetCode()
	{
		return code;
	}

	/// <summary>
	/// Because the instances are shared statics, changing the code on one affects every holder of
	/// that reference.
	/// </summary>
	public void SetCode(KindCode value)
	{
		code = value;
	}

	public string GetLabel()
	{
		switch (GetCode())
		{
		default:
			throw new NotSupportedException(StringTable5.Lookup(-844872652));
		case KindCode.First:
			return GetDefaultLabel();
		case KindCode.Second:
		case KindCode.Third:
			return StringTable5.Lookup(-844872609);
		case KindCode.Fourth:
			return StringTable5.Lookup(-844872704);
		}
	}

	private static string GetDefaultLabel()
	{
		return StringTable5.Lookup(-844872491);
	}
}
