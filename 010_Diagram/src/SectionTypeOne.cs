/// <summary>
/// Labeled integer token with value 1, a looked-up label and a fixed code.
/// </summary>
internal sealed class SectionTypeOne : LabeledIntToken
{
    public SectionTypeOne() : base(1, StringTable.GetString2(-231434413), 1073741903)
    {
    }
}
