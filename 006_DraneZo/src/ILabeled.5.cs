/// <summary>
/// Single-method contract that returns a string label.
/// </summary>
internal interface ILabeled
{
    string GetLabel();
}
