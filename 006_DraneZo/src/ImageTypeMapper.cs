/// <summary>
/// Maps three fixed CssValue defaults to the Brush2 values 1, 2 and 0 using ==, and throws
/// ArgumentException for any other value.
/// </summary>
internal static class ImageTypeMapper
{
	public static Brush2 MapKind(CssValue value)
	{
		if (value == Registry6.Defaults.enhs)
			return (Brush2)1;
		if (value == Registry6.Defaults.enht)
			return (Brush2)2;
		if (value == Registry6.Defaults.emyt)
			return (Brush2)0;
		throw new System.ArgumentException(StringTable5.Lookup(-845090948), StringTable5.Lookup(-845091054));
	}
}
