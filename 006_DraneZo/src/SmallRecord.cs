/// <summary>
/// Small value type with a short index, a signed byte delta and a flag.
/// </summary>
internal struct SmallRecord
{
    public global::System.Int16 Index;
    public global::System.SByte Delta;
    public global::System.Boolean Enabled;
}
