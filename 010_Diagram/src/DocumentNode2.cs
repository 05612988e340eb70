/*
 * Holds one node of a document model: a category and kind code, a name, five dedicated text
 * fields, a free list of name/value attributes, and singly linked next and parent pointers.
 * SetAttribute routes five fixed keys into the dedicated fields and appends every other key to the
 * list, and ToHashtable and AppendTo read both back out. Create returns a NamedSheetItem for page
 * sheet and style sheet kinds, and Clone builds its copy through Create. Write calls the four
 * virtual write hooks in a fixed order, and subclasses fill those hooks in.
 */
using System.Collections;
using System.Text;

class DocumentNode2
{
	internal RecordKind2 category;
	internal AttributeCollection attributes;
	/// <summary>
	/// Set only by SetNextNode and UnlinkNext on the preceding node, so it points to the node whose
	/// nextNode is this one, not to a container.
	/// </summary>
	internal DocumentNode2 parentNode;
	internal DocumentNode2 nextNode;
	internal Hashtable extraData;
	internal string name;
	internal ElementKind2 typeCode;
	internal string label;
	internal string text;
	internal string description;
	internal string[] tags;
	internal string group;
	internal string formula;
	internal bool isModified;
	internal StyleDefinition extension;
	/// <summary>
	/// SetStyle also pushes a new value into extension when one exists at that moment.
	/// </summary>
	private Aspose.Diagram.Style style;

	internal DocumentNode2()
	{
		category = RecordKind2.None;
		typeCode = ElementKind2.None;
		attributes = new AttributeCollection();
	}

	internal DocumentNode2(RecordKind2 category, ElementKind2 typeCode, string name)
	{
		this.category = category;
		this.typeCode = typeCode;
		this.name = name;
		attributes = new AttributeCollection();
	}

	/// <summary>
	/// Creates the table on first call, so nodes that never use extra data carry none.
	/// </summary>
	internal Hashtable GetExtraData()
	{
		if (extraData == null)
		{
			extraData = new Hashtable();
		}
		return extraData;
	}

	/// <summary>
	/// Replaces nextNode outright and points the new node's parentNode back here; node must not be
	/// null.
	/// </summary>
	internal void SetNextNode(DocumentNode2 node)
	{
		nextNode = node;
		node.parentNode = this;
	}

	/// <summary>
	/// Removes the immediate successor and splices the one after it in, fixing that node's
	/// parentNode. nextNode must be non-null. Example: A→B→C becomes A→C, and B is left with no
	/// parent and no next.
	/// </summary>
	internal void UnlinkNext()
	{
		DocumentNode2 node = nextNode;
		nextNode = nextNode.nextNode;
		if (nextNode != null)
		{
			nextNode.parentNode = this;
		}
		node.parentNode = null;
		node.nextNode = null;
	}

	internal Aspose.Diagram.Style GetStyle()
	{
		return style;
	}

	internal void SetStyle(Aspose.Diagram.Style style)
	{
		this.style = style;
		if (extension != null)
		{
			extension.Style = style;
		}
	}

	internal bool CanSerialize()
	{
		return true;
	}

	internal static DocumentNode2 Create(RecordKind2 category, ElementKind2 typeCode, string name)
	{
		ElementKind2 kind = typeCode;
		if (kind == ElementKind2.PageSheet || kind == ElementKind2.StyleSheet)
		{
			return new NamedSheetItem(category, typeCode, name);
		}
		return new DocumentNode2(category, typeCode, name);
	}

	internal void SetTypeAndName(ElementKind2 typeCode, string name)
	{
		this.typeCode = typeCode;
		this.name = name;
	}

	/// <summary>
	/// Derives typeCode from the name through MarkupTokens, while SetTypeAndName takes both values
	/// as given.
	/// </summary>
	internal void SetName(string name)
	{
		typeCode = MarkupTokens.GetKind(name);
		this.name = name;
	}

	/// <summary>
	/// Clears the attribute list, the five text fields and the modified flag, but keeps name, kind,
	/// category, tags, links, extension and style.
	/// </summary>
	internal void Reset()
	{
		attributes.Clear();
		text = null;
		description = (label = null);
		group = (formula = null);
		isModified = false;
	}

	/// <summary>
	/// Searches only the attribute list, so keys that SetAttribute routes to dedicated fields are
	/// never found here. With duplicate keys the first entry added wins.
	/// </summary>
	internal string GetAttribute(string key)
	{
		foreach (PropertyEntry entry in attributes)
		{
			if (entry.GetName() == key)
			{
				return entry.GetValue();
			}
		}
		return null;
	}

