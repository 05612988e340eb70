/// <summary>
/// Looks up a delegate registered under the short type and applies it to the pair.
/// </summary>
internal static class ResourceHelper {
    public static System.IDisposable Acquire(Pair2<uint, object> pair) {
        return TypeRegistry7<System.Func<Pair2<uint, object>, System.IDisposable>>.Get<short>().Invoke(pair);
    }
}
