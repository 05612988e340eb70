/*
 * Decodes URL-safe Base64 by restoring '+' and '/' and extending lengths whose remainder mod 4 is
 * 2 or 3.
 */
using System;

internal static class Base64UrlConverter
{
	public static byte[] DecodeBase64Url(string value)
	{
		value = value.Replace('-', '+').Replace('_', '/');
		switch (value.Length % 4)
		{
		case 2:
			value += StringTable.xjd(-301934556);
			break;
		case 3:
			value += StringTable.xjd(-301352423);
			break;
		}
		return Convert.FromBase64String(value);
	}
}
