/// <summary>
/// Records a named section with unsigned Start, End and Level values.
/// </summary>
internal sealed class DocumentSection
{
    public string Name;

    public uint Start;

    public uint End;

    public uint Level;
}
