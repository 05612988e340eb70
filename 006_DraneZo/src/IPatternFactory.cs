/// <summary>
/// Declares creation of a pattern, tiled or not, from pattern options.
/// </summary>
internal interface IPatternFactory
{
    PatternResult CreatePattern(bool tiled, PatternOptions options);
}
