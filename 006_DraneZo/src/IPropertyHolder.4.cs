/// <summary>
/// Holds an ILoadable source through a getter and a setter.
/// </summary>
internal interface IPropertyHolder
{
    ILoadable GetSource();

    void SetSource(ILoadable source);
}
