/// <summary>
/// Error-collecting converter from any object to an IBase.
/// </summary>
internal interface IObjectConverter : IErrorCollector
{
    IBase ConvertObject(object value);
}
