/// <summary>
/// An ExpressionSetting whose ValueName returns one fixed string from StringTable5.
/// </summary>
sealed class TextSource : ExpressionSetting
{
    protected override string ValueName ()
    {
        return StringTable5.Lookup ( -844736566 );
    }
}
