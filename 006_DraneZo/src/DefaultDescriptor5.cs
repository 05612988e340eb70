/// <summary>
/// Reports a kind from a decoded string and always reports itself unsupported.
/// </summary>
internal sealed class DefaultDescriptor5 : EncodedSource {
    internal override string GetKind() {
        return StringDecoder2.GetString(1580698802);
    }

    internal override bool IsSupported() {
        return false;
    }
}
