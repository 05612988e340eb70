/// <summary>
/// Subsets a font according to a given FontSubsetStrategy.
/// </summary>
internal interface IFontSubsetting
{
void Subset(DraneZo.FontSubsetStrategy strategy);
}
