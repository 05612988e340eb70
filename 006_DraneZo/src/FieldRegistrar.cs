/// <summary>
/// Registers thirteen read-write attribute names through atta when fields are registered. Two of
/// them, the entries at -1520043891 and -1519625317, also appear in every other registrar class
/// shown here.
/// </summary>
internal sealed class FieldRegistrar : gwf
{
	public override void RegisterFields()
	{
		atta(StringTable.fqxy(-1519630459), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519630339), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519630353), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520427965), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519631353), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519631310), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520386784), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519631328), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520369841), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519631279), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520043891), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625317), AttributeKind.ReadWrite);
		// Only this registrar adds the -1520129202 entry.
		atta(StringTable.fqxy(-1520129202), AttributeKind.ReadWrite);
	}
}
