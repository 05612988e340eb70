internal abstract partial class Node
{
	internal sealed partial class ElementNode : TagNode
	{
		public override string ToString()
		{
			// The prefix differs from DeclarationNode's; the suffix matches its non-self-closing
			// form.
			return StringTable2.ezih(936684520) + GetText() + StringTable2.ezih(936673070);
		}

		protected override void Reset()
		{
			pool.bzjv().Value(this);
			base.Reset();
		}
	}
}
