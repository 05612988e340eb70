/// <summary>
/// Text node record that hands 2, a fixed identifier string and 0x4020 to its base.
/// </summary>
internal sealed class FontNameRecord : TextNodeBase
{
    public FontNameRecord()
        : base(2, "b6d767d2170e4ef2a20deb9d47601cba", 0x4020)
    {

    }
}
