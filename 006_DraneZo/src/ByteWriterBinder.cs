/// <summary>
/// Subscribes by fetching a delegate registered in TypeRegistry under the short type key and
/// invoking it with the context and handler, returning its IDisposable.
/// </summary>
internal static class ByteWriterBinder {
    public static System.IDisposable Subscribe(CreationContext a, xhw<DocumentStream2, Hyperlink2, ContentTypeValue, byte[]> b) {
        System.Func<CreationContext, xhw<DocumentStream2, Hyperlink2, ContentTypeValue, byte[]>, System.IDisposable> c = TypeRegistry<System.Func<CreationContext, xhw<DocumentStream2, Hyperlink2, ContentTypeValue, byte[]>, System.IDisposable>>.Get<short>();
        return c.Invoke(a, b);
    }
}
