/*
 * Array-like object whose contents are filled in later. Initialize stores the items, names and
 * registry, then schedules initialization; Evaluate later defines the length, the indexed entries,
 * an owner property and an iterator. When a binding is present and there are items, Evaluate also
 * builds a mirror array, kept as the fallback, with one SyncedBinding for the first index of each
 * name. ResolveEntry, ApplyEntry and RemoveEntry then keep that mirror in step with this object's
 * own entries. Detach drops the mirror and takes a still-pending initialization off the host
 * queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class CompositeBinding : ArrayObject
{
	private BindingResult2 binding;

	private CachedString[] names;

	private ScriptValue2[] items;

	private KeyedRegistry2 registry;

	private bool pendingInitialization;

	private bool readOnly;

	private bool ownsItems;

	private ArrayObject fallback;

	/// <summary>
	/// Each thread has its own set, which Evaluate clears before use, so only the first index that
	/// carries a given name gets a mirror entry.
	/// </summary>
	private static readonly ThreadLocal<HashSet<CachedString>> SeenNames = new ThreadLocal<HashSet<CachedString>>(() => new HashSet<CachedString>());

	internal void Initialize(BindingResult2 binding, CachedString[] names, ScriptValue2[] items, KeyedRegistry2 registry, bool readOnly)
	{
		this.binding = binding;
		this.names = names;
		this.items = items;
		this.registry = registry;
		this.readOnly = readOnly;
		// Detach checks this flag to know whether the object is still in the host's initialization
		// queue; Evaluate and EnsureOwnedItems clear it.
		this.pendingInitialization = true;
		ScheduleInitialization();
	}

	protected override void Evaluate()
	{
		this.pendingInitialization = false;
		ScriptValue2[] array = this.items;
		// The length comes from the item array at evaluation time, not from the number of names.
		SetOwnProperty(BindFlags.Length, new ValueDescriptor((ScriptValue2)this.items.Length, BindingFlags2.EnumerableSpecified | BindingFlags2.Writable | BindingFlags2.Configurable));
		// Without a binding, the items become plain indexed values, no mirror is kept, and the
		// owner property is a shape proxy rather than the binding.
		if ((ScriptValue2)this.binding == null)
		{
			this.SetFallback(null);
			for (uint num = 0U; num < (uint)array.Length; num += 1U)
			{
				ScriptValue2 item = array[(int)num];
				SetIndexedValue(InternedText.FromUInt(num), item);
			}
			SetOwnProperty(BindFlags.Owner, new LinkedShape.ShapeProxy(AppHost, BindingFlags2.None));
		}
		else
		{
			ArrayObject mirror = null;
			// With an empty item array the mirror stays null, so the later entry methods take the
			// plain base path.
			if (array.Length != 0)
			{
				HashSet<CachedString> seen = CompositeBinding.SeenNames.Value;
				seen.Clear();
				mirror = GetEngine().GetRealm().GetIntrinsics().GetArrayConstructor().Construct(MfnArrayExtensions.Empty);
				for (uint num2 = 0U; num2 < (uint)array.Length; num2 += 1U)
				{
					DefineEntry(InternedText.FromUInt(num2), new ValueDescriptor(array[(int)num2], BindingFlags2.Enumerable | BindingFlags2.Writable | BindingFlags2.Configurable));
					// The names array may be shorter than the items. For example, with 3 items and
					// names [a, a], only index 0 gets a mirror entry: index 1 repeats a name and
					// index 2 has no name.
					if (num2 < this.names.Length)
					{
						CachedString name = this.names[(int)num2];
						if (seen.Add(name))
						{
							mirror.DefineEntry(InternedText.FromUInt(num2), new SyncedBinding(this.registry, GetEngine(), (string)name));
						}
					}
				}
			}
			this.SetFallback(mirror);
			SetOwnProperty(BindFlags.Owner, new ValueDescriptor((ScriptValue2)this.binding, BindingFlags2.EnumerableSpecified | BindingFlags2.Writable | BindingFlags2.Configurable));
		}
		// The iterator property wraps the array prototype's values function, so iteration behaves
		// like iteration over an ordinary array.
		CallbackFunction iterator = new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579499146), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(AppHost.GetRealm().GetIntrinsics().GetArrayPrototype().GetValuesFunction().Call), 0, BindingFlags2.Configurable);
		SetOwnProperty(NameRegistry3.Builtin04, new ValueDescriptor((ScriptValue2)iterator, BindingFlags2.Writable | BindingFlags2.Configurable));
	}

	internal ArrayObject GetFallback()
	{
		return this.fallback;
	}

	internal void SetFallback(ArrayObject value)
	{
		this.fallback = value;
	}

	internal override bool SupportsUndo()
	{
		return true;
	}

	internal override bool SupportsRedo()
	{
		return true;
	}

	internal uint GetItemCount()
	{
		return (uint)this.items.Length;
	}

	public override ValueDescriptor ResolveEntry(ScriptValue2 key)
	{
		EnsureInitialized();
		if ((object)this.GetFallback() != null)
		{
			ValueDescriptor descriptor = base.ResolveEntry(key);
			// Reference equality with Default means there is no own entry, so nothing is overlaid.
			if ((object)descriptor == (object)ValueDescriptor.Default)
			{
				return descriptor;
			}
			ScriptValue2 value;
			// The mirror's value replaces the own value only when it is neither null nor
			// undefined.
			if (this.GetFallback().TryGetOwnValue(key, out value) && !BigNumberHelper.IsNullOrUndefined(value))
			{
				descriptor.SetValue(value);
			}
			return descriptor;
		}
		return base.ResolveEntry(key);
	}

	public override bool TrySetEntry(ScriptValue2 key, ScriptValue2 value, ScriptValue2 receiver)
	{
		EnsureInitialized();
		// If CanDefine refuses the key, the set fails before any lookup is made.
		if (!CanDefine(key))
		{
			return false;
		}
		// An entry that reports IsSpecified is overwritten through ApplyEntry with a descriptor
		// that carries no flags.
		if (this.ResolveEntry(key).IsSpecified())
		{
			ValueDescriptor plain = new ValueDescriptor(value, BindingFlags2.None);
			return this.ApplyEntry(key, plain);
		}
		ValueDescriptor existing = this.ResolveEntry(key);
		// An entry with a source is treated as an accessor. Its secondary value must be an
		// IColorMixer, which is called with the receiver and the new value; any other setter makes
		// the set fail.
		if (existing.HasAnySource())
		{
			ScriptValue2 setter = existing.GetSecondary();
			if (!(setter is IColorMixer))
			{
				return false;
			}
			((IColorMixer)setter).Mix(receiver, new ScriptValue2[] { value });
		}
		else
		{
			// A key with no existing entry becomes a new enumerable, writable and configurable
			// data entry.
			ValueDescriptor created = new ValueDescriptor(value, BindingFlags2.Enumerable | BindingFlags2.Writable | BindingFlags2.Configurable);
			return this.ApplyEntry(key, created);
		}
		return true;
	}

	public override bool ApplyEntry(ScriptValue2 key, ValueDescriptor descriptor)
	{
		// In read-only mode every apply does nothing but still returns success.
		if (this.readOnly)
		{
			return true;
		}
		EnsureInitialized();
		if ((object)this.GetFallback() != null)
		{
			ArrayObject mirror = this.GetFallback();
			// The mirror entry is read before the base apply, so the later sync steps run only for
			// keys the mirror already tracked.
			ValueDescriptor previous = mirror.ResolveEntry(key);
			if (!base.ApplyEntry(key, descriptor))
			{
				return false;
			}
			if ((object)previous != (object)ValueDescriptor.Default)
			{
				// An accessor descriptor removes the mirror entry. A data value that is neither
				// null nor undefined is copied into the mirror, and a descriptor marked not
				// visible removes the entry as well.
				if (descriptor.HasAnySource())
				{
					mirror.RemoveEntry(key);
				}
				else
				{
					ScriptValue2 value = descriptor.ResolveValue();
					if ((object)value != null && !BigNumberHelper.IsNullOrUndefined(value))
					{
						mirror.SetEntryValue(key, value, false);
					}
					if (descriptor.HasVisibleState() && !descriptor.IsVisible())
					{
						mirror.RemoveEntry(key);
					}
				}
			}
			return true;
		}
		return base.ApplyEntry(key, descriptor);
	}

	public override bool RemoveEntry(ScriptValue2 key)
	{
		EnsureInitialized();
		if ((object)this.GetFallback() != null)
		{
			ArrayObject mirror = this.GetFallback();
			ValueDescriptor previous = mirror.ResolveEntry(key);
			bool removed = base.RemoveEntry(key);
			// The mirror entry is removed only when the base removal succeeded and the mirror held
			// that key.
			if (removed)
			{
				if ((object)previous != (object)ValueDescriptor.Default)
				{
					mirror.RemoveEntry(key);
				}
			}
			return removed;
		}
		return base.RemoveEntry(key);
	}

	internal void EnsureOwnedItems()
	{
		// This runs only once. It gives the object its own copy of the item array and clears the
		// pending flag, so a later Detach does not touch the queue.
		if (this.ownsItems)
		{
			return;
		}
		this.ownsItems = true;
		EnsureInitialized();
		ScriptValue2[] source = this.items;
		ScriptValue2[] copy = new ScriptValue2[source.Length];
		Array.Copy(source, copy, source.Length);
		this.items = copy;
		this.pendingInitialization = false;
	}

	internal void Detach()
	{
		this.SetFallback(null);
		if (this.pendingInitialization)
		{
			AppHost.InitializationQueue.Remove(this);
			this.pendingInitialization = false;
		}
	}
}
