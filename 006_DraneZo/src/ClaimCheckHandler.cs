/*
 * Operator handler that takes a name and an optional item list from the evaluation stack and hands
 * them to a call on an object the stack supplies, reporting an EmptyResultMarker when that call
 * returns false.
 */
using System;

[Serializable]
internal sealed class ClaimCheckHandler : ActionRegistry3
{
	private bool initialized;

	public ClaimCheckHandler()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public override string GetDisplayName()
	{
		return StringTable5.Lookup(-844234659);
	}

	private void InitializeTypes()
	{
		coxn = new Type[1] { typeof(DocumentItem) };
	}

	public override bool Execute(EvalStack stack)
	{
		string name;
		DocumentItem[] items;
		// A ValueList3 gives both the name (the first item's kind) and all items; a NamedKey gives
		// only its display name; anything else uses a fixed looked-up name with no items.
		if (stack.MatchesTypes(typeof(ValueList3)))
		{
			ArrayNode node = stack.PeekAsDelegateValue();
			name = node.GetItem(0).GetKind();
			items = node.ToItemArray();
		}
		else if (stack.MatchesTypes(typeof(NamedKey)))
		{
			name = stack.__nd75c04a6d52efde3e7a5cf8c().DisplayName();
			items = null;
		}
		else
		{
			name = StringTable5.Lookup(-845030916);
			items = null;
		}
		if (!stack.__n9ceaa4ac80af10b144b7e2f3().__n17774efe8e4231c4ea330c2e(name, items))
		{
			DocumentItem.ReportError(stack, new EmptyResultMarker());
		}
		// True is returned whether or not an error was reported.
		return true;
	}
}
