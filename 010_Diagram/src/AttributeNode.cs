/*
 * Element node that keeps its attributes in a named collection, separate from its child nodes, and
 * creates that collection only when first needed. The query methods answer null or false without
 * creating it, while SetValue and GetChildCollection create it on first use. Setting XmlText
 * replaces the children with a parsed tree. WriteContent writes the start tag, the attributes, the
 * children and the end tag. CloneNode always copies the attributes and copies the children only
 * when deep is true.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class AttributeNode : TreeNode2
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal NamedItemCollection4 AttributeItems;
	public AttributeNode(TreeNode2 parent) : base(parent, XmlNodeType.Element)
	{
	}

	[SpecialName]
	public override NamedItemCollection4 GetChildCollection()
	{
			// Created on first call, so any caller that goes through this method allocates the
			// collection even when it only reads.
			if (AttributeItems == null)
			{
				AttributeItems = new NamedItemCollection4(this, 8);
			}
			return AttributeItems;
	}

	public bool IsLeaf()
	{
			// Children are reached through LastChild, so a null LastChild means the element has
			// none.
			return LastChild == null;
	}
	public string GetValue(string name)
	{
			// Checking the field first avoids allocating an empty collection just to answer a
			// lookup.
			if (AttributeItems == null)
			{
				return null;
			}
			PropertyNode attribute = GetChildCollection().FindByName(name);
			if (attribute != null)
			{
				return attribute.TextValue;
			}
			return null;
	}
	public string GetValue(string name, string key)
	{
			if (AttributeItems == null)
			{
				return null;
			}
			PropertyNode attribute = GetChildCollection().FindByKey(name, key);
			if (attribute != null)
			{
				return attribute.TextValue;
			}
			return null;
	}
	public bool ContainsKey(string name)
	{
			if (AttributeItems == null)
			{
				return false;
			}
			return !(AttributeItems.FindByName(name) == null);
	}
	public NodeList2 Enumerate(string name)
	{
			return new ElementCollection2(this, name);
	}

	public bool HasAttributes()
	{
			if (AttributeItems == null)
			{
				return false;
			}
			return !(AttributeItems.Count == 0);
	}
	public PropertyNode FindAttribute(string name)
	{
			if (AttributeItems == null)
			{
				return null;
			}
			PropertyNode attribute = GetChildCollection().FindByName(name);
			if (attribute != null)
			{
				return attribute;
			}
			return null;
	}
	public void RemoveAttribute(string name)
	{
			if (AttributeItems == null)
			{
				return;
			}
			// Only the first attribute whose qualified name matches is removed; any later
			// duplicate stays.
			for (int index = 0; index < AttributeItems.Count; ++index)
			{
				if (AttributeItems[index].GetQualifiedName() == name)
				{
					AttributeItems.RemoveAt(index);
					return;
				}
			}
	}
	public void SetValue(string name, string value)
	{
			// An existing attribute is updated in place; otherwise a new one is created with a
			// null constructor argument, named, given the value and added.
			PropertyNode attribute = FindAttribute(name);
			if (attribute == null)
			{
				attribute = new PropertyNode(null);
				attribute.SetQualifiedName(name);
				attribute.TextValue = value;
				GetChildCollection().Add(attribute);
			}
			else
			{
					attribute.TextValue = value;
			}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public override string XmlText
	{
			set
			{
					// Old children are cleared first; the parsed root then becomes LastChild and
					// its own NextSibling, a one-node circular list.
					base.ClearChildren();
					PullParser parser = new PullParser(value, false);
					TreeNode2 root = parser.BuildTree(GetDocument(), false);
					LastChild = root;
					root.NextSibling = root;
			}
			get
			{
					return base.XmlText;
			}
	}

	public override void WriteStart(XmlStreamWriter writer)
	{
			// Writes the children only; WriteContent calls this after the attributes when the
			// element is not a leaf.
			for (TreeNode2 child = GetFirstChild(); child != null; child = child.GetNextSibling())
			{
				child.WriteContent(writer);
			}
	}

	public override void WriteContent(XmlStreamWriter writer)
	{
			writer.StartElement(Prefix, LocalName, null);
			if (HasAttributes())
			{
				NamedItemCollection4 attributes = GetChildCollection();
				for (int index = 0; index < attributes.Count; ++index)
				{
					attributes[index].WriteContent(writer);
				}
			}
			// With no children the element is closed through EndEmptyOrFullElement; otherwise the
			// children are written and EndElement closes it.
			if (IsLeaf())
			{
				writer.EndEmptyOrFullElement();
			}
			else
			{
				WriteStart(writer);
				writer.EndElement();
			}
	}

	public override string ToString()
	{
			return GetQualifiedName();
	}

	public override TreeNode2 CloneNode(bool deep)
	{
			AttributeNode clone = new AttributeNode(Parent);
			clone.Prefix = Prefix;
			clone.LocalName = LocalName;
			clone.TextValue = TextValue;
			clone.PrettyPrint = PrettyPrint;
			// Attribute copies are always deep and are added with AddOwned; child nodes are copied
			// only when deep is true.
			foreach (PropertyNode attribute in GetChildCollection())
			{
				PropertyNode attributeCopy = (PropertyNode)attribute.CloneNode(true);
				clone.GetChildCollection().AddOwned(attributeCopy);
			}
			if (deep)
			{
				for (TreeNode2 child = GetFirstChild(); child != null; child = child.GetNextSibling())
				{
					TreeNode2 childCopy = child.CloneNode(true);
					clone.AppendChild(childCopy);
				}
			}
			return clone;
	}
}
