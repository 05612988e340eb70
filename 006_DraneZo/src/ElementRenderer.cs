/*
 * Builds a node for the owner's value when the owner's fqas() check passes, and applies it to the
 * current element after registering that value with the document plan. Content elements other than
 * ParagraphLayout3 get an item layout; other elements get a loaded counter node.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class ElementRenderer : LayoutBase3
{
	public override CounterNode __nb628b753315a74a64dabc464(RenderOptions6 options)
	{
		CounterNode counter = new CounterNode();
		if (this.Owner.fqas())
		{
			CacheWriter.fhtu(counter, this.Owner.__n4f2bc02c655fedff825c84d9());
		}
		return counter;
	}

	public override void __n9cafc85f3995a260e5d88d6d(ICursor2<NodeBase6> cursor, RenderOptions6 options)
	{
		if (this.Owner.fqas())
		{
			this.SyncState();
			if (this.Current is ContentElement && !(this.Current is ParagraphLayout3))
			{
				ItemLayout item = new ItemLayout();
				CacheWriter.fhtu(item, this.Owner.__n4f2bc02c655fedff825c84d9());
				this.Current.Apply(item);
			}
			else
			{
				CounterNode counter = this.LoadPayload();
				this.Current.Apply(counter);
			}
		}
		// Calls the cursor's second method for as long as its first one returns true, whether or
		// not anything was applied above.
		while (cursor.__ndbd22bb0a490819411233f26())
		{
			cursor.__nfecb5d066f4d3259369bb492();
		}
	}

	internal override void SyncState()
	{
		DocumentPageHandler plan = this.GetPlan();
		plan.RegisterName(this.Owner.__n4f2bc02c655fedff825c84d9());
	}
}
