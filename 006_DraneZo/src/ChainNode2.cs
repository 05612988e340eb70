internal sealed partial class ChainNode2<T> : MemberAccessor, IFactory3, ICollectionLike, IPropertyAccessor
{
	public T Value;
	public ChainNode2<T> Next;

	/// <summary>
	/// Sets both links on a node of any element type, not only on this instance's T.
	/// </summary>
	protected static void AssignLinks<TItem>(ChainNode2<TItem> node, TItem value, ChainNode2<TItem> next)
	{
		node.Value = value;
		node.Next = next;
	}
	/// <summary>
	/// A null source gives null; otherwise the source builds its own TTarget form through
	/// CreateInstance.
	/// </summary>
	public static object FromSource<TTarget>(IFactory3 source)
	{
		if (source == null)
		{
			return null;
		}
		return source.CreateInstance<TTarget>();
	}
	/// <summary>
	/// When the ValueConverter2 check on T and TOther passes, this node is returned unchanged;
	/// otherwise a new ChainNode2&lt;TOther&gt; receives each member named by
	/// ReflectionHelper.ctti, copied one name at a time.
	/// </summary>
	public object CreateInstance<TOther>()
	{
		if (ValueConverter2.cpzi(typeof(T), typeof(TOther)))
		{
			return this;
		}
		ChainNode2<TOther> copy = new ChainNode2<TOther>(default(BaseArgs));
		var names = ReflectionHelper.ctti(this);
		int index = 0;
		while (index < names.eviz)
		{
			string name = names[index++];
			ReflectionHelper.cttf(copy, name, ReflectionHelper.ctte(this, name));
		}
		return copy;
	}
	/// <summary>
	/// Dispatches on the precomputed hash rather than the name; any hash not matched here falls
	/// through to the base lookup.
	/// </summary>
	public override object GetField(string name, int nameHash, bool first, bool second, bool third)
	{
		switch (nameHash)
		{
		case 1224901875:
			return Next;
		case 1170195731:
			return Value;
		}
		return base.GetField(name, nameHash, first, second, third);
	}
	/// <summary>
	/// Only Value has a numeric form here; other hashes go to the base.
	/// </summary>
	public override double GetNumberField(string name, int nameHash, bool first, bool second)
	{
		if (nameHash == 1170195731)
		{
			return (double)ValueConverter2.cpzk(Value);
		}
		return base.GetNumberField(name, nameHash, first, second);
	}
	/// <summary>
	/// This type's two names are added ahead of the base class's names.
	/// </summary>
	public override void ListProperties(ElementList3<string> names)
	{
		names.Add("值2");
		names.Add("值");
		base.ListProperties(names);
	}
}
