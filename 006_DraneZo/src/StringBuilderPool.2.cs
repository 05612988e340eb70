/// <summary>
/// Static access point for a shared StringBuilder provider. Rent and Return forward directly to
/// Pool. Pool must be assigned before either is called, or a NullReferenceException results.
/// </summary>
internal static class StringBuilderPool {
    internal static ProviderBase<System.Text.StringBuilder> Pool;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static System.Text.StringBuilder Rent() {
        return Pool.__n84fbba32759406d204701778();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static void Return(System.Text.StringBuilder builder) {
        Pool.__n8065cd32495c67eb1fd57fc6(builder);
    }
    public static ProviderBase<System.Text.StringBuilder> GetPool() {
        return Pool;
    }
}
