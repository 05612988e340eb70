using System;

internal static class NumericConverter
{
    public static double? ToNullableDouble(object value)
    {
        if (value == null)
        {
            return null;
        }
        return Convert.ToDouble(value);
    }
}
