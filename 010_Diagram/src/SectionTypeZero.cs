/// <summary>
/// Labeled integer token with value 0, a looked-up label and a fixed code.
/// </summary>
internal sealed class SectionTypeZero : LabeledIntToken
{
    public SectionTypeZero() : base(0, StringTable.GetString2(-231448045), 1073741898)
    {
    }
}
