/// <summary>
/// Registers twelve read-write attribute names through atta when events are registered. The last
/// two entries are the same table strings that the field, name-collecting, node and property
/// registrars also register.
/// </summary>
internal sealed class EventRegistrar : gwf
{
	public override void RegisterEvents()
	{
		atta(StringTable.fqxy(-1520392633), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625830), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520411846), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625804), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625823), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625763), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625784), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625753), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519624686), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519624696), AttributeKind.ReadWrite);
		// These two entries are shared with the other registrar classes.
		atta(StringTable.fqxy(-1520043891), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625317), AttributeKind.ReadWrite);
	}
}
