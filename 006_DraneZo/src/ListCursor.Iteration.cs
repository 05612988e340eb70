/*
 * Walks an ElementList3 forward by index: IsReady compares Index with the list's eviz count, and
 * NextItem returns the current item and advances. The overrides route dynamic access by numeric
 * id. One id reads or writes Index and another writes or reads Items. Two further ids run IsReady
 * and NextItem through InvokeMethod, and GetField returns them as PropertyAccessor objects. Any
 * other id falls through to the base class.
 */
using System;

internal sealed partial class ListCursor<T> : MemberAccessor, IFactory5, ICollectionLike, IPropertyAccessor
{
	public ElementList3<T> Items;

	public int Index;

	public ListCursor(ElementList3<T> items)
	{
		Attach(this, items);
	}

	/// <summary>
	/// Always restarts at index 0, so attaching a list again rewinds the cursor.
	/// </summary>
	protected static void Attach<TItem>(ListCursor<TItem> cursor, ElementList3<TItem> items)
	{
		cursor.Index = 0;
		cursor.Items = items;
	}

	public static object CastTo<TTarget>(IFactory5 source)
	{
		if (source == null)
		{
			return null;
		}
		return source.__n07a01adac8edd12bf26d538d<TTarget>();
	}

	public object __n07a01adac8edd12bf26d538d<TTarget>()
	{
		// If cpzi accepts T against TTarget, this cursor is returned unchanged; otherwise each
		// name from ctti is copied onto a new ListCursor<TTarget> by reading it here and writing
		// it there.
		if (ValueConverter2.cpzi(typeof(T), typeof(TTarget)))
		{
			return this;
		}
		ListCursor<TTarget> converted = new ListCursor<TTarget>(default(BaseArgs));
		ElementList3<string> names = ReflectionHelper.ctti(this);
		for (int i = 0; i < names.eviz; i++)
		{
			string name = names[i];
			ReflectionHelper.cttf(converted, name, ReflectionHelper.ctte(this, name));
		}
		return converted;
	}

	public bool IsReady()
	{
		return Index < Items.eviz;
	}

	/// <summary>
	/// No bounds check is made here, so callers test IsReady first.
	/// </summary>
	public T NextItem()
	{
		ElementList3<T> items = Items;
		int num = Index;
		// The old index is read before the advance: with Index 2 this returns items[2] and leaves
		// Index at 3.
		Index = num + 1;
		return items[num];
	}

	public override double SetNumberField(string name, int id, double value, bool flag)
	{
		switch (id)
		{
		case 1273207865:
			// The cast truncates toward zero, so a value of 2.9 sets Index to 2.
			Index = (int)value;
			return value;
		default:
			return base.SetNumberField(name, id, value, flag);
		}
	}

	public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
	{
		switch (id)
		{
		case 1273207865:
			Index = ValueConverter2.cpzl(value);
			return value;
		case 630156697:
			Items = (ElementList3<T>)ElementList3<object>.Unwrap<T>((IAttributeMap2)value);
			return value;
		default:
			return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
		}
	}

	public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
		case 407283053:
			return new PropertyAccessor(this, StringTable5.Lookup(-843739819), 407283053);
		case 630156697:
			return Items;
		case 1273207865:
			return Index;
		case 1224901875:
			return new PropertyAccessor(this, StringTable5.Lookup(-844716092), 1224901875);
		default:
			return base.GetField(name, id, flag1, flag2, flag3);
		}
	}

	public override double GetNumberField(string name, int id, bool flag1, bool flag2)
	{
		switch (id)
		{
		case 1273207865:
			return Index;
		default:
			return base.GetNumberField(name, id, flag1, flag2);
		}
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		switch (id)
		{
		case 407283053:
			return IsReady();
		case 1224901875:
			return NextItem();
		default:
			return base.InvokeMethod(name, id, args);
		}
	}

	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-844991597));
		names.Add(StringTable5.Lookup(-844778006));
		base.ListProperties(names);
	}
}
