internal sealed class SectionRecord : LabeledIntToken
{
    /// <summary>
    /// Int token labeled fpFillForegnd, passing 1 and 1073741906 to base.
    /// </summary>
    public SectionRecord() : base(1, "fpFillForegnd", 1073741906)
    {
    }
}
