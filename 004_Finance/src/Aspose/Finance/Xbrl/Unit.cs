using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Inline;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>Represents an XBRL unit containing the scaling or scaling ratio for measuring the quantities reported by <see cref="Fact"/>s.</summary>
	public class Unit
	{
		private Dictionary<String, String> namespaceMap;

		private String id;

		private UnitType type;

		#region Construction
		private List<QualifiedName> measureQualifiedNames;

		private List<QualifiedName> numeratorQualifiedNames;

		private List<QualifiedName> denominatorQualifiedNames;

		/// <summary>Creates a new instance of the Unit</summary>
		/// <param name="type"><see cref="UnitType"/></param>
		public Unit(UnitType type)
		{
			this.type = type;
			// Generates an id so that a new unit can always be referenced by facts.
			id = XbrlNames2.NewLinkId();
		}

		/// <summary>
		/// A missing or empty id attribute gets a generated id. If both measure and divide children
		/// appear, the type is set by whichever comes last.
		/// </summary>
		internal Unit(Element element, InlineXbrlDocument document)
		{
			namespaceMap = document.GetNamespaceDeclarations();
			foreach (Attr attribute in element.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.fmp(1901571084)))
				{
					id = attribute.Value;

				}
			}
			if (String.IsNullOrEmpty(id))
			{
				id = XbrlNames2.NewLinkId();
			}
			foreach (Element childElement in element.ChildElements)
			{
				if (childElement.LocalName.Equals(StringTable2.fmp(1901502019)))
				{
					//measure
					type = Xbrl.UnitType.Measure;

					//measures
					MeasureQualifiedNames.Add(new QualifiedName(childElement, childElement.TextContent, namespaceMap));

					//divide
				}
				else if (childElement.LocalName.Equals(StringTable2.fmp(1901502065)))
				{
					type = Xbrl.UnitType.Divide;

					ParseDivide(childElement);
				}
			}
		}

		/// <summary>
		/// namespaceMap is the document's own declarations dictionary, so the Add calls in the
		/// divide parsing write back into the document.
		/// </summary>
		internal Unit(XmlNode node, InlineXbrlDocument document)
		{
			namespaceMap = document.GetNamespaceDeclarations();

			String idValue = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901571084));

			if (!XbrlNames2.IsEmpty(idValue))
			{
				id = idValue;
			}
			else
			{
				id = XbrlNames2.NewLinkId();
			}

			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901502019)))
				{
					//measure
					type = Xbrl.UnitType.Measure;

					//measures
					MeasureQualifiedNames.Add(new QualifiedName(childNode, childNode.InnerText, namespaceMap));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901502065)))
				{
					//divide
					type = Xbrl.UnitType.Divide;

					ParseDivide(childNode);
				}
			}
		}

		/// <summary>
		/// Namespace declarations on the unit and on its measures are added to the instance map.
		/// A prefix that is already present keeps its first URI, as in the root declarations.
		/// </summary>
		internal Unit(XmlNode node, XbrlInstance instance)
		{
			namespaceMap = instance.NamespaceMap();

			String idValue = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901571084));

			if (!XbrlNames2.IsEmpty(idValue))
			{
				id = idValue;
			}
			else
			{
				id = XbrlNames2.NewLinkId();
			}

			//Filling of prefix dictioanry
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Prefix.Equals(StringTable2.fmp(1901549226)) && !instance.NamespaceMap().ContainsKey(attribute.LocalName))
				{
					instance.NamespaceMap().Add(attribute.LocalName, attribute.Value);
				}
			}

			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901502019)))
				{
					//measure
					type = Xbrl.UnitType.Measure;

					//measures
					MeasureQualifiedNames.Add(new QualifiedName(childNode, childNode.InnerText, namespaceMap));

					//collect namespace informations from measure attributes
					foreach (XmlAttribute attribute in childNode.Attributes)
					{
						if (attribute.Prefix.Equals(StringTable2.fmp(1901549226)) && !instance.NamespaceMap().ContainsKey(attribute.LocalName))
						{
							instance.NamespaceMap().Add(attribute.LocalName, attribute.Value);
						}
					}

					//divide
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901502065)))
				{
					type = Xbrl.UnitType.Divide;

					//divideNumerator
					ParseDivide(childNode);
				}
			}
		}

		/// <summary>Gets and sets id of the current unit</summary>
		public String Id
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>Gets and sets type of the current Unit</summary>
		public UnitType Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>Gets List of <see cref="QualifiedName"/> measure names.</summary>
		/// <remarks>If there is more then one measure, means that it is multiplied by each other, in this case this element represents denominator of division</remarks>
		public List<QualifiedName> MeasureQualifiedNames
		{
			get
			{
				if (measureQualifiedNames == null)
					measureQualifiedNames = new List<QualifiedName>();
				return measureQualifiedNames;
			}
		}

		/// <summary>Gets List of <see cref="QualifiedName"/> numerator names.</summary>
		public List<QualifiedName> UnitNumeratorQualifiedNames
		{
			get
			{
				if (numeratorQualifiedNames == null)
					numeratorQualifiedNames = new List<QualifiedName>();
				return numeratorQualifiedNames;
			}
		}

		/// <summary>Gets and sets List of <see cref="QualifiedName"/> denominator names.</summary>
		public List<QualifiedName> UnitDenominatorQualifiedNames
		{
			get
			{
				if (denominatorQualifiedNames == null)
					denominatorQualifiedNames = new List<QualifiedName>();
				return denominatorQualifiedNames;
			}
			set { denominatorQualifiedNames = value; }
		}

		/// <summary>
		/// Only numerator and denominator children are read. For example, USD per share gives one
		/// numerator name and one denominator name.
		/// </summary>
		private void ParseDivide(XmlNode divideNode)
		{
			foreach (XmlNode childNode in divideNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901502076)))
				{
					ParseNumerator(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901501968)))
				{
					ParseDenominator(childNode);
				}
			}
		}

		private void ParseDivide(Element divideElement)
		{
			foreach (Element childElement in divideElement.ChildElements)
			{
				if (childElement.LocalName.Equals(StringTable2.fmp(1901502076)))
				{
					ParseNumerator(childElement);
				}
				else if (childElement.LocalName.Equals(StringTable2.fmp(1901501968)))
				{
					ParseDenominator(childElement);
				}
			}
		}

		private void ParseNumerator(Element numeratorElement)
		{
			foreach (Element childElement in numeratorElement.ChildElements)
			{
				if (childElement.LocalName.Equals(StringTable2.fmp(1901502019)))
				{
					UnitNumeratorQualifiedNames.Add(new QualifiedName(childElement, childElement.TextContent, namespaceMap));

					//collect namespace informations from measure attributes
					if (namespaceMap != null)
					{
						foreach (Attr attribute in childElement.Attributes)
						{
							if (attribute.Prefix.Equals(StringTable2.fmp(1901549226)) && !namespaceMap.ContainsKey(attribute.LocalName))
							{
								namespaceMap.Add(attribute.LocalName, attribute.Value);
							}
						}
					}
				}
			}
		}

		private void ParseNumerator(XmlNode numeratorNode)
		{
			foreach (XmlNode childNode in numeratorNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901502019)))
				{
					UnitNumeratorQualifiedNames.Add(new QualifiedName(childNode, childNode.InnerText, namespaceMap));

					//collect namespace informations from measure attributes
					if (namespaceMap != null)
					{
						foreach (XmlAttribute attribute in childNode.Attributes)
						{
							if (attribute.Prefix.Equals(StringTable2.fmp(1901549226)) && !namespaceMap.ContainsKey(attribute.LocalName))
							{
								namespaceMap.Add(attribute.LocalName, attribute.Value);
							}
						}
					}
				}
			}
		}

		private void ParseDenominator(Element denominatorElement)
		{
			foreach (Element childElement in denominatorElement.ChildElements)
			{
				if (childElement.LocalName.Equals(StringTable2.fmp(1901502019)))
				{
					UnitDenominatorQualifiedNames.Add(new QualifiedName(childElement, childElement.TextContent, namespaceMap));

					//collect namespace informations from measure attributes
					if (namespaceMap != null)
					{
						foreach (Attr attribute in childElement.Attributes)
						{
							if (attribute.Prefix.Equals(StringTable2.fmp(1901549226)) && !namespaceMap.ContainsKey(attribute.LocalName))
							{
								namespaceMap.Add(attribute.LocalName, attribute.Value);
							}
						}
					}
				}
			}
		}

		private void ParseDenominator(XmlNode denominatorNode)
		{
			foreach (XmlNode childNode in denominatorNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901502019)))
				{
					UnitDenominatorQualifiedNames.Add(new QualifiedName(childNode, childNode.InnerText, namespaceMap));

					//collect namespace informations from measure attributes
					if (namespaceMap != null)
					{
						foreach (XmlAttribute attribute in childNode.Attributes)
						{
							if (attribute.Prefix.Equals(StringTable2.fmp(1901549226)) && !namespaceMap.ContainsKey(attribute.LocalName))
							{
								namespaceMap.Add(attribute.LocalName, attribute.Value);
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
