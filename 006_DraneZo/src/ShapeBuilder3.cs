/// <summary>
/// Sets up a module's properties and exports, and creates sheet entries that point back to this
/// builder.
/// </summary>
internal sealed class ShapeBuilder3 : ModuleBase
{
	protected override void InitializeProperties()
	{
		ArgumentList properties = new ArgumentList(1, false);
		// Registers a non-enumerable callback bound to InvokeMethod under WellKnownKeys.ccos, then
		// passes the list to fkmv.
		properties[WellKnownKeys.ccos] = new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1580664529), InvokeMethod, 0, BindingFlags2.NonEnumerable), true, false, true);
		fkmv(properties);
		ExportTable exports = new ExportTable(1);
		exports[NameRegistry3.Builtin12] = new ValueDescriptor(StringDecoder2.GetString(1579510597), BindingFlags2.NonEnumerable);
		fkmw(exports);
	}

	internal ResolvedSymbol CreateEntry(ArrayObject array, string value, bool create, bool isDefaultAppearance)
	{
		// After construction, the entry's fkmh field is set to this builder.
		ResolvedSymbol.SheetEntry entry = new ResolvedSymbol.SheetEntry(fkmm(), array, value, create, isDefaultAppearance);
		entry.fkmh = this;
		return entry;
	}
}
