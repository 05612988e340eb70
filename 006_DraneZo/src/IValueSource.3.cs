/// <summary>
/// Value with a kind byte, text, name, value, raw value and metadata.
/// </summary>
internal interface IValueSource {
    byte GetKind();
    string GetText();
    string GetName();
    object GetValue();
    object GetRawValue();
    aaak GetMetadata();
}
