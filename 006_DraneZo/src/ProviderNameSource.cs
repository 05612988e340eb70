internal sealed class ProviderNameSource : SerializerFactory {

    /// <summary>
    /// Returns a decoded constant string.
    /// </summary>
    public override string __nfbaf5ecad6242dc7b16da0df() {
        return StringDecoder2.GetString(1579334634);
    }
}
