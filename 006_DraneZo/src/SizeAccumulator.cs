/// <summary>
/// Element with a fixed width whose Height grows by each appended layout's total height, but only
/// when that layout reports a simple level.
/// </summary>
internal sealed class SizeAccumulator : ElementNode8
{
    public SizeAccumulator(int width)
    {
        SetProperty(TypeRegistry5.Slot31, true);
        SetWidth(width);
    }

    public override void Append2(ItemLayout layout)
    {
        base.Append2(layout);
        if (layout.HasSimpleLevel())
        {
            Height += layout.ComputeTotalHeight();
        }
    }
}
