/// <summary>
/// A LabeledIntToken whose constructor arguments are all fixed, so every instance is alike.
/// </summary>
sealed class LabelRecord2 : LabeledIntToken
{
    public LabelRecord2()
        : base(2, StringTable.GetString2(-231420974), 1073741857)
    {
    }
}
