/*
 * Holds font settings per thread: SetCurrent affects only the calling thread, and new threads
 * start with none. GetFontConfigsOrDefault falls back to the shared FontCatalog instance when
 * there are no settings or no source set.
 */
using System;
using Aspose.Diagram;

internal sealed class FontConfigContext
{
	public FontConfigContext()
	{
	}

	public static void SetCurrent(IndividualFontConfigs configs)
	{
		FontConfigContext.current = configs;
	}

	public static IndividualFontConfigs GetCurrent()
	{
		return FontConfigContext.current;
	}

	public static FontFactory GetFontConfigsOrDefault()
	{
		if (FontConfigContext.GetCurrent() == null || FontConfigContext.GetCurrent().GetFontSourceSet() == null)
		{
			return FontCatalog.GetInstance();
		}
		return FontConfigContext.GetCurrent().GetFontSourceSet();
	}

	[ThreadStatic]
	private static IndividualFontConfigs current;

	private static object syncRoot = new object();
}
