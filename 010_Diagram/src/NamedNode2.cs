/// <summary>
/// Shadow effect of kind Rowset that carries a Text string. Two effects are equal only when the
/// base comparison passes and their Text values match ordinally.
/// </summary>
internal sealed class NamedNode2 : ShadowEffect
{
	internal string Text;

	internal NamedNode2(ShadowFormat format) : base(format)
	{
		this.format = format;
	}

	internal override ShadowKind GetKind()
	{
		return ShadowKind.Rowset;
	}

	internal override bool IsEqual(ShadowEffect other)
	{
		if (!base.IsEqual(other))
		{
			return false;
		}
		NamedNode2 node = (NamedNode2)other;
		if (this.Text != node.Text)
		{
			return false;
		}
		return true;
	}
}
