/// <summary>
/// Static lookups keyed by a soft font header format. Each getter reads its array at the enum's
/// integer value plus one, so -1 maps to slot 0 and 0 to slot 1. There is no bounds check, so an
/// out-of-range format throws IndexOutOfRangeException.
/// </summary>
internal sealed class SoftFontTables
{
	private static int[] offsets;
	private static int[] widths;
	private static string[] names;
	private static int[] sizes;
	private static int[] flags;
	public static int GetOffset(Aspose.Pcl.Font.SoftFontHeaderFormat format)
	{
		return offsets[(int)format + 1];
	}

	public static int GetWidth(Aspose.Pcl.Font.SoftFontHeaderFormat format)
	{
		return widths[(int)format + 1];
	}

	public static string GetName(Aspose.Pcl.Font.SoftFontHeaderFormat format)
	{
		return names[(int)format + 1];
	}

	public static int GetSize(Aspose.Pcl.Font.SoftFontHeaderFormat format)
	{
		return sizes[(int)format + 1];
	}

	public static int GetFlag(Aspose.Pcl.Font.SoftFontHeaderFormat format)
	{
		return flags[(int)format + 1];
	}
}
