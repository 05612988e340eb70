/// <summary>
/// Turns one oyb input into one euy result.
/// </summary>
internal interface ITransformer
{
    euy Transform(oyb macroDoc);
}
