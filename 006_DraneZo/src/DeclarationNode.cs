internal abstract partial class Node
{
	internal sealed partial class DeclarationNode : TagNode
	{
		/// <summary>
		/// The prefix is the same either way; IsSelfClosing only selects the closing string.
		/// </summary>
		public override string ToString()
		{
			if (IsSelfClosing)
			{
				return StringTable2.ezih(936673046) + GetText() + StringTable2.ezih(936687878);
			}
			return StringTable2.ezih(936673046) + GetText() + StringTable2.ezih(936673070);
		}

		protected override void Reset()
		{
			// Goes back to the bzju() holder that RentDeclaration rents from.
			pool.bzju().Value(this);
			base.Reset();
		}
	}
}
