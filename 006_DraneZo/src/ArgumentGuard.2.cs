/// <summary>
/// Throws when an argument fails a check: ArgumentNullException for a null object, and
/// ArgumentException for a null or empty string or for a float that is zero or negative.
/// </summary>
internal static class ArgumentGuard
{
    public static void ThrowIfNull(object value, string message) {
        if (value == null) {
            throw new System.ArgumentNullException(message);
        }
    }

    public static void ThrowIfNullOrEmpty(string value, string message) {
        if (string.IsNullOrEmpty(value)) {
            throw new System.ArgumentException(message);
        }
    }

    public static void ThrowIfNotPositive(float value, string message) {
        if (value <= 0f) {
            throw new System.ArgumentException(message);
        }
    }
}
