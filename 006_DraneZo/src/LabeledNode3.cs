/// <summary>
/// Holds two LayerGrid references through the base class plus a label, which is set only at
/// construction and read through GetLabel.
/// </summary>
internal sealed class LabeledNode3 : ReferencePair
{
    private string label;

    internal LabeledNode3(string label, LayerGrid first, LayerGrid second)
        : base(first, second)
    {
        SetLabel(label);
    }

    internal string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }
}
