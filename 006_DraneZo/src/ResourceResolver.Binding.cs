/*
 * Binds ResourceObject for scripts with one read-write property, and handles the resource's name
 * in InvokeFunction. One name returns the name, or null when none is set, and two other names set
 * it from the first argument's string form. All other names pass to the base class.
 * RegisterEntries also stores this instance in currentInstance, and ResolveCurrent depends on that
 * earlier registration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed partial class ResourceResolver : ReflectedBindingBase
{
	static ResourceResolver()
	{
		resolverType = typeof(ResourceObject);
	}

	public sealed override void RegisterEntries()
	{
		RegisterProperty(StringTable.Get(408911627), PropertyFlags.ReadWrite);
		currentInstance = this;
	}

	[SpecialName]
	public sealed override Type GetTargetType()
	{
		return resolverType;
	}

	protected sealed override Value InvokeFunction(string name, Value target, Value[] arguments)
	{
		ResourceObject resource = (ResourceObject)target.GetTarget();
		if (name == StringTable.Get(408384451))
		{
			if (resource.GetName() != null)
			{
				return FromString(resource.GetName());
			}
			return Null();
		}
		if (name == StringTable.Get(407836396) || name == StringTable.Get(408384467))
		{
			// An empty argument list throws at the index, and the name is set from whatever
			// ToString gives for the first argument.
			resource.SetName(arguments[0].ToString());
			return Undefined();
		}
		return base.InvokeFunction(name, target, arguments);
	}

	protected sealed override void CollectDependencies(DependencySource source, Dictionary<string, bool> dependencies)
	{
		// A null source skips collection and leaves the dictionary unchanged.
		if (source != null)
		{
			CollectDependenciesCore(source, dependencies);
		}
	}

	protected sealed override void Detach(Value value)
	{
		base.Detach(value);
	}

	public static Value ResolveCurrent(string name)
	{
		// This uses whichever instance ran RegisterEntries most recently.
		return currentInstance.FromString(name);
	}

	[SpecialName]
	protected sealed override Type GetHelperType()
	{
		return ObjectType2.BaseType;
	}
}
