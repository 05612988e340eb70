/// <summary>
/// Assigns a text label to the implementing object.
/// </summary>
internal interface ILabelSetter
{
    void SetLabel(string label);
}
