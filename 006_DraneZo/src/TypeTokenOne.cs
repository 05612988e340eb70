/// <summary>
/// Serializable descriptor whose type token is a fixed decoded string.
/// </summary>
[System.Serializable]
internal sealed class TypeTokenOne : DescriptorBase3 {
    public override string TypeToken() {
        return StringDecoder2.GetString(1580235440);
    }
}
