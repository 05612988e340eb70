/*
 * Collects a node's direct element and text children, in document order.
 */
using System;
using System.Xml;
using System.Collections.Generic;

#region Class XmlNodeHelper

/// <summary>
/// Xml Helper than provides reading utilities.
/// </summary>
internal static class XmlNodeHelper
{
	public static List<XmlNode> CollectContentNodes(XmlNode node)
	{
		if (node == null)
		{
			throw new ArgumentNullException("node");
		}

		List<XmlNode> bits = new List<XmlNode>();
		foreach (XmlNode child in node.ChildNodes)
		{
			// Other node types, such as comments, whitespace and CDATA, are skipped, and deeper
			// descendants are never visited.
			switch (child.NodeType)
			{
				case XmlNodeType.Element:
				case XmlNodeType.Text:
					bits.Add(child);
					break;
			}
		}
		return bits;
	}

}

#endregion // Class XmlNodeHelper
