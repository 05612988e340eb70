internal sealed partial class RecordEnumerator<T> : DynamicMemberBase, IFormattedValueAccessor, IPropertyAccessor, IAccessor
{
	/// <summary>
	/// Walks the slots of a StringMap, returning one key per step, and exposes its fields and two
	/// methods to dynamic callers.
	/// </summary>
	public StringMap<T> table;
	public int index;

	public int count;

	public RecordEnumerator(StringMap<T> map)
	{
		table = map;

		index = 0;

		// The walk covers every slot up to Capacity, not only the filled ones.
		count = map.Capacity;
	}

	public static object Convert<TTarget>(IFormattedValueAccessor value) { return value?.GetValueAs<TTarget>(); }
	public object GetValueAs<TTarget>()
	{
		// If ahgm accepts T against TTarget the same instance is returned; otherwise each member
		// named by GetMemberNames is copied by name into a new enumerator.
		if (StringOps.ahgm(typeof(T), typeof(TTarget))) return this;

		RecordEnumerator<TTarget> enumerator = new RecordEnumerator<TTarget>(default(Handle3));

		DynamicArray<string> keys = DynamicHelper.GetMemberNames(this);

		for (int k = 0; k < keys.Count;) { string key = keys[k++];
			DynamicHelper.SetMember(enumerator, key, DynamicHelper.GetMember(this, key)); }

		return enumerator;
	}

	public bool IsAttached()
	{
		// Works on local copies, so index changes only when a slot is found.
		int currentIndex = index,

			itemsCount = count;


		while (currentIndex < itemsCount)
		{
			int position = currentIndex;	currentIndex++;

			// A slot counts as filled when any bit other than the lowest is set in its bucket
			// value; the scan stops at the first such slot and leaves index on it.
			if ((table.Buckets[position] & -2) != 0)
			{
				index = position;

				return true;
			}
		}

		// When no filled slot remains, index keeps its previous value.
		return false;
	}

	/// <summary>
	/// Must follow a true result from IsAttached, which leaves index on a filled slot; this returns
	/// that key, records it as the map's last index and key, and moves index past it.
	/// </summary>
	public string GetTypeName()
	{
		string result = table.Keys[index];

		table.LastIndex = index; table.LastKey = result;


		index++;

		return result;
	}



	public override double GetDoubleWithFlag(string property, int memberIndex, double value, bool includePrototypeChain)
	{
		switch (memberIndex)
		{
			// Member 105 maps to index and 5393365 to count; the double is truncated to an int.
			case 105: index = (int)value; return value;
			case 5393365: count = (int)value; return value;
		}

		return base.GetDoubleWithFlag(property, memberIndex, value, includePrototypeChain);
	}

	public override object __nded4f19be9a3bc56d01cb514(string propertyName, int memberIndex, object v, bool includePrototypeChain)
	{
		switch (memberIndex)
		{
			case 105: index = StringOps.ahgp(v); return v;
			// Member 109 replaces the whole map; writing a number to it falls through to the base
			// class.
			case 109: table = (StringMap<T>)StringMap<object>.ExtractValue<T>((IObjectRegistry)v); return v;
			case 5393365: count = StringOps.ahgp(v); return v;
		}

		return base.__nded4f19be9a3bc56d01cb514(propertyName, memberIndex, v, includePrototypeChain);
	}


	public override object GetFlags(string propertyName, int memberIndex, bool includePrototypeChain, bool isMember, bool returnObject)
	{
		switch (memberIndex)
		{
			// Members 407283053 and 1224901875 return bindings, which Invoke dispatches to
			// IsAttached and GetTypeName.
			case 407283053: return new TargetMethodBinding(this, StringDecoder2.GetString(1579423369), 407283053);
			case 5393365: return count;
			case 105: return index;
			case 109: return table;
			case 1224901875: return new TargetMethodBinding(this, StringDecoder2.GetString(1580664529), 1224901875);
		}

		return base.GetFlags(propertyName, memberIndex, includePrototypeChain, isMember, returnObject);
	}

	public override double GetNumberWithFlags(string propertyName, int memberIndex, bool includePrototypeChain, bool isMember)
	{
		switch (memberIndex)
		{
			case 5393365: return count;
			case 105: return index;
		}

		return base.GetNumberWithFlags(propertyName, memberIndex, includePrototypeChain, isMember);
	}

	public override object Invoke(string name, int memberIndex, object[] arguments)
	{
		switch (memberIndex)
		{
			case 407283053: return IsAttached();
			case 1224901875: return GetTypeName();
		}

		return base.Invoke(name, memberIndex, arguments);
	}

	public override void SetHandler(DynamicArray<string> keys)
	{
		keys.Add(StringDecoder2.GetString(1580862208));
		keys.Add(StringDecoder2.GetString(1580674416));
		keys.Add(StringDecoder2.GetString(1580711584));
		base.SetHandler(keys);
	}
}
