using System;

internal static class ZoomLevelConverter
{
	/// <summary>
	/// Converts a stretch number to a stretch category.
	/// </summary>
	/// <param name="value">The stretch number.</param>
	public static Category2 ToZoomLevel(int value)
	{
		// Numbers 1 to 9 map in order from ultra-condensed to ultra-expanded; any other number,
		// including zero or a negative, falls back to NORMAL.
		switch (value)
		{

			case 1:
				return Category2.ULTRA_CONDENSED;
			case 2:
				return Category2.EXTRA_CONDENSED;
			case 3:
				return Category2.CONDENSED;
			case 4:
				return Category2.SEMI_CONDENSED;
			case 5:
				return Category2.NORMAL;
			case 6:
				return Category2.SEMI_EXPANDED;
			case 7:
				return Category2.EXPANDED;
			case 8:
				return Category2.EXTRA_EXPANDED;
			case 9:
				return Category2.ULTRA_EXPANDED;
			default:
				return Category2.NORMAL;
		}
	}

	/// <summary>
	/// Gets stretch value.
	/// </summary>
	/// <param name="stretch">The Stretch To Value.</param>
	/// <returns>
	/// Returns stretch percentage as float.
	/// ".ULTRA_CONDENSED 50%"
	/// ".EXTRA_CONDENSED 62.5%"
	/// ".CONDENSED 75%"
	/// ".SEMI_CONDENSED 87.5%"
	/// ".NORMAL 100%"
	/// ".SEMI_EXPANDED 112.5%"
	/// ".EXPANDED 125%"
	/// ".EXTRA_EXPANDED 150%"
	/// "ULTRA_EXPANDED 200%"
	/// </returns>
	public static float GetZoomPercent(Category2 stretch)
	{
		// Unlike ToZoomLevel, an unlisted category throws ArgumentException instead of falling
		// back. Example: SEMI_EXPANDED gives 112.5.
		switch (stretch)
		{
			case Category2.ULTRA_CONDENSED:
				return 50F;
			case Category2.EXTRA_CONDENSED:
				return 62.5F;
			case Category2.CONDENSED:
				return 75.0F;
			case Category2.SEMI_CONDENSED:
				return 87.5F;
			case Category2.NORMAL:
				return 100.0F;
			case Category2.SEMI_EXPANDED:
				return 112.5F;
			case Category2.EXPANDED:
				return 125.0F;
			case Category2.EXTRA_EXPANDED:
				return 150.0F;
			case Category2.ULTRA_EXPANDED:
				return 200.0F;
			default:
				throw new ArgumentException(StringTable5.Lookup(-844755475));
		}
	}
}
