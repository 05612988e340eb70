/// <summary>
/// A LabeledIntToken named "FontNameEncoding" whose TypeCode is the byte 0x7A.
/// </summary>
internal sealed class StringRecord
    : LabeledIntToken
{
    public StringRecord()
        : base(1, "FontNameEncoding", 1073741962)
    { }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte TypeCode()
    {
        return 0x7A; //z
    }
}
