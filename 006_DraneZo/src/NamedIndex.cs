/// <summary>
/// Abstract base holding a name and an integer index that subclasses supply through the constructor
/// and cannot change afterwards.
/// </summary>
internal abstract class NamedIndex
{
    private string name;
    private int index;
    protected NamedIndex(string moduleName, int moduleSizeInBytes)
    {
        name = moduleName;
        index = moduleSizeInBytes;
    }

    public string GetName()
    {
        return name;
    }
    public int GetIndex()
    {
        return index;
    }
}
