/// <summary>
/// Hashes a double by returning the double's own hash code.
/// </summary>
internal static class HashHelper {
    public static int HashDouble(double value) {
        return value.GetHashCode();
    }
}
