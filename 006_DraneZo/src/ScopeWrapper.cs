/// <summary>
/// Walks the buckets of a StringKeyedTable between Index and End. MoveNext stops on the next
/// occupied slot without moving past it, and NextName returns that slot's key, advances Index and
/// records the position as the table's last index and key. Callers must alternate the two, MoveNext
/// then NextName. Index, End and Items can also be read and written, and NextName and MoveNext
/// called, through the hash-dispatched field and method members. ConvertTo returns the same wrapper
/// when the element types are compatible, or otherwise copies its fields by name onto a new
/// wrapper.
/// </summary>
internal sealed class ScopeWrapper<T> : MemberAccessor, tfr, ICollectionLike, IPropertyAccessor
{
	public StringKeyedTable<T> Items;

	public int Index;

	public int End;

	public static object ConvertOrNull<TTarget>(tfr source)
	{
		if (source == null)
		{
			return null;
		}
		return source.ConvertTo<TTarget>();
	}

	public ScopeWrapper(StringKeyedTable<T> items)
	{
		ScopeWrapper<object>.Initialize<T>(this, items);
	}

	public object ConvertTo<TTarget>()
	{
		if (ValueConverter2.cpzi(typeof(T), typeof(TTarget)))
		{
			return this;
		}
		ScopeWrapper<TTarget> copy = new ScopeWrapper<TTarget>(BaseArgs.Empty);
		ElementList3<string> fields = ReflectionHelper.ctti(this);
		int index = 0;
		while (index < fields.eviz)
		{
			string field = fields[index++];
			ReflectionHelper.cttf(copy, field, ReflectionHelper.ctte(this, field));
		}
		return copy;
	}

	public bool MoveNext()
	{
		int position = Index;
		int end = End;
		while (position < end)
		{
			int current = position++;
			if ((Items.Slots[current] & -2) == 0)
			{
				continue;
			}
			Index = current;
			return true;
		}
		return false;
	}

	public string NextName()
	{
		string key = Items.Keys[Index];
		StringKeyedTable<T> items = Items;
		int current = Index;
		Index = current + 1;
		items.LastIndex = current;
		Items.LastKey = key;
		return key;
	}

	public override double SetNumberField(string field, int hash, double value, bool handleProperties)
	{
		switch (hash)
		{
		case 105:
			Index = (int)value;
			return value;
		case 5393365:
			End = (int)value;
			return value;
		default:
			return base.SetNumberField(field, hash, value, handleProperties);
		}
	}

	public override object __nccbf0bf152ed9c36c4ffae95(string field, int hash, object value, bool handleProperties)
	{
		switch (hash)
		{
		case 105:
			Index = ValueConverter2.cpzl(value);
			return value;
		case 109:
			Items = (StringKeyedTable<T>)StringKeyedTable<object>.CreateCopy<T>((IRegistry)value);
			return value;
		case 5393365:
			End = ValueConverter2.cpzl(value);
			return value;
		default:
			return base.__nccbf0bf152ed9c36c4ffae95(field, hash, value, handleProperties);
		}
	}

	public override object GetField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
	{
		switch (hash)
		{
		case 105:
			return Index;
		case 109:
			return Items;
		default:
			switch (hash)
			{
			case 5393365:
				return End;
			case 1224901875:
				return new PropertyAccessor(this, StringTable5.Lookup(-844716092), 1224901875);
			case 407283053:
				return new PropertyAccessor(this, StringTable5.Lookup(-843739819), 407283053);
			default:
				return base.GetField(field, hash, throwErrors, isCheck, handleProperties);
			}
		}
	}

	public override double GetNumberField(string field, int hash, bool throwErrors, bool handleProperties)
	{
		switch (hash)
		{
		case 105:
			return Index;
		case 5393365:
			return End;
		default:
			return base.GetNumberField(field, hash, throwErrors, handleProperties);
		}
	}

	public override object InvokeMethod(string field, int hash, object[] arguments)
	{
		switch (hash)
		{
		case 1224901875:
			return NextName();
		case 407283053:
			return MoveNext();
		default:
			return base.InvokeMethod(field, hash, arguments);
		}
	}

	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-844398093));
		names.Add(StringTable5.Lookup(-844723101));
		names.Add(StringTable5.Lookup(-844752823));
		base.ListProperties(names);
	}

	private static void Initialize<TItem>(ScopeWrapper<TItem> wrapper, StringKeyedTable<TItem> items)
	{
		wrapper.Items = items;
		wrapper.Index = 0;
		wrapper.End = items.BucketCount;
	}
}
