/// <summary>
/// Contract whose single method returns an IStringWriter instance.
/// </summary>
interface IDataSource2
{
    IStringWriter GetData();
}
