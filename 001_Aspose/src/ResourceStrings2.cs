/// <summary>
/// Supplies the isa text members by looking each one up in StringTable.xjd under its own fixed id
/// on every call. Nothing is stored or cached, so each getter returns whatever the table yields.
/// </summary>
internal sealed class ResourceStrings2 : isa
{
	/// <summary>
	/// Needs no setup, since no member keeps state.
	/// </summary>
	public ResourceStrings2()
	{
	}

	/// <summary>
	/// Each member uses a different id; changing an id changes which table text that member
	/// returns.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal override string Caption()
	{
		return StringTable.xjd(-301178246);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string Prefix()
	{
		return StringTable.xjd(-301177921);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string Suffix()
	{
		return StringTable.xjd(-301177864);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string Separator()
	{
		return StringTable.xjd(-301178049);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string Header()
	{
		return StringTable.xjd(-301177991);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string Footer()
	{
		return StringTable.xjd(-301178035);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string Title()
	{
		return StringTable.xjd(-301178723);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string Description()
	{
		return StringTable.xjd(-301178657);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string Tooltip()
	{
		return StringTable.xjd(-301178834);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string Placeholder()
	{
		return StringTable.xjd(-301178764);
	}
}
