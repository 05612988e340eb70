/// <summary>
/// Supplies a single label string.
/// </summary>
internal interface ILabelSource
{
    string GetLabel();
}
