/*
 * Converts a single named value to and from an XML element. ToXml writes the value either as an
 * attribute, when it matches the shared regex and suppression is off, or as inner text with a
 * marker substring removed. LoadFromXml reads text content first, then that attribute, and
 * otherwise stores an empty value. MatchesXml decides which element shapes count as this node and
 * recurses into a matching child. CanAdd refuses every entry while the current name is the
 * header's primary name, and under the secondary name it allows only the default entry.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed class XmlTextNode : XmlBinding, IStylable, IConfigurable, IXmlNodeAccess
{
	private bool suppressed;
	private static readonly Regex valuePattern = new Regex(StringTable5.Lookup(-844225668));
	public override XmlNode ToXml()
	{
		// Serialising needs a current entry, and the empty sentinel counts as none.
		if (Current() == AttributeEntry.GetEmpty()) {
			throw new InvalidOperationException(StringTable5.Lookup(-844225036));
		}
		// The outer element is what gets returned, while the content goes onto whatever AppendTo
		// returns, which may be a different element.
		XmlElement xmlElement = XmlBinding.GetDocument().CreateElement(Current().GetPrefix(), Current().GetLocalName(), Current().GetNamespaceUri());
		XmlElement xmlElement2 = AppendTo(xmlElement);
		if (IsPatternValue()) {
			XmlAttribute xmlAttribute = XmlBinding.GetDocument().CreateAttribute(Header().GetPrefix(), StringTable5.Lookup(-844225716), Header().GetNamespaceUri());
			xmlAttribute.Value = Current().GetValue().ToString();
			xmlElement2.Attributes.Append(xmlAttribute);
		} else {
			string text = XmlBinding.FormatValue(Current().GetValue());
			if (text.Contains(StringTable5.Lookup(-844736133))) {
				text = text.Replace(StringTable5.Lookup(-844736133), string.Empty);
			}
			xmlElement2.InnerText = text;
		}
		return xmlElement;
	}
	public override void LoadFromXml(XmlNode node)
	{
		if (!MatchesXml(node)) {
			throw new ArgumentException(StringTable5.Lookup(-844225657));
		}
		// The content is read from the node that ReadFromNode picks, but the entry's prefix, local
		// name and namespace always come from the outer node.
		XmlNode xmlNode = ReadFromNode(node);
		if (xmlNode.HasChildNodes) {
			SetCurrent(new AttributeEntry(node.Prefix, node.LocalName, node.NamespaceURI, xmlNode.InnerText));
			return;
		}
		if (xmlNode.Attributes != null && xmlNode.Attributes[Header().GetPrefix() + StringTable5.Lookup(-844225640)] != null) {
			XmlAttribute xmlAttribute = xmlNode.Attributes[Header().GetPrefix() + StringTable5.Lookup(-844225640)];
			if (xmlAttribute == null) {
				throw new ArgumentException(StringTable5.Lookup(-844224731));
			}
			SetCurrent(new AttributeEntry(node.Prefix, node.LocalName, node.NamespaceURI, xmlAttribute.Value));
			return;
		}
		SetCurrent(new AttributeEntry(node.Prefix, node.LocalName, node.NamespaceURI, string.Empty));
	}
	public override bool MatchesXml(XmlNode node)
	{
		if (node == null) {
			return false;
		}
		if (HasMatchingChild(node)) {
			// Once a matching child exists, only the child found under the header-prefixed name
			// decides the result, and a null child yields false.
			return MatchesXml(XmlBinding.FindChild(node.FirstChild, Header().GetPrefix() + StringTable5.Lookup(-844224914)));
		}
		if (node.NodeType == XmlNodeType.Element && node.HasChildNodes && node.FirstChild.NodeType == XmlNodeType.Text) {
			return true;
		}
		if (node.NodeType == XmlNodeType.Element && !node.HasChildNodes && node.Attributes != null && node.Attributes[Header().GetPrefix() + StringTable5.Lookup(-844225640)] != null) {
			return true;
		}
		// An empty element is accepted only when it has no attributes at all.
		if (node.NodeType == XmlNodeType.Element && node.InnerXml == string.Empty) {
			if (node.Attributes == null || node.Attributes.Count == 0) {
				return true;
			}
		}
		return false;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override MatchResult2 Footer()
	{
		return MatchResult2.NEW_LINE;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public bool IsPatternValue()
	{
		// Suppression forces text output even when the value matches the pattern.
		if (suppressed) {
			return false;
		}
		return valuePattern.IsMatch(Current().GetValue().ToString());
	}
	protected override bool CanAdd(AttributeEntry entry)
	{
		string name = Current().GetName();
		if (name == Header().GetPrimaryName()) {
			return false;
		}
		if (Current().GetName() == Header().GetSecondaryName()) {
			if (entry != AttributeEntry.GetDefault()) {
				return false;
			}
		}
		return true;
	}
	public bool IsSuppressed()
	{
		return suppressed;
	}
	public void SetSuppressed(bool value)
	{
		suppressed = value;
	}
}
