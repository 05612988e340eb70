/// <summary>
/// Supplies a new ResourceCache as the default font session on each call.
/// </summary>
internal static class DefaultStyleFactory {
    public static IFontSession CreateDefault() => new ResourceCache();
}
