internal sealed class ReferenceRecord : LabeledIntToken
{
    /// <summary>
    /// Int token labeled fpFillTransparency, passing 1 and 1073741910 to base.
    /// </summary>
    public ReferenceRecord() : base(1, "fpFillTransparency", 1073741910)
    {
    }
}
