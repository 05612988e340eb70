/// <summary>
/// Turns a kind byte, a name, a value and two context objects into an IMetadataSource.
/// </summary>
internal interface IEncoder2 {
    IMetadataSource Encode(byte kind, string name, string value, object source, object target, qls options);
}
