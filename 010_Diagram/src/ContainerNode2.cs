/*
 * Holds child nodes and a list of child index entries, and writes this node followed by its
 * children. Write first registers the node with the writer through AddEntry, then writes
 * everything between a mow and a matching mox call. That block holds a bracketed list of child
 * keys, a numbered list of the index entries, the entry count, a few fixed pairs and a fixed
 * descriptor block. After WriteEnd, each SectionNode child writes itself, so the children's output
 * always comes after this node's. AddChild stamps the added layout with this node's index key.
 */
using System.Collections;
using System.Text;

internal sealed class ContainerNode2 : SectionNode
{
	/// <summary>
	/// Items may be SectionNodes or any other object. Only SectionNodes are written as nodes of
	/// their own; other objects appear only as text in the key list.
	/// </summary>
	private ArrayList children;
	/// <summary>
	/// Each entry is either an ArrayList of strings, written as a nested group, or a single value
	/// written through its ToString.
	/// </summary>
	private ArrayList childIndexes;

	public ContainerNode2(BlockContext drawing) : base(drawing)
	{
		children = new ArrayList();
		childIndexes = new ArrayList();
	}

	/// <summary>
	/// Returns the live list, so changes a caller makes show up in the next Write.
	/// </summary>
	public ArrayList GetChildIndexes()
	{
		return childIndexes;
	}

	public int GetChildIndexCount()
	{
		return childIndexes.Count;
	}

	public override void Write(StringTableWriter writer)
	{
		writer.AddEntry(this);

		writer.mow();

		StringBuilder ids = new StringBuilder(StringTable.GetString2(-231352439));
		// A SectionNode child gives its index key and any other child gives its own text, each
		// followed by a space, and ']' closes the list. For example, a node child and the integer
		// 5 produce the node's key, a space, "5", a space and then ']'.
		foreach (object child in children)
		{
			if (child is SectionNode)
			{
				SectionNode model = (SectionNode)child;
				ids.Append(model.GetIndexKey());
			}
			else
			{
				ids.Append(child);
			}
			ids.Append(' ');
		}
		ids.Append(']');
		writer.mov(StringTable.GetString2(-231355602), ids.ToString());

		ids = new StringBuilder(StringTable.GetString2(-231352439));
		// Each entry is preceded by its position, so the entries ["a", ("x","y")] give "0 a 1 "
		// followed by the opening string, "x y " and the closing string.
		for (int i = 0; i < childIndexes.Count; i++)
		{
			ids.Append(i);
			ids.Append(' ');
			object element = childIndexes[i];
			if (element is ArrayList)
			{
                ArrayList list = (ArrayList)element;
                ids.Append(StringTable.GetString2(-231352439));
				// The foreach casts every item to string, so a nested list that holds anything
				// other than strings throws InvalidCastException here.
				foreach (string str in list)
				{
					ids.Append(str);
					ids.Append(' ');
				}
				ids.Append(StringTable.GetString2(-231343597));
			}
			else
			{
				ids.Append(element);
				ids.Append(' ');
			}
		}
        ids.Append(StringTable.GetString2(-231352446));
		writer.mov(StringTable.GetString2(-231343388), StringTable.GetString2(-231343370) + ids.ToString() + StringTable.GetString2(-231343418));
		// The count written here equals the number of positions in the numbered list above.
		writer.mos(StringTable.GetString2(-231343400), GetChildIndexCount());

		writer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231353843));

		writer.mos(StringTable.GetString2(-231343455));

        // The writer must also be a BinaryWriterBase; otherwise this cast throws.
        WriteDescriptor((BinaryWriterBase)writer);
        writer.mox();
        writer.WriteEnd();
        // This runs after WriteEnd, so each child's output follows this node's own block.
        this.WriteChildren(writer);
    }

	/// <summary>
	/// Non-SectionNode children are skipped, because they have no Write of their own.
	/// </summary>
	private void WriteChildren(StringTableWriter writer)
	{
		foreach (object child in children)
		{
			if (child is SectionNode)
			{
				SectionNode id = (SectionNode)child;
				id.Write(writer);
			}
		}
	}

    private static void WriteDescriptor(BinaryWriterBase stream)
    {
        stream.mow();
        stream.mov(StringTable.GetString2(-231354655), StringTable.GetString2(-231358289));
        stream.mov(StringTable.GetString2(-231358275), StringTable.GetString2(-231343440));
        stream.mov(StringTable.GetString2(-231343477), StringTable.GetString2(-231343463));
        stream.mov(StringTable.GetString2(-231343763), StringTable.GetString2(-231343463));
        stream.mov(StringTable.GetString2(-231343773), StringTable.GetString2(-231343757));
        stream.mov(StringTable.GetString2(-231343801), StringTable.GetString2(-231343757));
        stream.mov(StringTable.GetString2(-231343786), StringTable.GetString2(-231343463));
        stream.mov(StringTable.GetString2(-231343829), StringTable.GetString2(-231343819));
        stream.mov(StringTable.GetString2(-231343863), StringTable.GetString2(-231343463));
        stream.mov(StringTable.GetString2(-231343848), StringTable.GetString2(-231343463));
        stream.mov(StringTable.GetString2(-231358330), StringTable.GetString2(-231343463));
        stream.mov(StringTable.GetString2(-231358287), StringTable.GetString2(-231343463));
        stream.mox();
    }

	/// <summary>
	/// The layout gets this node's key before it is added. The return value is its position in
	/// children, as ArrayList.Add reports it.
	/// </summary>
	public int AddChild(ElementNode layout)
	{
		layout.SetValue(GetIndexKey()); // Used as the id of the given layout.
		return children.Add(layout);
	}

	public System.Collections.ArrayList GetChildren()
	{
		return children;
	}
}
