/// <summary>
/// Registers twenty-one read-write attribute names through atta when properties are registered.
/// Most of them also appear in NodeRegistrar's list, and the -1519379294 entry is listed twice
/// here, as it is there.
/// </summary>
internal sealed class PropertyRegistrar : gwf
{
	public override void RegisterProperties()
	{
		// Every entry here is ReadWrite, unlike the read-only entries that NodeRegistrar and
		// NameCollector add.
		atta(StringTable.fqxy(-1519379395), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519624360), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520113166), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520391319), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519629455), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625071), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625084), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625079), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625038), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625049), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519738432), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519379294), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625335), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520127978), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520043891), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625317), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520412065), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520392836), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520391216), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520391217), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519379294), AttributeKind.ReadWrite);
	}
}
