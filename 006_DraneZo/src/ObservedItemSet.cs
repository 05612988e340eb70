/*
 * Binding record that answers name lookups first from its own InnerItemSet and then from a host
 * object's properties. When the host is also a Dispatcher, has-property and set calls go to the
 * dispatcher, and plain host calls are used otherwise. Reads, writes and deletes all check the
 * inner set first, so a name found there hides any host property with the same name. trackedNames
 * records the names this set has added to the host through LockItem, LockItems and StoreLocked,
 * and a successful delete removes the name again.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed partial class ObservedItemSet : DataValueBase
{
	internal readonly ArrayObject host;

	private readonly Dispatcher dispatcher;

	internal readonly InnerItemSet innerSet;

	/// <summary>
	/// Read by IsTracked; only the lock and store methods add to it, and only DeleteBinding removes
	/// from it.
	/// </summary>
	private readonly HashSet<CachedString> trackedNames;

	public ObservedItemSet(Context6 context, ArrayObject owner)
		: base(context)
	{
		trackedNames = new HashSet<CachedString>();
		host = owner;
		// Null when the host is not a Dispatcher, which picks the plain host path in the methods
		// below.
		dispatcher = owner as Dispatcher;
		innerSet = new InnerItemSet(context);
	}

	internal ArrayObject GetHost()
	{
		return host;
	}

	internal override bool ContainsName(CachedString name)
	{
		if (innerSet.ContainsName(name))
		{
			return true;
		}
		if (dispatcher != null)
		{
			return dispatcher.HasProperty(name);
		}
		return host.HasOwnProperty(new InternedText((string)name));
	}

	internal override bool ContainsKey(KeyEntry key)
	{
		if (innerSet.ContainsKey(key))
		{
			return true;
		}
		if (dispatcher != null)
		{
			return dispatcher.HasProperty(key.Name);
		}
		return host.HasOwnProperty(key.Reference);
	}

	/// <summary>
	/// Checks inner bindings, then the host's own entry, then the prototype; an entry equal to
	/// ValueDescriptor.Default counts as absent, and strict only affects the inner lookup.
	/// </summary>
	internal override bool TryGetBinding(KeyEntry key, bool strict, out TextState3 state, out ScriptValue2 value)
	{
		if (innerSet.Bindings != null && innerSet.TryGetBinding(key, strict, out state, out value))
		{
			return true;
		}
		state = default(TextState3);
		value = null;
		if (host.Properties.Entries.TryGetValue(key.Name, out var descriptor) && descriptor != ValueDescriptor.Default)
		{
			value = ArrayObject.UnwrapValue(descriptor, host);
			return true;
		}
		if (host.Prototype != null)
		{
			return TryGetFromPrototype(key, out value);
		}
		return false;
	}

	/// <summary>
	/// Kept out of line so the common own-property path in TryGetBinding stays small.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool TryGetFromPrototype(KeyEntry key, out ScriptValue2 value)
	{
		value = null;
		ValueDescriptor descriptor = host.Prototype.GetProperty(key.Reference);
		if (descriptor == ValueDescriptor.Default)
		{
			return false;
		}
		value = ArrayObject.UnwrapValue(descriptor, host);
		return true;
	}

	/// <summary>
	/// A name already present in the inner set cannot be declared again; ThrowRedeclared raises
	/// instead.
	/// </summary>
	internal override void AssignName(CachedString name, bool flag = false)
	{
		if (innerSet.ContainsName(name))
		{
			ThrowRedeclared(name);
		}
		innerSet.AssignName(name, flag);
	}

	internal override void SetFlag(CachedString name, bool flag = true)
	{
		if (innerSet.ContainsName(name))
		{
			ThrowRedeclared(name);
		}
		innerSet.SetFlag(name, flag);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ThrowRedeclared(CachedString name)
	{
		ThrowHelper2.ThrowNotAllowed(Scope.GetRealm(), string.Format(StringDecoder2.GetString(1579514705), name));
	}

	/// <summary>
	/// Writes to the inner binding when one exists, or else straight into the host's property entry
	/// without any strict check.
	/// </summary>
	internal override void Bind(CachedString name, ScriptValue2 value)
	{
		if (innerSet.ContainsName(name))
		{
			innerSet.Bind(name, value);
		}
		else
		{
			host.Properties[name].SetValue(value);
		}
	}

	/// <summary>
	/// With a dispatcher, a rejected set throws only in strict mode and is silently dropped
	/// otherwise.
	/// </summary>
	internal override void SetBinding(CachedString name, ScriptValue2 value, bool strict)
	{
		if (innerSet.ContainsName(name))
		{
			innerSet.SetBinding(name, value, strict);
		}
		else if (dispatcher != null)
		{
			if (!dispatcher.TrySet(name, value, strict) && strict)
			{
				ThrowHelper2.ThrowNotAllowed(Scope.GetRealm(), null);
			}
		}
		else
		{
			StoreValue(name, value, strict);
		}
	}

	internal override void SetBinding(KeyEntry key, ScriptValue2 value, bool strict)
	{
		if (innerSet.ContainsKey(key))
		{
			innerSet.SetBinding(key, value, strict);
			return;
		}
		if (dispatcher != null)
		{
			if (!dispatcher.TrySet(key.Name, value, strict) && strict)
			{
				ThrowHelper2.ThrowNotAllowed(Scope.GetRealm(), null);
			}
		}
		else
		{
			StoreValue(key.Name, value, strict);
		}
	}

	/// <summary>
	/// In strict mode a name the host does not own raises an error instead of creating a property.
	/// </summary>
	private void StoreValue(CachedString name, ScriptValue2 value, bool strict)
	{
		InternedText key = new InternedText(name.Value);
		if (strict && !host.HasOwnProperty(key))
		{
			ThrowHelper2.ThrowWithSuffix(Scope.GetRealm(), (string)name);
		}
		host.Set(key, value);
	}

	/// <summary>
	/// A missing name gives the unwrapped Default descriptor when not strict; when the dispatcher
	/// has no property table, descriptor stays Default.
	/// </summary>
	internal override ScriptValue2 Lookup(CachedString name, bool strict)
	{
		if (innerSet.ContainsName(name))
		{
			return innerSet.Lookup(name, strict);
		}
		ValueDescriptor descriptor = ValueDescriptor.Default;
		if (dispatcher != null)
		{
			if (dispatcher.Properties != null && !dispatcher.Properties.TryGetValue(name, out descriptor))
			{
				descriptor = ValueDescriptor.Default;
			}
		}
		else
		{
			descriptor = host.GetProperty((ScriptValue2)name.Value);
		}
		if (strict && descriptor == ValueDescriptor.Default)
		{
			ThrowHelper2.ThrowWithSuffix(Scope.GetRealm(), (string)name);
		}
		return ArrayObject.UnwrapValue(descriptor, host);
	}

	/// <summary>
	/// An absent name counts as deleted and returns true; trackedNames is trimmed only when the
	/// host delete succeeds.
	/// </summary>
	internal override bool DeleteBinding(CachedString name)
	{
		if (innerSet.ContainsName(name))
		{
			return innerSet.DeleteBinding(name);
		}
		if (host.ContainsProperty((ScriptValue2)name.Value))
		{
			bool removed = host.Delete((ScriptValue2)name.Value);
			if (removed)
			{
				trackedNames.Remove(name);
			}
			return removed;
		}
		return true;
	}

	/// <summary>
	/// These four give fixed answers, with GetPrevious returning the host object itself.
	/// </summary>
	internal override bool IsEmpty()
	{
		return true;
	}

	internal override bool IsReadOnly()
	{
		return false;
	}

	internal override ScriptValue2 GetNext()
	{
		return ScriptValue2.Undefined;
	}

	internal override ScriptValue2 GetPrevious()
	{
		return host;
	}

	internal bool IsTracked(CachedString name)
	{
		return trackedNames.Contains(name);
	}

	internal bool ContainsInInner(CachedString name)
	{
		return innerSet.ContainsName(name);
	}

	/// <summary>
	/// Returns true only for an existing property that is not frozen; an unknown name gives false.
	/// </summary>
	internal bool IsRestricted(CachedString name)
	{
		if (dispatcher != null)
		{
			if (dispatcher.Properties != null && dispatcher.Properties.TryGetValue(name, out var descriptor))
			{
				return !descriptor.IsFrozen();
			}
			return false;
		}
		ValueDescriptor current = host.GetProperty((ScriptValue2)name.Value);
		if (current == ValueDescriptor.Default)
		{
			return false;
		}
		return !current.IsFrozen();
	}

	public bool CanRead(CachedString name)
	{
		if (host.Properties.ContainsKey(name))
		{
			return true;
		}
		return host.IsExtensible();
	}

	/// <summary>
	/// A missing or Default entry depends on host extensibility; a frozen entry allows writing, as
	/// does one that is specified, visible and enabled.
	/// </summary>
	public bool CanWrite(CachedString name)
	{
		if (!host.Properties.TryGetValue(name, out var descriptor) || descriptor == ValueDescriptor.Default)
		{
			return host.IsExtensible();
		}
		if (descriptor.IsFrozen())
		{
			return true;
		}
		if (descriptor.IsSpecified() && descriptor.IsVisible() && descriptor.IsEnabled())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds an undefined, writable, enumerable entry only on a host that is still extensible; the
	/// name is tracked only if TryAdd inserted it.
	/// </summary>
	public void LockItem(CachedString name, bool configurable)
	{
		if (!host.IsExtensible())
		{
			return;
		}
		if (host.Properties.TryAdd(name, new ValueDescriptor(ScriptValue2.Undefined, BindingFlags2.MutableBinding | BindingFlags2.Writable | BindingFlags2.Enumerable | (configurable ? BindingFlags2.Configurable : BindingFlags2.ConfigurableSet))))
		{
			trackedNames.Add(name);
		}
	}

	/// <summary>
	/// Unlike LockItem, each name is tracked even when TryAdd finds an existing entry.
	/// </summary>
	internal void LockItems(List<CachedString> names, bool configurable)
	{
		if (!host.IsExtensible())
		{
			return;
		}
		for (int i = 0; i < names.Count; i++)
		{
			CachedString name = names[i];
			host.Properties.TryAdd(name, new ValueDescriptor(ScriptValue2.Undefined, BindingFlags2.MutableBinding | BindingFlags2.Writable | BindingFlags2.Enumerable | (configurable ? BindingFlags2.Configurable : BindingFlags2.ConfigurableSet)));
			trackedNames.Add(name);
		}
	}

	/// <summary>
	/// A missing or frozen property gets a new descriptor built with flag, and any other gets one
	/// with no binding flags; it is defined, then set, then tracked.
	/// </summary>
	public void StoreLocked(CachedString name, ScriptValue2 value, bool flag)
	{
		InternedText key = new InternedText((string)name);
		ValueDescriptor existing = host.GetProperty(key);
		ValueDescriptor descriptor;
		if (existing == ValueDescriptor.Default || existing.IsFrozen())
		{
			descriptor = new ValueDescriptor(value, true, true, flag);
		}
		else
		{
			descriptor = new ValueDescriptor(value, BindingFlags2.None);
		}
		host.DefineOwnProperty(key, descriptor);
		host.Set(key, value, false);
		trackedNames.Add(name);
	}

	/// <summary>
	/// Any inner binding, dispatcher property or host property counts.
	/// </summary>
	internal override bool HasBindings()
	{
		if (innerSet.HasBindings())
		{
			return true;
		}
		if (dispatcher != null)
		{
			if (dispatcher.Properties != null)
			{
				if (dispatcher.Properties.GetCount() > 0)
				{
					return true;
				}
			}
		}
		if (host.Properties != null)
		{
			return host.Properties.GetCount() > 0;
		}
		return false;
	}

	/// <summary>
	/// Host names come before inner names; the capacity falls back to the inner count when the host
	/// has no property table.
	/// </summary>
	internal override string[] GetNames()
	{
		ArgumentList properties = host.Properties;
		int capacity = ((properties != null) ? properties.GetCount() : 0);
		if (properties == null && innerSet.Bindings != null)
		{
			capacity = innerSet.Bindings.GetCount();
		}
		List<string> list = new List<string>(capacity);
		foreach (KeyValuePair<ScriptValue2, ValueDescriptor> item in host.GetOwnProperties())
		{
			list.Add(item.Key.ToString());
		}
		foreach (string name in innerSet.GetNames())
		{
			list.Add(name);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Equality is by reference.
	/// </summary>
	public override bool Equals(ScriptValue2 other)
	{
		return (object)this == other;
	}
}
