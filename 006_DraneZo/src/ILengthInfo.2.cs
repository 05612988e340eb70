/// <summary>
/// Reports a length both as an int and as a long.
/// </summary>
interface ILengthInfo
{
    int GetLength();
    long GetLongLength();
}
