/*
 * Names an element and its namespace for the scripting layer without exposing any properties or
 * methods, because DefineAttributes registers nothing.
 */
using System.Runtime.CompilerServices;

using DraneZo;




internal sealed class EmptyElementAdapter : StylePropertyGroupBase<EmptyNode>
{
	[SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.yfi(990707040);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.yfi(990676689);
	}

	protected override void DefineAttributes(PropertyCollectionBase<EmptyNode>.PropertyRegistrar registrar)
	{
	}
}
