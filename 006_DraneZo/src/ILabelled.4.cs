/// <summary>
/// Supplies a string label.
/// </summary>
internal interface ILabelled
{
    string GetLabel();
}
