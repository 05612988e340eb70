internal interface IPathResolver
{
    string GetName();
    PathNode GetRoot();
    IStringFormatter GetFormatter();
}
