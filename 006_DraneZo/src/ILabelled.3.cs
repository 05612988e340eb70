/// <summary>
/// Any object that can report a label string.
/// </summary>
internal interface ILabelled
{
    string GetLabel();
}
