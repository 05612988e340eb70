/// <summary>
/// LabeledIntToken fixed to 6, "CONVERTOBJ" and 1073741981.
/// </summary>
internal sealed class MarkerRecord9 : LabeledIntToken
{
    public MarkerRecord9() : base(6, "CONVERTOBJ", 1073741981) { }
}
