internal sealed class TextRecord : LabeledIntToken
{
    /// <summary>
    /// Int token labeled fpAccessMode, passing 0 and 1073741901 to base.
    /// </summary>
    public TextRecord() : base(0, "fpAccessMode", 1073741901)
    {
    }
}
