/// <summary>
/// Creates a pattern object from a format spec and extends the shared pattern base.
/// </summary>
internal interface IPatternFactory : IPatternBase
{
    IDomImplementation CreatePattern(FormatSpec spec);
}
