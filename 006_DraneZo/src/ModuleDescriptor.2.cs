/*
 * Describes a property of kind 20 whose table maps two text keys to values, with bso.bsq.arzk as
 * the default.
 */
using DraneZo.Text;

internal sealed class ModuleDescriptor : vlt
{
	/// <summary>
	/// Because the table is static, every instance shares the one table filled in the static
	/// constructor.
	/// </summary>
	private static zsi<ContextItem> fontTable = new zsi<ContextItem>();

	[System.Runtime.CompilerServices.SpecialName]
	public override string __ncbf68a2ecae2fb77f58b9041()
	{
		return ResourceStrings.GetText(-924792360);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override PropertyKey Kind()
	{
		return (PropertyKey)20;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsHidden()
	{
		return false;
	}

	public override ContextItem DefaultValue()
	{
		return bso.bsq.arzk;
	}

	public override zsi<ContextItem> Table()
	{
		return fontTable;
	}

	static ModuleDescriptor()
	{
		fontTable.gahj(ResourceStrings.GetText(-924559116), bso.bsq.arzl);
		// This second entry maps to the same value that DefaultValue returns.
		fontTable.gahj(ResourceStrings.GetText(-924792306), bso.bsq.arzk);
	}
}
