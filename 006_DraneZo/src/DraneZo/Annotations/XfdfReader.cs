/*
 * Reads annotations and form-field values from XML into a Document. ReadAnnotations streams the
 * XML with a forward-only reader and keeps only elements that IsAnnotationElementName accepts. For
 * each one it creates the matching annotation on the target page and hands that annotation the
 * same reader. ReadFields and ParseFormFields instead load the whole XML into a DOM, select field
 * nodes by XPath and walk them recursively through ReadFieldValues, which resolves each node to a
 * Field with FindField. GetElements collects the child elements of the reader's current element
 * into a name-to-content map.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
	/// <summary>
	/// Stateless: every member is static, and the Document and stream are passed in on each call.
	/// </summary>
	public sealed class XfdfReader
	{
		/// <summary>
		/// Returns true only for the fixed set of element names that ReadAnnotations can turn into
		/// annotations; null and any other name give false.
		/// </summary>
		internal static bool IsAnnotationElementName(string a)
		{
			if (a != null)
			{
				int b = a.Length;
				// Switches on length first, then on a single character, so most non-matching names
				// are rejected without a full string comparison.
				switch (b)
				{
				case 4:
				{
					char c = a[0];
					switch (c)
					{
					case 'l':
					{
						if (a == MessageLookup.GetString(1580697464))
						{
							return true;
						}
						break;
					}
					case 't':
					{
						if (a == MessageLookup.GetString(1580669769))
						{
							return true;
						}
						break;
					}
					}
					break;
				}
				case 9:
				{
					char c = a[0];
					switch (c)
					{
					case 'h':
					{
						if (a == MessageLookup.GetString(1580674466))
						{
							return true;
						}
						break;
					}
					case 'u':
					{
						if (a == MessageLookup.GetString(1580697638))
						{
							return true;
						}
						break;
					}
					case 's':
					{
						if (a == MessageLookup.GetString(1581165849))
						{
							return true;
						}
						break;
					}
					}
					break;
				}
				case 8:
				{
					char c = a[0];
					switch (c)
					{
					case 's':
					{
						if (a == MessageLookup.GetString(1581164152))
						{
							return true;
						}
						break;
					}
					case 'p':
					{
						if (a == MessageLookup.GetString(1580374497))
						{
							return true;
						}
						break;
					}
					case 'f':
					{
						if (a == MessageLookup.GetString(1581205283))
						{
							return true;
						}
						break;
					}
					}
					break;
				}
				case 6:
				{
					char c = a[0];
					switch (c)
					{
					case 's':
					{
						if (a == MessageLookup.GetString(1580454560))
						{
							return true;
						}
						break;
					}
					case 'r':
					{
						if (a == MessageLookup.GetString(1581209678))
						{
							return true;
						}
						break;
					}
					case 'c':
					{
						if (a == MessageLookup.GetString(1580584386))
						{
							return true;
						}
						break;
					}
					}
					break;
				}
				case 5:
				{
					// For five-character names the second character, not the first, selects the
					// candidate.
					char c = a[1];
					switch (c)
					{
					case 't':
					{
						if (a == MessageLookup.GetString(1581164041))
						{
							return true;
						}
						break;
					}
					case 'o':
					{
						if (a == MessageLookup.GetString(1581164503))
						{
							return true;
						}
						break;
					}
					case 'a':
					{
						if (a == MessageLookup.GetString(1581218600))
						{
							return true;
						}
						break;
					}
					}
					break;
				}
				// Lengths 7, 3 and 14 each have one candidate, so the full comparison runs
				// directly.
				case 7:
				{
					if (a == MessageLookup.GetString(1580374483))
					{
						return true;
					}
					break;
				}
				case 3:
				{
					if (a == MessageLookup.GetString(1580409241))
					{
						return true;
					}
					break;
				}
				case 14:
				{
					if (a == MessageLookup.GetString(1581204887))
					{
						return true;
					}
					break;
				}
				}
			}
			return false;
		}

		/// <summary>
		/// Resolves a name to a Field, first through the Form's own lookup when the collection is
		/// the document's Form. Otherwise it scans the collection for a matching PartialName.
		/// </summary>
		private static Field FindField(ICollection<WidgetAnnotation> fields, string name)
		{
			Field field = null;
			if (fields is Form)
			{
				Field textField = ((Form)fields).GetFieldByName(name) as Field;
				field = textField;
			}
			if (field != null)
			{
				return field;
			}
			if (fields != null)
			{
				foreach (Field f in fields)
				{
					// Matching is exact and case-sensitive; the first match wins.
					if (f.PartialName == name)
					{
						field = f;
						break;
					}
					// Fields whose partial name starts with the looked-up prefix are searched
					// recursively as containers. The scan stops only once that nested search finds
					// something.
					if (f.PartialName.StartsWith(MessageLookup.GetString(1580711850)))
					{
						field = FindField(f, name);
						if (field != null)
						{
							break;
						}
					}
				}
			}
			return field;
		}

		/// <summary>
		/// Walks one level of field nodes. parentName accumulates the dotted path, null at the top
		/// level. foundFields and missingFields are filled only when both are non-null.
		/// </summary>
		private static void ReadFieldValues(XmlNodeList nodes, ICollection<WidgetAnnotation> fields, XmlNamespaceManager namespaceManager, string parentName, Document document, List<string> foundFields, IList<string> missingFields)
		{
			foreach (XmlNode node in nodes)
			{
				XmlNode xmlNode = node;
				XmlNode containerNode = null;
				// If the node has a matching wrapper child, its first match is where nested field
				// nodes are looked for; otherwise the node itself is searched.
				XmlNodeList xmlNodeList = xmlNode.SelectNodes(MessageLookup.GetString(1581164812), namespaceManager);
				if (xmlNodeList.Count > 0)
				{
					containerNode = xmlNodeList[0];
				}
				else
				{
					containerNode = xmlNode;
				}
				XmlNodeList childNodes = null;
				if (containerNode != null)
				{
					childNodes = containerNode.SelectNodes(MessageLookup.GetString(1581164830), namespaceManager);
				}
				XmlAttribute xmlAttribute = (XmlAttribute)xmlNode.SelectSingleNode(MessageLookup.GetString(1581164841));
				// The lookup uses the node's own name attribute, not the full path, within the
				// current collection.
				Field field = FindField(fields, xmlAttribute.Value);
				string fullName = string.Empty;
				if (parentName == null)
				{
					fullName = xmlAttribute.Value;
				}
				else
				{
					// Example: parent "a" and node name "b" give "a" + separator + "b", which is
					// the key used for XFA lookups and for the found and missing lists.
					fullName = parentName + MessageLookup.GetString(1580704052) + xmlAttribute.Value;
				}
				// Nodes with children are containers: the matched field becomes the collection for
				// the recursive call, and the node's own value is not read.
				if (childNodes.Count > 0)
				{
					ReadFieldValues(childNodes, field, namespaceManager, fullName, document, foundFields, missingFields);
					continue;
				}
				bool fieldExists = false;
				// Dynamic forms decide existence from the XFA template by full path; other forms
				// just check whether FindField matched.
				if (document.Form.Type == FormType.Dynamic)
				{
					fieldExists = document.Form.XFA.GetFieldTemplate(fullName) != null;
				}
				else
				{
					fieldExists = field != null;
				}
				if (foundFields != null && missingFields != null)
				{
					if (fieldExists)
					{
						foundFields.Add(fullName);
					}
					else
					{
						missingFields.Add(fullName);
					}
				}
				XmlNode valueNode = xmlNode.SelectSingleNode(MessageLookup.GetString(1581164861), namespaceManager);
				// A missing or empty value element leaves the field untouched, though it was
				// already counted as found or missing above.
				if (valueNode == null || valueNode.ChildNodes.Count == 0)
				{
					continue;
				}
				if (field == null)
				{
					// With no matching Field, the value is still written into the XFA data by full
					// path when the form has XFA.
					if (document.Form.HasXfa)
					{
						document.Form.XFA[fullName] = valueNode.InnerText;
					}
				}
				else if (field is CheckboxField && field.Count == 0)
				{
					bool isChecked = false;
					// The text is trimmed before comparison. Exact matches of the on state or off
					// state name take priority over the fallbacks below.
					string text = valueNode.InnerText.Trim();
					if (text == ((CheckboxField)field).OnStateName())
					{
						isChecked = true;
					}
					else if (text == ((CheckboxField)field).OffStateName())
					{
						isChecked = false;
					}
					else if (((CheckboxField)field).OffStateName() == MessageLookup.GetString(1581164895))
					{
						// When the off state has this particular name, any text other than that
						// name counts as checked.
						isChecked = text != MessageLookup.GetString(1581164895);
					}
					else
					{
						// Otherwise only a fixed set of accepted strings counts as checked: three
						// compared case-insensitively and one exactly.
						isChecked = text.Equals(MessageLookup.GetString(1580271869), StringComparison.OrdinalIgnoreCase) || text == MessageLookup.GetString(1580726572) || text.Equals(MessageLookup.GetString(1580565922), StringComparison.OrdinalIgnoreCase) || text.Equals(MessageLookup.GetString(1580669102), StringComparison.OrdinalIgnoreCase);
					}
					((CheckboxField)field).Checked = isChecked;
				}
				else
				{
					field.Value = valueNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Reads the XML forward only, with DTD processing prohibited.
		/// </summary>
		public static void ReadAnnotations(Stream stream, Document document)
		{
			XmlTextReader xmlTextReader = new XmlTextReader(stream)
			{
				DtdProcessing = DtdProcessing.Prohibit
			};
			while (xmlTextReader.Read())
			{
				if (xmlTextReader.NodeType != XmlNodeType.Element || !IsAnnotationElementName(xmlTextReader.Name))
				{
					continue;
				}
				string elementName = xmlTextReader.Name;
				// An annotation element without this attribute aborts the whole import with a
				// PdfException rather than skipping the element.
				if (!xmlTextReader.MoveToAttribute(MessageLookup.GetString(1580719449)))
				{
					throw new PdfException(MessageLookup.GetString(1581204512));
				}
				// Parsed with the invariant culture; a non-numeric value throws. The number is
				// offset by one to index document.Pages, so 0 selects Pages[1].
				int num = int.Parse(xmlTextReader.GetAttribute(MessageLookup.GetString(1580719449)), CultureInfo.InvariantCulture);
				string text = null;
				text = xmlTextReader.GetAttribute(MessageLookup.GetString(1580696750));
				Page page = document.Pages[num + 1];
				// An annotation whose name already exists on the page is skipped, so importing the
				// same data twice adds no duplicates.
				if (page.Annotations.FindByName(text) != null)
				{
					continue;
				}
				Annotation annotation = null;
				if (elementName == MessageLookup.GetString(1580669769))
				{
					// Every annotation starts with a trivial rectangle, and where the constructor
					// needs them, trivial points, null geometry or an empty FileSpecification. Its
					// real data comes from ReadXfdf.
					annotation = new TextAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1581164503))
				{
					annotation = new SoundAnnotation(page, Rectangle.Trivial, null);
				}
				else if (elementName == MessageLookup.GetString(1580674466))
				{
					annotation = new HighlightAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1580697638))
				{
					annotation = new UnderlineAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1581164152))
				{
					annotation = new SquigglyAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1581165849))
				{
					annotation = new StrikeOutAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1580697464))
				{
					annotation = new LineAnnotation(page, Rectangle.Trivial, Point.Trivial, Point.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1580584386))
				{
					annotation = new CircleAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1580454560))
				{
					annotation = new SquareAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1581218600))
				{
					annotation = new CaretAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1580374483))
				{
					annotation = new PolygonAnnotation(page, Rectangle.Trivial, null);
				}
				else if (elementName == MessageLookup.GetString(1580374497))
				{
					annotation = new PolylineAnnotation(page, Rectangle.Trivial, null);
				}
				else if (elementName == MessageLookup.GetString(1581164041))
				{
					annotation = new StampAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1581205283))
				{
					annotation = new FreeTextAnnotation(page, Rectangle.Trivial, null);
				}
				else if (elementName == MessageLookup.GetString(1581204887))
				{
					annotation = new FileAttachmentAnnotation(page, Rectangle.Trivial, new FileSpecification());
				}
				else if (elementName == MessageLookup.GetString(1581209678))
				{
					annotation = new RedactionAnnotation(page, Rectangle.Trivial);
				}
				else if (elementName == MessageLookup.GetString(1580409241))
				{
					annotation = new InkAnnotation(page, Rectangle.Trivial, (IList<Point[]>)null);
				}
				if (annotation != null)
				{
					// The annotation is added to the page before ReadXfdf and CompleteXfdfImport
					// run. ReadXfdf receives the shared reader, so the outer loop resumes from
					// wherever it leaves the reader.
					page.Annotations.Add(annotation);
					annotation.ReadXfdf(xmlTextReader);
					annotation.CompleteXfdfImport();
				}
			}
		}

		/// <summary>
		/// Imports field values only; passing null lists turns off found and missing tracking.
		/// </summary>
		public static void ReadFields(Stream stream, Document document)
		{
			ParseFormFields(stream, document, null, null);
		}

		internal static void ParseFormFields(Stream stream, Document document, List<string> foundFields, IList<string> missingFields)
		{
			SafeXmlDocument xmlDocument = new SafeXmlDocument();
			xmlDocument.Load(stream);
			XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
			// The prefix registered here is what the XPath queries in this method and in
			// ReadFieldValues use to match namespaced elements.
			xmlNamespaceManager.AddNamespace(MessageLookup.GetString(1581165004), MessageLookup.GetString(1581164993));
			XmlNodeList xmlNodeList = xmlDocument.SelectNodes(MessageLookup.GetString(1581165025), xmlNamespaceManager);
			Form form = document.Form;
			// Recursion starts with the document's Form as the collection and no parent path.
			ReadFieldValues(xmlNodeList, form, xmlNamespaceManager, null, document, foundFields, missingFields);
		}

		/// <summary>
		/// Expects the reader on an element or one of its attributes. An empty element yields an
		/// empty dictionary.
		/// </summary>
		public static Dictionary<string, string> GetElements(XmlReader reader)
		{
			DefaultValueDictionary<string, string> dictionary = new DefaultValueDictionary<string, string>();
			reader.MoveToElement();
			if (!reader.IsEmptyElement)
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Whitespace)
					{
						continue;
					}
					// Handles consecutive sibling elements. Each branch's read call usually moves
					// the reader to the next node, which may itself be an element.
					while (reader.NodeType == XmlNodeType.Element)
					{
						IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
						int linePosition = xmlLineInfo.LinePosition;
						int lineNumber = xmlLineInfo.LineNumber;
						string name = reader.Name;
						if (name == MessageLookup.GetString(1581206438))
						{
							// This element's inner XML is stored under its own key only if it
							// contains the marker string. Otherwise it goes under the same key as
							// another recognised element below.
							string contents = CommonHelpers.PassThrough(reader.ReadInnerXml());
							if (contents.Contains(MessageLookup.GetString(1581163593)))
							{
								dictionary.Add(MessageLookup.GetString(1581206438), contents);
							}
							else
							{
								dictionary.Add(MessageLookup.GetString(1580442030), contents);
							}
						}
						else if (name == MessageLookup.GetString(1581205378))
						{
							dictionary.Add(MessageLookup.GetString(1581205378), reader.ReadString());
							// This branch reads one extra node after ReadString before the
							// position check.
							reader.Read();
						}
						else if (name == MessageLookup.GetString(1580442030))
						{
							dictionary.Add(MessageLookup.GetString(1580442030), reader.ReadString());
						}
						else if (name == MessageLookup.GetString(1581208512))
						{
							dictionary.Add(MessageLookup.GetString(1581208512), reader.ReadString());
						}
						else if (name == MessageLookup.GetString(1580704294))
						{
							// Elements read with ReadOuterXml keep their markup; those read with
							// ReadString keep only text.
							dictionary.Add(MessageLookup.GetString(1580704294), reader.ReadOuterXml());
						}
						else if (name == MessageLookup.GetString(1580697464))
						{
							dictionary.Add(MessageLookup.GetString(1580697464), reader.ReadOuterXml());
						}
						else if (name == MessageLookup.GetString(1581203491))
						{
							dictionary.Add(MessageLookup.GetString(1581203491), reader.ReadOuterXml());
						}
						else if (name == MessageLookup.GetString(1581205694))
						{
							dictionary.Add(MessageLookup.GetString(1581205694), reader.ReadOuterXml());
						}
						else if (name == MessageLookup.GetString(1581206118))
						{
							dictionary.Add(MessageLookup.GetString(1581206118), reader.ReadOuterXml());
						}
						else if (name == MessageLookup.GetString(1581205489))
						{
							dictionary.Add(MessageLookup.GetString(1581205489), reader.ReadString());
						}
						else if (name == MessageLookup.GetString(1581164061))
						{
							dictionary.Add(MessageLookup.GetString(1581164061), reader.ReadString());
						}
						else if (name == MessageLookup.GetString(1580717580))
						{
							dictionary.Add(MessageLookup.GetString(1580717580), reader.ReadOuterXml());
						}
						else
						{
							// Unrecognised elements are consumed and discarded so the reader moves
							// past them.
							reader.ReadOuterXml();
						}
						// If the reader has not moved, the loop stops here; otherwise it would
						// keep handling the same element forever.
						if (linePosition == xmlLineInfo.LinePosition && lineNumber == xmlLineInfo.LineNumber)
						{
							break;
						}
					}
					// The end tag of a recognised annotation element ends collection, so sibling
					// annotations are not absorbed.
					if (reader.NodeType == XmlNodeType.EndElement && IsAnnotationElementName(reader.Name))
					{
						break;
					}
				}
			}
			return dictionary;
		}
	}
}
