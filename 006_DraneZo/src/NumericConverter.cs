using System;

internal static class NumericConverter
{
	public static double? ToNullableDouble(object obj)
	{
		double? result;
		if (obj != null)
		{
			// Throws when obj cannot be converted to a double; only null maps to null.
			return Convert.ToDouble(obj);
		}
		result = null;
		return result;
	}
}
