internal sealed partial class EntryCollection2 : ISaqHandler 
{
	/// <summary>
	/// Entries are keyed by each item's GetName result.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, NamedItem2>  entries;

	public EntryCollection2()
		
	{
		entries  = new System.Collections.Generic.Dictionary<string, NamedItem2> ();
	}

	public  void  Add(NamedItem2  a)
	{
		// Dictionary.Add throws on a duplicate name, so each name can be added only once.
		entries.Add(a.GetName(), a);
	}

	public  IValueCell<NamedItem2>  ToList()
	{
		System.Collections.Generic.List<NamedItem2>  a = new System.Collections.Generic.List<NamedItem2> ();

		foreach(NamedItem2  b in entries.Values)
		{
			a.Add(b);
		}

		return new ListIterator<NamedItem2>(a);
	}

	public  NamedItem2  GetByName(string  a)
	{
		// An unknown name throws KeyNotFoundException rather than returning null.
		return entries[a];
	}

	public  NamedItem2  GetByType(System.Type  a)
	{
		// Lookup by type relies on items being named with the type's full name.
		return GetByName(a.FullName);
	}

	public void Handle(IWriter  a)
	{
		ItemList2  a2 = new ItemList2();

		string  a3 = StringTable5.Lookup(-843583480);

		// All entries are written between one start and end element pair that share the same name.
		a.WriteStart(string.Empty, a3, a3, a2);

		IValueCell<NamedItem2>  b = ToList();

		while(b.HasValue())
		{
			b.GetValue().Handle(a);
		}

		a.WriteEnd(string.Empty, a3, a3);
	}

	public void Save(System.IO.Stream  a)
	{
		WriteTo(this, a);
	}
}
