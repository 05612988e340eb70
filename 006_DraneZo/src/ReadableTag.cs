/// <summary>
/// Returns a fixed label and scope, each looked up through StringDecoder2.
/// </summary>
internal sealed class ReadableTag : ItemDescriptor4 {
    public override string ReadLabel() {
        return StringDecoder2.GetString(1580666665);
    }
    public override string ReadScope() {
        return StringDecoder2.GetString(1580666737);
    }
}
