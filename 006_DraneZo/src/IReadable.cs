/// <summary>
/// Reports through CanRead whether reading is possible.
/// </summary>
internal interface IReadable
{
    bool CanRead();
}
