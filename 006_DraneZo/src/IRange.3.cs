/// <summary>
/// Describes an integer range by its start and end positions.
/// </summary>
internal interface IRange
{
    int GetStart();
    int GetEnd();
}
