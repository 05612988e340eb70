/// <summary>
/// Passes itself to one method of the object from __nbb918e2ebcfd71d98d6247f4 after base attach,
/// and to another after base detach; node type is 42.
/// </summary>
internal sealed class IFrameElement : oed
{
	internal override void OnAttached()
	{
		base.OnAttached();
		__nbb918e2ebcfd71d98d6247f4().__n3436af5a45dc8e00a0d404d9(this);
	}

	internal override void OnDetached()
	{
		base.OnDetached();
		__nbb918e2ebcfd71d98d6247f4().__n114a5511baabc88f814f4705(this);
	}

	public override string TagName()
	{
		return StringTable5.Lookup(-844724975);
	}

	public override int NodeType()
	{
		return 42;
	}
}
