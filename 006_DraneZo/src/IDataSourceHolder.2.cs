/// <summary>
/// Exposes an ISampleSource through its single GetSource method.
/// </summary>
internal interface IDataSourceHolder
{
    ISampleSource GetSource();
}
