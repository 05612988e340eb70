/*
 * Binds bdm objects under the title and summary "Transparency". It exposes one read-only member,
 * In1, which yields null when no node is set.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
internal sealed class InputNodeMap : BindingBase<bdm>
{
	
	public override string GetTitle
	{
		get { return "Transparency"; }
	}

	
	public override string GetSummary
	{
		get { return "Transparency"; }
	}
	
	protected override void DefineMembers(BindingContext<bdm>.PropertyBuilder a)
	{
		var op = a;
		op.fazh("In1", ValueKind.ReadOnly, (i) => 
		{
			
			DomNode2 node = i.In1;
			if (node == null)
				return null;
			return ValueConverter.cill(node, bybm()).cilj();
		},
		null);
	}
}
