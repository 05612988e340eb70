/*
 * A node in a singly linked chain that carries styling properties. Five reserved keys are routed
 * into named fields, and every other key is kept as an ordered declaration; ToHashtable and
 * WriteTo flatten both back out. NextSibling points forward and Parent points to the preceding
 * node. Cache is cleared on relinking, on Reset and on a Format change. Merged regions are
 * collected as deduplicated children, and the last three methods summarize their extents.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal class HtmlNode
{
	/// <summary>
	/// Declarations keep insertion order and may repeat a label: FindProperty returns the first
	/// match, while ToHashtable keeps the last.
	/// </summary>
	internal ListItemSequence Properties = new ListItemSequence();

	internal HtmlNode NextSibling;

	internal Hashtable CustomTable;

	internal string Name;

	internal string[] Items;

	internal bool IsModified;

	internal AlignmentRule Extension;

	private Style nodeStyle;

	internal Cell Cell;

	internal MergedRegion Value;

	internal bool IsVisible;

	internal int Index;

	internal List<MergedRegion> Children;

	private Hashtable childSet;

	internal bool IsLocked;

	internal ElementKind DataType;

	internal string Title;

	internal string Description;

	internal string Format;

	internal string Prefix;

	internal string Suffix;

	internal bool IsDirty;

	internal ContentKind2 Owner;

	/// <summary>
	/// Set by AppendSibling and RemoveNextSibling to the node whose NextSibling this is.
	/// </summary>
	internal HtmlNode Parent;

	internal ParseState Cache;

	internal HtmlNode()
	{
	}

	internal HtmlNode(ContentKind2 owner, ElementKind dataType, string name)
	{
		Owner = owner;
		DataType = dataType;
		Name = name;
	}

	internal Hashtable GetOrCreateCustomTable()
	{
		if (CustomTable == null)
		{
			CustomTable = new Hashtable();
		}
		return CustomTable;
	}

	/// <summary>
	/// Overwrites NextSibling and leaves node's own NextSibling untouched. It clears node's Cache
	/// because node now has a different predecessor.
	/// </summary>
	internal void AppendSibling(HtmlNode node)
	{
		NextSibling = node;
		node.Parent = this;
		node.Cache = null;
	}

	/// <summary>
	/// NextSibling must be non-null. A then B then C becomes A then C, with C's Parent set to A,
	/// and B is fully detached.
	/// </summary>
	internal void RemoveNextSibling()
	{
		HtmlNode removed = NextSibling;
		NextSibling = NextSibling.NextSibling;
		if (NextSibling != null)
		{
			NextSibling.Parent = this;
			NextSibling.Cache = null;
		}
		removed.Parent = null;
		removed.NextSibling = null;
		removed.Cache = null;
	}

	internal Style GetStyle()
	{
		return nodeStyle;
	}

	/// <summary>
	/// Keeps the Extension's style in step with this node's style.
	/// </summary>
	internal void SetStyle(Style style)
	{
		nodeStyle = style;
		if (Extension != null)
		{
			Extension.Style = style;
		}
	}

	internal List<MergedRegion> GetOrCreateChildren()
	{
		if (Children == null)
		{
			Children = new List<MergedRegion>();
		}
		return Children;
	}

	internal MergedRegion GetLastChild()
	{
		if (Children == null || Children.Count == 0)
		{
			return null;
		}
		return Children[Children.Count - 1];
	}

	internal bool IsSupported()
	{
		return true;
	}

	/// <summary>
	/// BlockStart and BlockEnd kinds get the BlockMarker subclass; every other kind gets a plain
	/// node.
	/// </summary>
	internal static HtmlNode Create(ContentKind2 owner, ElementKind dataType, string name)
	{
		if (dataType == ElementKind.BlockStart || dataType == ElementKind.BlockEnd)
		{
			return new BlockMarker(owner, dataType, name);
		}
		return new HtmlNode(owner, dataType, name);
	}

	internal void SetDataType(ElementKind dataType, string name)
	{
		DataType = dataType;
		Name = name;
	}

	internal void SetDataTypeFromName(string name)
	{
		DataType = MimeLookup.nsz(name);
		Name = name;
	}

	/// <summary>
	/// Clears only the declarations and the five named fields; Name, DataType, links, children,
	/// style and Extension are kept.
	/// </summary>
	internal void Reset()
	{
		Properties.Clear();
		Description = null;
		Title = (Format = null);
		Suffix = (Prefix = null);
		IsModified = false;
		Cache = null;
	}

	internal string FindProperty(string label)
	{
		foreach (CssDeclaration item in Properties)
		{
			if (item.Label() == label)
			{
				return item.Tag();
			}
		}
		return null;
	}

	/// <summary>
	/// Marks the node as modified even for reserved keys, and only Format also clears Cache.
	/// Unreserved keys are appended, so setting the same key twice leaves two declarations.
	/// </summary>
	public void SetProperty(string key, string value)
	{
		IsModified = true;
		if (key == StringTable.xjd(-301208447))
		{
			Description = value;
			return;
		}
		if (key == StringTable.xjd(-301241661))
		{
			Format = value;
			Cache = null;
			return;
		}
		if (key == StringTable.xjd(-301379500))
		{
			Title = value;
			return;
		}
		if (key == StringTable.xjd(-301208695))
		{
			Prefix = value;
			return;
		}
		if (key == StringTable.xjd(-301208699))
		{
			Suffix = value;
			return;
		}
		CssDeclaration item = new CssDeclaration(key, value);
		Properties.Add(item);
	}

	/// <summary>
	/// Copies name, kind, named fields, the modified flag and the declarations. Links, Cache,
	/// style, Extension and children are not carried over.
	/// </summary>
	internal HtmlNode Clone()
	{
		HtmlNode clone = Create(Owner, DataType, Name);
		clone.Owner = Owner;
		clone.Name = Name;
		clone.Title = Title;
		clone.Description = Description;
		clone.Format = Format;
		clone.Prefix = Prefix;
		clone.Suffix = Suffix;
		clone.IsModified = IsModified;
		foreach (CssDeclaration item in Properties)
		{
			clone.Properties.Add(item);
		}
		return clone;
	}

	internal Hashtable ToHashtable()
	{
		Hashtable hashtable = new Hashtable();
		// Declarations are added first, so a non-null named field overrides a declaration that has
		// the same label.
		foreach (CssDeclaration item in Properties)
		{
			hashtable[item.Label()] = item.Tag();
		}
		if (Description != null)
		{
			hashtable[StringTable.xjd(-301208447)] = Description;
		}
		if (Title != null)
		{
			hashtable[StringTable.xjd(-301379500)] = Title;
		}
		if (Format != null)
		{
			hashtable[StringTable.xjd(-301241661)] = Format;
		}
		if (Prefix != null)
		{
			hashtable[StringTable.xjd(-301208695)] = Prefix;
		}
		if (Suffix != null)
		{
			hashtable[StringTable.xjd(-301208699)] = Suffix;
		}
		return hashtable;
	}

	private void AppendEntry(StringBuilder builder, string key, string value)
	{
		if (value != null)
		{
			builder.Append(key);
			builder.Append(StringTable.xjd(-301257183));
			builder.Append(value);
			builder.Append(StringTable.xjd(-301210051));
		}
	}

	internal void WriteTo(StringBuilder builder)
	{
		// Named fields come first in a fixed order, with nulls skipped, followed by all
		// declarations using their own separator pair.
		AppendEntry(builder, StringTable.xjd(-301208447), Description);
		AppendEntry(builder, StringTable.xjd(-301379500), Title);
		AppendEntry(builder, StringTable.xjd(-301241661), Format);
		AppendEntry(builder, StringTable.xjd(-301208695), Prefix);
		AppendEntry(builder, StringTable.xjd(-301208699), Suffix);
		foreach (CssDeclaration item in Properties)
		{
			builder.Append(item.Label());
			builder.Append(StringTable.xjd(-301382532));
			builder.Append(item.Tag());
			builder.Append(StringTable.xjd(-301208592));
		}
	}

	internal AlignmentRule GetOrCreateExtension()
	{
		if (Extension == null)
		{
			Extension = new AlignmentRule(this);
		}
		return Extension;
	}

	internal void SetExtension(AlignmentRule extension)
	{
		Extension = extension;
	}

	internal bool HasExtension()
	{
		if (Extension != null)
		{
			return Extension.HasContent();
		}
		return false;
	}

	internal virtual void OnBeforeWrite()
	{
	}

	internal virtual void OnAfterWrite()
	{
	}

	internal virtual void OnWriteStart()
	{
	}

	internal virtual void OnWriteEnd()
	{
	}

	internal virtual void Write(HtmlWorkbookLoader loader)
	{
		// Runs the four hooks in this fixed order; the base versions do nothing.
		OnWriteStart();
		OnAfterWrite();
		OnWriteEnd();
		OnBeforeWrite();
	}

	/// <summary>
	/// childSet rejects a region that was already added, judged by its Equals and GetHashCode,
	/// while Children keeps insertion order.
	/// </summary>
	internal void AddChild(MergedRegion region)
	{
		if (childSet == null)
		{
			childSet = new Hashtable();
		}
		if (!childSet.ContainsKey(region))
		{
			childSet[region] = region;
			GetOrCreateChildren().Add(region);
		}
	}

	/// <summary>
	/// Returns 0 when there are no children, and never returns less than 0.
	/// </summary>
	internal int GetMaxChildValue()
	{
		if (Children == null)
		{
			return 0;
		}
		int max = 0;
		foreach (MergedRegion item in Children)
		{
			if (item.rwu() > max)
			{
				max = item.rwu();
			}
		}
		return max;
	}

	/// <summary>
	/// Returns -1 only when the list was never created.
	/// </summary>
	internal int GetFirstChildIndex()
	{
		if (Children == null)
		{
			return -1;
		}
		return Children[0].rwr();
	}

	internal int GetTotalExtent()
	{
		if (Children == null)
		{
			return 0;
		}
		int max = 0;
		foreach (MergedRegion item in Children)
		{
			int extent = 0;
			// For each child: rwr plus rwv when rwv exceeds rwr, otherwise rwr plus rwt. For
			// example, rwr 3 and rwv 5 give 8, and rwr 3, rwv 2 and rwt 4 give 7. The method
			// returns the largest of these, or 0.
			extent = ((item.rwv() <= item.rwr()) ? (item.rwr() + item.rwt()) : (item.rwv() + item.rwr()));
			if (extent > max)
			{
				max = extent;
			}
		}
		return max;
	}
}
