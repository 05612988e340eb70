/// <summary>
/// Reports an int length together with int start and end positions.
/// </summary>
internal interface ILengthInfo
{
    int GetLength();
    int GetStart();
    int GetEnd();
}
