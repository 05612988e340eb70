/// <summary>
/// Render state for a filter primitive. It carries an order, an opacity, a label, a tag and an
/// owning glyph, each exposed through plain get/set pairs. Duplicate builds on the base copy and
/// sets some of these fields explicitly.
/// </summary>
internal sealed class FilterPrimitiveState : RenderState
{
	private int order;

	private float opacity;

	private string label;

	private string tag;

	private GlyphInfo4 owner;

	internal int GetOrder()
	{
		return this.order;
	}

	internal void SetOrder(int a)
	{
		this.order = a;
	}

	internal float GetOpacity()
	{
		return this.opacity;
	}

	internal void SetOpacity(float a)
	{
		this.opacity = a;
	}

	internal string GetLabel()
	{
		return this.label;
	}

	internal void SetLabel(string a)
	{
		this.label = a;
	}

	internal string GetTag()
	{
		return this.tag;
	}

	internal void SetTag(string a)
	{
		this.tag = a;
	}

	internal GlyphInfo4 GetOwner()
	{
		return this.owner;
	}

	internal void SetOwner(GlyphInfo4 a)
	{
		this.owner = a;
	}

	public override RenderState Duplicate()
	{
		// The copy always starts with order 0, and label and tag are set from this instance.
		// Opacity and owner get no explicit assignment here.
		FilterPrimitiveState copy = (FilterPrimitiveState)base.Duplicate();
		copy.SetOrder(0);
		copy.SetLabel(this.GetLabel());
		copy.SetTag(this.GetTag());
		return copy;
	}
}
