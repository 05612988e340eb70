/// <summary>
/// Extension methods that unwrap nullable bool, int, long and double values, returning the wrapped
/// value when one is present and a fallback otherwise. Each OrElse method takes the fallback from
/// its caller. The OrFalse and OrZero variants fix the fallback at false or zero, so for example a
/// null int? passed to GetIntOrZero gives 0, and 5 gives 5.
/// </summary>
internal static class NullableExtensions
{
    public static bool GetBoolOrElse(this bool? nullable, bool defaultValue)
    {
        if (nullable.HasValue) return nullable.Value;
        return defaultValue;
    }

    public static bool GetBoolOrFalse(this bool? nullable)
    {
        return GetBoolOrElse(nullable, false);
    }

    public static int GetIntOrElse(this int? nullable, int defaultValue)
    {
        if (nullable.HasValue) return nullable.Value;
        return defaultValue;
    }

    public static int GetIntOrZero(this int? nullable)
    {
        return GetIntOrElse(nullable, 0);
    }

    public static long GetLongOrElse(this long? nullable, long defaultValue)
    {
        if (nullable.HasValue) return nullable.Value;
        return defaultValue;
    }

    public static long GetLongOrZero(this long? nullable)
    {
        return GetLongOrElse(nullable, 0);
    }

    public static double GetDoubleOrElse(this double? nullable, double defaultValue)
    {
        if (nullable.HasValue) return nullable.Value;
        return defaultValue;
    }

    public static double GetDoubleOrZero(this double? nullable)
    {
        if (nullable.HasValue) return nullable.Value;
        return 0d;
    }
}
