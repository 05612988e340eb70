/*
 * Walks XML nodes and turns three element names into ConstraintCarrier, ShapeLayer2 or
 * PositionedItem children of the given container. When recursion is on and the child's mode is
 * Expanded, the child visits its element with this reader. Any other element goes to ProcessGroup,
 * which acts on one local name only. It prefers a child whose attribute equals a given value,
 * falls back to a child with a second local name, and processes the chosen node's children into
 * the same container. Nodes that are not elements are ignored.
 */
using System.Xml;

internal sealed class XmlReportReader : XmlNodeProcessor
{
	private readonly bool recurse = true;

	private int depth = 0;

	internal XmlReportReader(bool A_0 = true)
	{
		recurse = A_0;
	}

	public override void ProcessNode(ItemContainer A_0, XmlNode A_1)
	{
		XmlElement xmlElement = A_1 as XmlElement;
		if (xmlElement != null)
		{
			ItemContainer child = null;
			string name = xmlElement.Name;
			if (name == StringDecoder2.GetString(1580238726))
			{
				child = new ConstraintCarrier(xmlElement, A_0, -1);
			}
			else if (name == StringDecoder2.GetString(1580238528))
			{
				child = new ShapeLayer2(xmlElement, A_0, -1);
			}
			else if (name == StringDecoder2.GetString(1580238565))
			{
				child = new PositionedItem(xmlElement, A_0, -1);
			}
			else
			{
				ProcessGroup(A_0, xmlElement);
			}
			if (recurse && child != null && child.GetMode() == NodeFlags2.Expanded)
			{
				child.VisitXml(this, xmlElement);
			}
		}
	}

	private void ProcessGroup(ItemContainer A_0, XmlElement A_1)
	{
		if (A_1.LocalName != StringDecoder2.GetString(1581240372))
		{
			return;
		}
		XmlNode fillGroup = null;
		XmlNode pathNode = null;
		XmlNodeList childNodes = A_1.ChildNodes;
		// If several children match, the last one of each kind wins.
		foreach (XmlNode item in childNodes)
		{
			string localName = item.LocalName;
			if (localName == StringDecoder2.GetString(1581240541))
			{
				string text2 = ((item.Attributes[StringDecoder2.GetString(1581240545)] != null) ? item.Attributes[StringDecoder2.GetString(1581240545)].Value : null);
				if (text2 == StringDecoder2.GetString(1581240566))
				{
					fillGroup = item;
				}
			}
			else if (localName == StringDecoder2.GetString(1581240528))
			{
				pathNode = item;
			}
		}
		XmlElement xmlElement = null;
		if (fillGroup != null)
		{
			xmlElement = (XmlElement)fillGroup;
		}
		else if (pathNode != null)
		{
			xmlElement = (XmlElement)pathNode;
		}
		if (xmlElement == null)
		{
			return;
		}
		XmlNodeList childNodes2 = xmlElement.ChildNodes;
		foreach (XmlNode A_ in childNodes2)
		{
			ProcessNode(A_0, A_);
		}
	}
}
