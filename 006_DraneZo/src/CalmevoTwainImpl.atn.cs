/*
 * Writes a tree of ItemDescriptor4 nodes as XML through the SafeXmlWriter given to SetOutput.
 * WriteNodeTree calls WriteNode and recurses into the owner's BuildLinkEntries only when WriteNode
 * returns true, which means it opened an element. It then closes that element in a finally block.
 * With suppressEmpty false, a node with a value becomes a leaf, and a node with neither entries
 * nor children is skipped. With suppressEmpty true, the value is written as text inside the opened
 * element, after the attributes.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;

internal sealed class ReportWriter
{
	private SafeXmlWriter writer;

	private bool suppressEmpty;

	private Stack<XmlElement> elementStack = new Stack<XmlElement>();

	public bool IsSuppressEmpty()
	{
		return suppressEmpty;
	}

	public void SetSuppressEmpty(bool value)
	{
		suppressEmpty = value;
	}

	public SafeXmlWriter GetOutput()
	{
		return writer;
	}

	public void SetOutput(SafeXmlWriter value)
	{
		writer = value;
	}

	private XmlElement GetCurrentElement()
	{
		if (elementStack.Count <= 0)
		{
			return null;
		}
		return elementStack.Peek();
	}

	internal bool WriteNode(ItemDescriptor4 node)
	{
		if (node == null || node.GetOwner() == null && node.GetValue() == null)
		{
			return false;
		}
		// Leaf path: the value is written whole, and false is returned so that WriteNodeTree opens
		// no scope it would have to close.
		if (!suppressEmpty && node.GetValue() != null)
		{
			if (node.GetKey().Length == 0)
			{
				writer.WriteString(node.GetValue());
			}
			else
			{
				writer.WriteElementString(node.ReadLabel(), node.GetKey(), node.ReadScope(), node.GetKey() == StringDecoder2.DecodeString(1580671787) ? node.GetValue() : string.Format(StringDecoder2.DecodeString(1580698573), node.GetValue()));
			}
			return false;
		}
		IResources owner = node.GetOwner();
		ItemDescriptor2[] entries = owner != null ? owner.BuildEntries() : new ItemDescriptor2[0];
		if (!suppressEmpty)
		{
			// Only a non-null owner gets here, since a node without an owner must have a value and
			// has already returned above.
			if (entries.Length == 0 && owner.BuildLinkEntries().Length == 0)
			{
				return false;
			}
		}
		// This applies to one label/key pair whose first entry has a particular title and a marker
		// in its description. The description is split on tabs, each text run becomes its own
		// element and each tab emits a separate element, so 'a<tab>b' yields three elements.
		if (node.GetKey() == StringDecoder2.DecodeString(1580719090) && node.ReadLabel() == StringDecoder2.DecodeString(1580719115) && entries.Length > 0 && entries[0].Description() != null && entries[0].Title() == StringDecoder2.DecodeString(1580663252) && entries[0].Description().Contains(StringDecoder2.DecodeString(1580709212)))
		{
			StringBuilder builder = new StringBuilder();
			string text = entries[0].Description();
			for (int i = 0; i < text.Length; i++)
			{
				char character = text[i];
				if (character != '\t')
				{
					builder.Append(character);
				}
				else
				{
					if (builder.Length > 0)
					{
						writer.WriteElementString(node.ReadLabel(), node.GetKey(), node.ReadScope(), builder.ToString());
						builder.Length = 0;
						builder.Capacity = 0;
					}
					writer.WriteElementString(StringDecoder2.DecodeString(1580719115), StringDecoder2.DecodeString(1580671747), DocumentNamespaces.GetInstance().GetNamespaceUri(), null);
				}
			}
			if (builder.Length > 0)
			{
				writer.WriteElementString(node.ReadLabel(), node.GetKey(), node.ReadScope(), builder.ToString());
			}
			return false;
		}
		writer.StartElement(node.ReadLabel(), node.GetKey(), node.ReadScope());
		string content = string.Empty;
		// Attributes are deduplicated by category plus title, and the first one is kept. Entries
		// with the special title supply the element text instead, and the last such entry wins.
		List<string> written = new List<string>();
		foreach (ItemDescriptor2 entry in entries)
		{
			if (entry.Description() != null && !written.Contains(entry.Category() + StringDecoder2.DecodeString(1580704052) + entry.Title()))
			{
				if (entry.Title() == StringDecoder2.DecodeString(1580663252))
				{
					content = entry.Description();
				}
				else
				{
					if (!string.IsNullOrEmpty(entry.Category()))
					{
						writer.WriteAttributeString(entry.Category(), entry.Title(), entry.Creator(), entry.Description());
					}
					else
					{
						writer.WriteAttributeString(entry.Title(), entry.Description());
					}
					written.Add(entry.Category() + StringDecoder2.DecodeString(1580704052) + entry.Title());
				}
			}
		}
		if (suppressEmpty && node.GetValue() != null)
		{
			writer.WriteString(node.GetValue());
		}
		else if (!string.IsNullOrEmpty(content))
		{
			writer.WriteString(content);
		}
		return true;
	}

	internal void FinishDocument()
	{
		writer.EndElement();
	}

	internal void WriteNodeTree(ItemDescriptor4 node)
	{
		if (!WriteNode(node))
		{
			return;
		}
		try
		{
			IResources owner = node.GetOwner();
			ItemDescriptor4[] children = owner != null ? owner.BuildLinkEntries() : new ItemDescriptor4[0];
			for (int i = 0; i < children.Length; i++)
			{
				WriteNodeTree(children[i]);
			}
		}
		finally
		{
			FinishDocument();
		}
	}
}
