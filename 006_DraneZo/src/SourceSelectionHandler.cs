/// <summary>
/// Supplies two source providers from dhzw.auca() and applies or reverses changes on each. It calls
/// diaj or dial only when the matching eolr() check passes.
/// </summary>
internal sealed class SourceSelectionHandler : OperationBase
{
	protected override SourceProvider CreateFirstSource()
	{
		return dhzw.auca().anzn();
	}

	protected override SourceProvider CreateSecondSource()
	{
		return dhzw.auca().anzm();
	}

	public override ChangeResult ApplyChanges()
	{
		// diac() is paired with the anzm() provider, which CreateSecondSource returns, and diae()
		// is paired with anzn(). ReverseChanges keeps the same pairing.
		if (diac().eolr())
		{
			diaj(dhzw.auca().anzm().coed(), diac());
		}
		if (diae().eolr())
		{
			diaj(dhzw.auca().anzn().coed(), diae());
		}
		return diam();
	}

	public override ChangeResult ReverseChanges()
	{
		if (diac().eolr())
		{
			dial(dhzw.auca().anzm().coed(), diac());
		}
		if (diae().eolr())
		{
			dial(dhzw.auca().anzn().coed(), diae());
		}
		return dian();
	}
}
