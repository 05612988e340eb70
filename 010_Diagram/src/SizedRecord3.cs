/// <summary>
/// A labeled integer token built from fixed arguments: 3, a table label and a code.
/// </summary>
internal sealed class SizedRecord3 : LabeledIntToken {
    public SizedRecord3() : base(3, StringTable.GetString2(-231465171), 1073741883) {
    }
}
