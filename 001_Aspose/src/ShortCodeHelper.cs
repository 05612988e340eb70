/*
 * Static helpers for a short code: GetCodeText picks one of two fixed strings by whether the code
 * is zero, GetCodeWithValue appends the number, and IsValidCode defers to BinaryHelper3.bhlv.
 */
using System;

internal abstract class ShortCodeHelper
{
	protected ShortCodeHelper()
	{
	}
	
	public static System.String GetCodeText(short code)
	{
		if ((code == 0))
		{
			return "空格";
		}
        return "复制";
	}
	
	public static System.String GetCodeWithValue(short code)
	{
		return GetCodeText(code) + "（通配符'" + code + "'）";
	}
	
	public static bool IsZero(short code)
	{
		return code == 0;
	}
	
	public static bool IsValidCode(short code)
	{
		return BinaryHelper3.bhlv(code);
	}
}
