/// <summary>
/// A LabeledIntToken built with 1, a StringTable label and a fixed code.
/// </summary>
internal sealed class ShapingOption : LabeledIntToken
{
    public ShapingOption()
        : base( 1, StringTable.GetString2( -231418597 ), 1073741839 )
    {
    }
}
