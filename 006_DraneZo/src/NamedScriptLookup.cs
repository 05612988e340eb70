/// <summary>
/// Style declaration whose entries come from a source text applied on first lookup. Read-only
/// entries are returned as stored, and every other id goes to Keys2.ComputeValueFor.
/// </summary>
internal sealed class NamedScriptLookup : CssStyleDeclaration
{
	private string source;

	private DomDocument document;

	public NamedScriptLookup(DomDocument owner, string text)
		: base((StyleEngine)((DocumentSession2)owner.Context).GetRenderState())
	{
		source = text;
		document = owner;
	}

	public override CssValue3 GetValueById(int line)
	{
		NodeState entry = FindEntryById(line);
		if (entry == null || !entry.IsReadOnly())
		{
			return Keys2.ComputeValueFor(this, Kind.None, line);
		}
		return entry.GetData();
	}

	internal override NodeState FindEntryCore(int line)
	{
		// ScopedFlag stops nested lookups during ApplyNamedProperty from reloading, and clearing
		// InitialFlags afterwards makes the load happen once.
		if (LoadGuard.HasFlag(CssFlags.InitialFlags) && !LoadGuard.HasFlag(CssFlags.ScopedFlag))
		{
			LoadGuard.SetFlag(CssFlags.ScopedFlag);
			if (Length != 0)
			{
				ClearEntries();
			}
			Keys2.ApplyNamedProperty(this, source, Kind.None);
			LoadGuard.ClearFlag(CssFlags.ScopedFlag);
			LoadGuard.ClearFlag(CssFlags.InitialFlags);
		}
		return base.FindEntryById(line);
	}
}
