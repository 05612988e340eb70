/// <summary>
/// Resolves a TextRun to an abav.
/// </summary>
internal interface IResolver4
{
    abav Resolve(TextRun p0);
}
