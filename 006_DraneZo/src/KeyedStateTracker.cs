/// <summary>
/// Maps descriptor values to entries holding Credentials, adding an entry whenever a descriptor is
/// given a type or a pattern. Contains returns false for a mapped value, and if that entry's state
/// reports empty it first assigns a label made of a looked-up prefix and a running counter, so
/// successive labels end in 0, 1, 2 and so on. EventTagWantedFor returns that label, or
/// Credentials.Empty for a null or unmapped key. Both Permit checks allow everything.
/// </summary>
internal sealed class KeyedStateTracker : ComponentBase3, IValueConverter
{
	private uint mCounter;
	private readonly System.Collections.Generic.IDictionary<object, KeyedStateTracker.StateEntry> mObserverMap = new System.Collections.Generic.Dictionary<object, KeyedStateTracker.StateEntry>();

	public KeyedStateTracker(System.Collections.Generic.IEnumerable<IJsonConverter> converters) : base(converters)
	{
	}

	protected override bool Contains(ITypeDescriptor descriptor)
	{
		KeyedStateTracker.StateEntry entry;
		if (descriptor.GetValue() != null && mObserverMap.TryGetValue(descriptor.GetValue(), out entry))
		{
			if (entry.State.IsEmpty())
			{
				// The counter is formatted with the invariant culture and incremented only after
				// use, so the first label ends in 0.
				entry.State = new Credentials(StringTable5.Lookup(-844728643) + mCounter.ToString(System.Globalization.CultureInfo.InvariantCulture));
				mCounter++;
			}
			return false;
		}
		return true;
	}

	protected override bool Permit(ITypeDescriptor source, ITypeDescriptor target)
	{
		return true;
	}

	protected override bool PermitSource(IAttributeHolder source, ITypeDescriptor target)
	{
		return true;
	}

	protected override void OnEnter(ITypeDescriptor descriptor)
	{
	}

	protected override void OnPatternCreated(ITypeDescriptor descriptor, System.Type patternType, System.Type elementType)
	{
		CreateDefaultEvent(descriptor);
	}

	protected override void OnPatternRemoved(ITypeDescriptor descriptor)
	{
	}

	protected override void OnTyped(ITypeDescriptor descriptor, System.Type type)
	{
		CreateDefaultEvent(descriptor);
	}

	protected override void OnIDWantedFor(ITypeDescriptor descriptor)
	{
	}

	private void CreateDefaultEvent(ITypeDescriptor descriptor)
	{
		if (descriptor.GetValue() != null)
		{
			// Dictionary.Add throws if the same value is typed or pattern-created a second time.
			mObserverMap.Add(descriptor.GetValue(), new KeyedStateTracker.StateEntry());
		}
	}

	Credentials IValueConverter.EventTagWantedFor(object key)
	{
		if (key == null)
		{
			return Credentials.Empty;
		}
		KeyedStateTracker.StateEntry value;
		if (!mObserverMap.TryGetValue(key, out value))
		{
			return Credentials.Empty;
		}
		return value.State;
	}

	private sealed class StateEntry
	{
		public Credentials State;
	}
}