	public void SetAttribute(string key, string value)
	{
		// Any call marks the node modified, even when the value is unchanged.
		isModified = true;
		if (key == StringTable.GetString2(-231430618))
		{
			text = value;
		}
		else if (key == StringTable.GetString2(-231471647))
		{
			description = value;
		}
		else if (key == StringTable.GetString2(-231419561))
		{
			label = value;
		}
		else if (key == StringTable.GetString2(-231430631))
		{
			group = value;
		}
		else if (key == StringTable.GetString2(-231430419))
		{
			formula = value;
		}
		else
		{
			// No deduplication: setting the same key twice appends two entries.
			PropertyEntry entry = new PropertyEntry(key, value);
			attributes.Add(entry);
		}
	}

	/// <summary>
	/// Create already sets category, kind and name. The copy starts unlinked, without tags, extra
	/// data, extension or style.
	/// </summary>
	internal DocumentNode2 Clone()
	{
		DocumentNode2 copy = Create(category, typeCode, name);
		copy.category = category;
		copy.name = name;
		copy.label = label;
		copy.text = text;
		copy.description = description;
		copy.group = group;
		copy.formula = formula;
		copy.isModified = isModified;
		foreach (PropertyEntry item in attributes)
		{
			copy.attributes.Add(item);
		}
		return copy;
	}

	/// <summary>
	/// Attributes go in first so that a non-null dedicated field with the same key overwrites the
	/// list entry. Null fields are left out.
	/// </summary>
	internal Hashtable ToHashtable()
	{
		Hashtable hashtable = new Hashtable();
		foreach (PropertyEntry item in attributes)
		{
			hashtable[item.GetName()] = item.GetValue();
		}
		if (text != null)
		{
			hashtable[StringTable.GetString2(-231430618)] = text;
		}
		if (label != null)
		{
			hashtable[StringTable.GetString2(-231419561)] = label;
		}
		if (description != null)
		{
			hashtable[StringTable.GetString2(-231471647)] = description;
		}
		if (group != null)
		{
			hashtable[StringTable.GetString2(-231430631)] = group;
		}
		if (formula != null)
		{
			hashtable[StringTable.GetString2(-231430419)] = formula;
		}
		return hashtable;
	}

	/// <summary>
	/// Writes the key, a separator, the value and a terminator, or nothing at all when the value is
	/// null.
	/// </summary>
	private void AppendPair(StringBuilder builder, string key, string value)
	{
		if (value != null)
		{
			builder.Append(key);
			builder.Append(StringTable.GetString2(-231471627));
			builder.Append(value);
			builder.Append(StringTable.GetString2(-231471666));
		}
	}

	/// <summary>
	/// The dedicated fields come first, in fixed order, with one separator pair. List attributes
	/// follow with a different separator pair and are written even when their value is null.
	/// </summary>
	internal void AppendTo(StringBuilder builder)
	{
		this.AppendPair(builder, StringTable.GetString2(-231430618), text);
		this.AppendPair(builder, StringTable.GetString2(-231419561), label);
		this.AppendPair(builder, StringTable.GetString2(-231471647), description);
		this.AppendPair(builder, StringTable.GetString2(-231430631), group);
		this.AppendPair(builder, StringTable.GetString2(-231430419), formula);
		foreach (PropertyEntry item in attributes)
		{
			builder.Append(item.GetName());
			builder.Append(StringTable.GetString2(-231471673));
			builder.Append(item.GetValue());
			builder.Append(StringTable.GetString2(-231448660));
		}
	}

	internal StyleDefinition GetExtension()
	{
		if (extension == null)
		{
			extension = new StyleDefinition(this);
		}
		return extension;
	}

	internal void SetExtension(StyleDefinition value)
	{
		extension = value;
	}

	/// <summary>
	/// True only when an extension exists and reports data, so an empty extension created by
	/// GetExtension does not count.
	/// </summary>
	internal bool HasExtension()
	{
		return extension != null && extension.HasData();
	}

	internal virtual void WriteFooter()
	{
	}

	internal virtual void WriteBody()
	{
	}

	internal virtual void WriteHeader()
	{
	}

	internal virtual void WriteChildren()
	{
	}

	/// <summary>
	/// Subclasses override the hooks, not this method, so the order header, body, children, footer
	/// holds for all of them.
	/// </summary>
	internal virtual void Write(DiagramLoader loader)
	{
		WriteHeader();
		WriteBody();
		WriteChildren();
		WriteFooter();
	}
}
