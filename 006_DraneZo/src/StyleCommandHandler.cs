/// <summary>
/// Rule that pushes a scope of access level 23 for both elements and text nodes and returns true.
/// It allows restoring in every case and reports itself as a leaf with flag 65536.
/// </summary>
class StyleCommandHandler : RuleBase2
{
	public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 context)
	{
		context.PushScope((AccessLevel)23);
		return true;
	}

	public override bool CanRestore(Element6 element, ScopeContext2 context)
	{
		return true;
	}

	public override bool __nc8fb41e595cffe61f801d7f9(TextNode5 node, ScopeContext2 context)
	{
		context.PushScope((AccessLevel)23);
		return true;
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsLeaf()
	{
		return true;
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public override NodeFlags GetFlags()
	{
		return (NodeFlags)65536;
	}
}
