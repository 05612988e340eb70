/// <summary>
/// Abstract source of results returned as a utl of IValueHolder3 items.
/// </summary>
internal abstract class ResultProvider
{
    internal abstract utl<IValueHolder3> GetResults();
}
