/// <summary>
/// Formatting rules for a textual inline command. TryBreakBefore may change the ready flag: it sets
/// the flag to the inverse of done when an inline source is followed by a ToggleOnNext target, or
/// flips it when an inline source already has width. It then raises width, pushes a nested state
/// and emits one of two strings chosen by that flag. TryBreakAfter emits the same flag-chosen
/// string and undoes the width and state change, so the two calls must pair up. Both return false.
/// The break queries return Separate unless a compact, break-after or keep-together setting or a
/// textual parent calls for None.
/// </summary>
internal sealed class TextSegmentRules : CommandBase5
{
	public override bool IsTextual()
	{
		return true;
	}

	public override MarkValue __n54f9f9ddc6f96e31bbbce876()
	{
		return MarkValue.Inline;
	}

	public override NodeFlags __nddeb90ce4190b80e476a3602()
	{
		return NodeFlags.Text;
	}

	public override bool TryBreakBefore(Element6 element, EmitContext context)
	{
		if (context.GetSource().bpit() == NodeKind6.Inline && context.GetNext() != null && (context.GetNext().GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.ToggleOnNext) == NodeFlags.ToggleOnNext)
		{
			context.SetIsReady(!context.GetIsDone());
		}
		else if (context.GetSource().bpit() == NodeKind6.Inline && context.GetWidth() > 0)
		{
			context.SetIsReady(!context.GetIsReady());
		}
		context.SetWidth(context.GetWidth() + 1);
		context.PushState(GroupKind.Nested);
		context.GetPool().ampx(context, context.GetIsReady() ? StringTable5.Lookup(-844751033) : StringTable5.Lookup(-844755688));
		return false;
	}

	public override bool TryBreakAfter(Element6 element, EmitContext context)
	{
		context.GetPool().ampl(new gwl(1));
		context.GetPool().ampx(context, context.GetIsReady() ? StringTable5.Lookup(-844751033) : StringTable5.Lookup(-844755688));
		context.GetPool().ampn();
		context.PopAndRelease();
		context.SetWidth(context.GetWidth() - 1);
		return false;
	}

	public override CompareResult GetBreakBefore(EmitContext context)
	{
		if (context.GetParent() != null && (context.GetParent().GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Compact) == NodeFlags.Compact && context.GetSource().bpit() == NodeKind6.Inline)
		{
			string textContent = context.GetScope().TextContent;
			if (textContent.Length != 0 && CharClassifier.amah(textContent[0]))
			{
				return CompareResult.None;
			}
		}
		if (context.GetParent() != null && (context.GetParent().GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.BreakAfter) == NodeFlags.BreakAfter)
		{
			return CompareResult.None;
		}
		if (context.GetParent() != null && context.GetParent().GetTarget().IsTextual() && (context.GetSource().bpit() != NodeKind6.Inline || (context.GetParent().GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.KeepTogether) == NodeFlags.KeepTogether))
		{
			return CompareResult.None;
		}
		return CompareResult.Separate;
	}

	public override CompareResult __nd0159486ec6ab4fadabc71af(EmitContext first, EmitContext second)
	{
		if ((first.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Compact) == NodeFlags.Compact && first.GetSource().bpit() == NodeKind6.Inline)
		{
			string textContent = second.GetScope().TextContent;
			if (textContent.Length == 0 || !CharClassifier.amah(textContent[textContent.Length - 1]))
			{
				return CompareResult.Separate;
			}
		}
		if (first.GetTarget().IsTextual())
		{
			return CompareResult.None;
		}
		return CompareResult.Separate;
	}

	public override CompareResult __nedb3161b0a9bd5f86c176a42(EmitContext first, EmitContext second)
	{
		if ((second.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Compact) == NodeFlags.Compact && first.GetSource().bpit() == NodeKind6.Inline)
		{
			return CompareResult.Separate;
		}
		return CompareResult.None;
	}

	public override CompareResult CanFollow(EmitContext first, EmitContext second)
	{
		if ((second.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Compact) == NodeFlags.Compact && first.GetSource().bpit() == NodeKind6.Inline)
		{
			return CompareResult.Separate;
		}
		return CompareResult.None;
	}
}
