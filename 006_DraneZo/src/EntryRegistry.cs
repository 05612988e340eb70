using System.Collections.Generic;

/// <summary>
/// Element attributes collection.
/// </summary>
internal sealed partial class EntryRegistry : IVisitor4
{
	private Dictionary<string, ListNode> entries = new Dictionary<string, ListNode>();

	public EntryRegistry()
	{
	}

	/// <summary>
	/// Append an attribute to the collection. Duplicate attributes are not allowed.
	/// </summary>
	public void AddEntry(ListNode element)
	{
		// Keyed by the element name; adding a second element with the same name throws.
		entries.Add(element.GetName(), element);
	}

	/// <summary>
	/// Gets collection of attributes.
	/// </summary>
	public ICursor2<ListNode> EnumerateEntries()
	{
		// The cursor gets a snapshot, so later additions do not affect an enumeration already
		// started.
		List<ListNode> items = new List<ListNode>();
		foreach (var property in entries.Values)
		{
			items.Add(property);
		}
		return new ListCursor3<ListNode>(items);
	}

	/// <summary>
	/// Gets attribute by name.
	/// </summary>
	public ListNode FindByName(string name)
	{
		// An unknown name throws rather than returning null.
		return entries[name];
	}

	/// <summary>
	/// Gets attribute by type.
	/// </summary>
	public ListNode FindByType(System.Type type)
	{
		// Looks up by the type's full name, which must match the name the element was added under.
		return FindByName(type.FullName);
	}

	public void Visit(ITextEmitter emitter)
	{
		var attributes = new RecordTable();
		string tagName = StringDecoder2.GetString(1579530761);

		emitter.OnElementStart(string.Empty, tagName, tagName, attributes);
		var enumerator = EnumerateEntries();
		while (enumerator.MoveNext())
			enumerator.Next().Visit(emitter);
		emitter.OnProcessingInstruction(string.Empty, tagName, tagName);
	}

	public void Save(System.IO.Stream stream)
	{
		WriteTo(this, stream);
	}
}
