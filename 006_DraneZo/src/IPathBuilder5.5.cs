/// <summary>
/// Builds one result object from a given source object.
/// </summary>
internal interface IPathBuilder5
{
    obr Build(bjq source);
}
