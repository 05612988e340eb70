/// <summary>
/// Returns one fixed name string, decoded by StringDecoder2.
/// </summary>
internal sealed class NameProvider4 : Strategy {
    /// <inheritdoc />
    public override string GetName() {
        return StringDecoder2.GetString(1580393579);
    }
}
