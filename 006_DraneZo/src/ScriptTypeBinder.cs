/*
 * Registers the script-facing surface of ScriptContext: four functions, twenty-one properties and
 * one method, plus one extra property per named child item at name-collection time.
 * ResolveFunction answers one special name with the global object and a prefixed name with a
 * lookup of the item it names. It passes every other name to the base.
 */
using System;
using System.Collections.Generic;

internal sealed class ScriptTypeBinder : TypeRegistrationBase
{
	private static readonly Type targetType;

	static ScriptTypeBinder()
	{
		targetType = typeof(ScriptContext);
	}

	public override void RegisterMembers()
	{
		RegisterFunction(StringTable.GetString(-74974945));
		RegisterFunction(StringTable.GetString(-74974973));
		RegisterFunction(StringTable.GetString(-74974925));
		RegisterFunction(StringTable.GetString(-74974940));
		RegisterMember(StringTable.GetString(-75310353), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75354229), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74613909), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75310559), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74897141), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75310135), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75356270), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75354431), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75354382), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75354391), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75354396), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75354605), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75343870), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75355198), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74614143), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74710698), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-75355184), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74897748), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74893331), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74897088), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74897035), RegistrationKind.Property);
		RegisterMember(StringTable.GetString(-74896680), RegistrationKind.Method);
	}

	public override Type TargetType
	{
		get { return targetType; }
	}

	protected override Type ContainerType
	{
		get { return FunctionRegistry.RegistryType; }
	}

	protected override void CollectNames(ScriptItem item, Dictionary<string, bool> names)
	{
		// Each child with a name yields a property whose name is a fixed StringTable prefix
		// followed by the child's name.
		foreach (ScriptItem child in item.GetChildren().GetItems())
		{
			if (string.IsNullOrEmpty(child.GetName()))
			{
				continue;
			}
			string name = string.Concat(StringTable.GetString(-74887688), child.GetName());
			// A name the item already has as a member is left alone, so a child cannot shadow it.
			if (item.GetMembers().ContainsKey(name))
			{
				continue;
			}
			// The shared names dictionary keeps two children with the same name from registering
			// twice.
			if (!names.ContainsKey(name))
			{
				RegisterMember(name, RegistrationKind.Property);
				names.Add(name, true);
			}
		}
		base.CollectNames(item, names);
	}

	protected override ScriptValue ResolveFunction(string name, ScriptValue target, ScriptValue[] args)
	{
		// The target must wrap a ScriptContext; a value of another type makes this cast throw
		// InvalidCastException.
		ScriptContext context = (ScriptContext)target.GetValue();
		if (name == StringTable.GetString(-74974520))
		{
			return WrapValue(context.GetGlobalObject());
		}
		if (name.StartsWith(StringTable.GetString(-74974472)))
		{
			// The item name is whatever follows the first five characters of the function name; an
			// unknown item falls through to the base resolution.
			string itemName = name.Substring(5);
			ScriptItem item = context.FindItem(itemName);
			if (item != null)
			{
				// The item is wrapped as its runtime type, not as a declared base type.
				return WrapObject(item, item.GetType());
			}
		}
		return base.ResolveFunction(name, target, args);
	}
}
