/*
 * Exposes a Collection to the binding layer as a read-only length property and a function that
 * returns the item at an index as a binding value. The function returns null when that item is not
 * a DomNode2.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CollectionBinding : BindingBase<Collection>
{
	[SpecialName]
	public override string CollectionName()
	{
		return StringTable.Get(-74799606);
	}

	protected override void RegisterItemMappings(BindingContext<Collection>.PropertyBuilder map)
	{
		map.DefineProperty(StringTable.Get(-74904665), ValueKind.Read, (Collection s) => ToBindingValue((object)s.Length), null);
		map.DefineFunction(StringTable.Get(-74943739), delegate(Collection s, BindingValue[] Args)
		{
			// Convert.ChangeType throws when the argument cannot become an int, for example a
			// non-numeric string.
			int index = (int)Convert.ChangeType(Args[0].Unwrap(), typeof(int));
			DomNode2 node = s[index] as DomNode2;
			return (node != null) ? ValueConverter.Create(node, GetContext()).ToValue() : null;
		});
	}

	protected override void ApplyBindings(BindingValue context)
	{
		base.ApplyBindings(context);
		// Runs the base setup first, then adds an ItemProvider initializer obtained from the
		// context's BindingService.
		context.AddInitializer(GetContext().GetService<BindingService>().CreateInitializer<Collection, ItemProvider>());
	}
}
