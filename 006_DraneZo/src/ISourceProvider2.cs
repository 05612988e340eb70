/// <summary>
/// Single getter that returns an IFlagHolder2 source.
/// </summary>
internal interface ISourceProvider2
{
    IFlagHolder2 GetSource();
}
