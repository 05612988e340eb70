/// <summary>
/// Builds one object from an ObjectSpec description.
/// </summary>
internal interface IObjectFactory
{
    IObject CreateObject(ObjectSpec spec);
}
