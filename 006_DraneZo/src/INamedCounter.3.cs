/// <summary>
/// Pairs an integer count with a string label for the implementing object.
/// </summary>
internal interface INamedCounter
{
    int GetCount();
    string GetLabel();
}
