/// <summary>
/// Resolves a ConvertSource into a ConvertedValue.
/// </summary>
internal interface IResolver2
{
    ConvertedValue Resolve(ConvertSource source);
}
