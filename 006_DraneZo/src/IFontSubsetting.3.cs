/// <summary>
/// Receives a FontSubsetStrategy value through its only method.
/// </summary>
interface IFontSubsetting
{
    
    void SetStrategy(DraneZo.FontSubsetStrategy p0);
}
