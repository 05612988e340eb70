/// <summary>
/// Single method taking a string key, an IValueNode and a bool flag.
/// </summary>
internal interface ILogSink
{
    void CreateMappingRecursiveFlatNoCBC(string key, IValueNode obj, bool temp);
}
