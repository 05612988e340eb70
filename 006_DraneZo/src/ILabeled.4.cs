/// <summary>
/// Contract for items with an integer id and a string label.
/// </summary>
internal interface ILabeled
{
    int GetId();
    string GetLabel();
}
