/// <summary>
/// An image item that also carries a label, returned by GetLabel; the constructor also copies index
/// into aimi.
/// </summary>
internal class LabeledShape : ImageItemBase
{
	public string Label;

	public LabeledShape(StyleOptions2 options, float x, float y, float size, string label, int index) : base(options, index, x, y, size)
	{
		Label = label;
		aimi = index;
	}

	public virtual string GetLabel()
	{
		return Label;
	}
}
