/// <summary>
/// Supplies a label string.
/// </summary>
internal interface ILabelProvider
{
    string GetLabel();
}
