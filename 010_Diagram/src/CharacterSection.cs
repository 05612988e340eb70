/// <summary>
/// Token with index 5 and a fixed label and code.
/// </summary>
internal sealed class CharacterSection : LabeledIntToken
{
    public CharacterSection() : base(5, StringTable.GetString2(-231448082), 1073741921)
    {
    }
}
