/*
 * Chooses an ImageKind3 string from a one- to three-character code without reading its first
 * character; any other length or pattern, including empty input, yields string.Empty.
 */
using System.Text;

internal static class CodeMapper
{
	public static string MapCode(StringBuilder A_0)
	{
		if (A_0.Length == 1)
		{
			return ImageKind3.gdax;
		}
		if (A_0.Length == 2)
		{
			switch (A_0[1])
			{
			default:
				return string.Empty;
			case 'T':
				return ImageKind3.gdbh;
			case 'X':
				return ImageKind3.gczu;
			case 'I':
				return ImageKind3.gdah;
			case '*':
				return ImageKind3.gdaz;
			}
		}
		if (A_0.Length == 3 && A_0[2] == 'C')
		{
			if (A_0[1] == 'M')
			{
				return ImageKind3.gdal;
			}
			if (A_0[1] == 'D')
			{
				return ImageKind3.gdak;
			}
		}
		return string.Empty;
	}
}
