/*
 * Converts XMP list metadata between XmpField values, child entries and RDF XML, keeping the
 * container kind (ordered, unordered or alternative) in one field that defaults to Ordered.
 * Constructors fill the base collection either from an XmpField's array, structure or named
 * values, or, through AppendNode, from an XML element whose first element child is the container.
 * GetNode writes the children back inside a container element chosen by that kind. GetField
 * rebuilds the combined value from the current children on every call, so ToArray2 always reflects
 * the latest additions.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using DraneZo;

internal sealed class XmpExtensionValidator
	: ItemCollection12, IXmpValueCollection, IXmpField, IXmlNodeHolder, IItemList2, IEnumerable<IXmpField>, IEnumerable
{
	/// <summary>
	/// Only AddItem changes this, so a list built from a field or a resolver alone stays Ordered
	/// until AddItem runs.
	/// </summary>
	private XmpContainerKind containerKind = XmpContainerKind.Ordered;

	public XmpExtensionValidator(XmpField field, INamespaceResolver settings)
		: base(field, settings, false)
	{
		// Only Array and Struct fields are accepted; any other type throws ArgumentException
		// before any child is added.
		if (field.FieldType != XmpFieldType.Array && field.FieldType != XmpFieldType.Struct)
		{
			throw new ArgumentException(StringTable5.Lookup(-844225252));
		}

		// Add the items of the source field.
		XmpValue[] values = field.Value.ToArray ();
		XmpField[] fields = field.Value.ToStructure();
		KeyValuePair<string, XmpValue>[] keyValuePairs = field.Value.ToNamedValues();

		// Only the first non-null form is used, in this order: array values, then structure
		// fields, then named values.
		if (values != null)
		{
			for (int i = 0; i < values.Length; ++i)
			{
				XmpValue value = values[i];
				if (value.IsField)
				{
					XmpField field3 = value.ToField();
					base.Add(XmpNodeBase.CreateNode(field3, settings));
				}
				else if (value.IsNamedValue)
				{
					KeyValuePair<string, XmpValue> sourceItem = value.ToNamedValue();

					// Keys are split at ':' into a prefix and a local name, and the prefix also
					// selects the namespace. For example, "dc:title" gives prefix "dc" and local
					// name "title", and with "a:b:c" everything after "b" is ignored.
					string[] itemValues = sourceItem.Key.ToString().Split(new char[] { ':' });

					XmpField field3 = new XmpField(
						itemValues[0], itemValues[1], this.GetValue().LookupNamespace(itemValues[0]), sourceItem.Value);

					base.Add(XmpNodeBase.CreateNode(field3, this.GetValue()));
				}
				else if (value.IsNamedValues)
				{
					// All entries of one dictionary value become fields of a single structure
					// field, so a dictionary with three entries adds one child that holds three
					// fields.
					XmpField[] xmpFields = new XmpField[value.ToDictionary().Count];
					int index = 0;
					foreach (KeyValuePair<string, XmpValue> sourceItem in value.ToDictionary())
					{
						string[] itemValues = sourceItem.Key.ToString().Split(new char[] { ':' });

						XmpField field3 = new XmpField(
							itemValues[0], itemValues[1], this.GetValue().LookupNamespace(itemValues[0]), sourceItem.Value);
						xmpFields[index++] = field3;
					}

					XmpField structureField = new XmpField(StringTable5.Lookup(-844225232), StringTable5.Lookup(-844686993), StringTable5.Lookup(-844225082), xmpFields);
					base.Add(XmpNodeBase.CreateNode(structureField, this.GetValue()));
				}
				else
				{
					// RemoveItem adds a child rather than removing one: the formatted value
					// becomes a simple entry built by CreateField.
					this.RemoveItem(XmpNodeBase.FormatValue(value));
				}
			}
		}
		else if (fields != null)
		{
			for (int i = 0; i < fields.Length; ++i)
			{
				XmpField structField = fields[i];
				base.Add(XmpNodeBase.CreateNode(structField, settings));
			}
		}
		else if (keyValuePairs != null)
		{
			for (int i = 0; i < keyValuePairs.Length; ++i)
			{
				KeyValuePair<string, XmpValue> sourceItem = keyValuePairs[i];

				string[] itemValues = sourceItem.Key.ToString().Split(new char[] { ':' });

				XmpField field3 = new XmpField(
					itemValues[0], itemValues[1], this.GetValue().LookupNamespace(itemValues[0]), sourceItem.Value);

				base.Add(XmpNodeBase.CreateNode(field3, this.GetValue()));
			}
		}
	}

	public XmpExtensionValidator(XmpField field, INamespaceResolver settings, XmpContainerKind arrayType)
		: this(field, settings)
	{
		// Runs after the chained constructor has added the children, so it only replaces the
		// default kind.
		this.AddItem(arrayType);
	}

	public XmpExtensionValidator(INamespaceResolver settings)
		: base(settings, false)
	{
	}

	public XmpExtensionValidator(XmlNode source, INamespaceResolver settings)
		: base(source, settings, false)
	{
	}

	/// <summary>
	/// Returns true when at least one attribute has a local name other than the looked-up one, so
	/// an element whose only attribute has that name counts as having none.
	/// </summary>
	private bool IsContainsAttributesWithoutLanguage(XmlNode x)
	{
		int attributesCount = 0;

		if (x.Attributes != null)
		{
			foreach (XmlAttribute attribute in x.Attributes)
			{
				if (attribute.LocalName != StringTable5.Lookup(-844722838))
				{
					attributesCount++;
				}
			}
		}

		return attributesCount > 0;
	}

	public override XmlNode GetNode()
	{
		XmpField field = this.GetField();

		if (field == XmpField.Empty)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-844225036));
		}

		// WriteXml may return an inner element rather than mainElement; the container is appended
		// to that inner element, while mainElement is what the method returns.
		XmlElement mainElement = XmpNodeBase.GetDocument().CreateElement(field.Prefix, field.LocalName, field.NamespaceUri);
		XmlElement wrapper = WriteXml(mainElement);

		XmlElement containerElement;
		switch (this.GetItems())
		{
			case XmpContainerKind.Alternative:
				containerElement = XmpNodeBase.GetDocument().CreateElement(this.GetValue().GetPrefix(), StringTable5.Lookup(-844225134), this.GetValue().GetNamespaceUri());
				break;
			case XmpContainerKind.Ordered:
				containerElement = XmpNodeBase.GetDocument().CreateElement(this.GetValue().GetPrefix(), StringTable5.Lookup(-844225128), this.GetValue().GetNamespaceUri());
				break;
			case XmpContainerKind.Unordered:
				containerElement = XmpNodeBase.GetDocument().CreateElement(this.GetValue().GetPrefix(), StringTable5.Lookup(-844740074), this.GetValue().GetNamespaceUri());
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}

		// ToArray iterates the current children in order, so the written list keeps the order in
		// which they were added.
		foreach (IXmpField subfield in this.ToArray())
		{
			XmpField subfieldField = subfield.GetField();
			// Property children with this exact prefixed name go straight into the container
			// without a wrapper.
			if (subfield.GetFieldType() == XmpFieldType.Property && subfieldField.Name == this.GetValue().GetPrefix() + StringTable5.Lookup(-844225106))
			{
				containerElement.AppendChild(subfield.GetNode());
			}
			else if (subfieldField != XmpField.Empty)
			{
				XmlNode item = subfield.GetNode();

				// Nodes that already have the item local name (the same name CreateField uses) are
				// appended directly, and all other nodes get a new wrapper element of that name.
				if (item.LocalName == StringTable5.Lookup(-844686993))
				{
					containerElement.AppendChild(item);
				}
				else
				{
					XmlElement listElement = XmpNodeBase.GetDocument().CreateElement(this.GetValue().GetPrefix(), StringTable5.Lookup(-844686993), this.GetValue().GetNamespaceUri());
					listElement.AppendChild(subfield.GetNode());
					containerElement.AppendChild(listElement);
				}
			}
		}

		wrapper.AppendChild(containerElement);
		return mainElement;
	}

	public override void AppendNode(XmlNode x)
	{
		if (!this.HasChild(x))
		{
			throw new ArgumentException(StringTable5.Lookup(-844225100));
		}

		XmlNode source = ReadXml(x);

		// The container is the first element child of the read node; if there is none, the first
		// child of any type is used.
		XmlNode arrayElement = source.FirstChild;
		foreach (XmlNode node in source.ChildNodes)
		{
			if (node.NodeType == XmlNodeType.Element)
			{
				arrayElement = node;
				break;
			}
		}

		foreach (XmlNode li in arrayElement.ChildNodes)
		{
			// Bare text directly inside the container becomes an entry named after the container,
			// and it takes its language from the container's attribute.
			if (li.NodeType == XmlNodeType.Text)
			{
				var field = new PdfaIdentification(new XmpField(arrayElement.Prefix, arrayElement.LocalName, arrayElement.NamespaceURI, new XmpValue(li.InnerText)), this.GetValue());
				System.Xml.XmlAttribute attr = arrayElement.Attributes[XmpField.Lang.Name];
				if (attr != null)
				{
					field.AddField(new XmpField(XmpField.Lang, new XmpValue(attr.Value)));
				}

				base.Add(field);
			}
			else if (li.NodeType == XmlNodeType.Element)
			{
				if (li.FirstChild != null && li.FirstChild.NodeType == XmlNodeType.Text)
				{
					var field = new PdfaIdentification(new XmpField(li.Prefix, li.LocalName, li.NamespaceURI, new XmpValue(li.InnerText)), this.GetValue());
					System.Xml.XmlAttribute attr = li.Attributes[XmpField.Lang.Name];
					if (attr != null)
					{
						field.AddField(new XmpField(XmpField.Lang, new XmpValue(attr.Value)));
					}

					base.Add(field);
				}
				else if (li.ChildNodes.Count == 1 && li.FirstChild.LocalName != StringTable5.Lookup(-844764663))
				{
					base.Add(XmpNodeBase.CreateNode(li.FirstChild, this.GetValue()));
				}
				else if (li.ChildNodes.Count > 0 || IsContainsAttributesWithoutLanguage(li))
				{
					// Add contents as nested element.
					base.Add(XmpNodeBase.CreateNode(li, this.GetValue()));
				}
			}
		}

		// The kind is set only after every item has been added, and an unknown container name
		// throws even though those items are already in the collection.
		string containerName = arrayElement.LocalName;
		if (containerName == StringTable5.Lookup(-844225128))
		{
			this.AddItem(XmpContainerKind.Ordered);
		}
		else if (containerName == StringTable5.Lookup(-844225134))
		{
			this.AddItem(XmpContainerKind.Alternative);
		}
		else if (containerName == StringTable5.Lookup(-844740074))
		{
			this.AddItem(XmpContainerKind.Unordered);
		}
		else
		{
			throw new ArgumentException(StringTable5.Lookup(-844224952));
		}
		// The field keeps only the outer element's name and an empty array value, because GetField
		// rebuilds the real value from the children.
		this.SetField(new XmpField(x.Prefix, x.LocalName, x.NamespaceURI, new XmpValue(new XmpValue[] { })));
	}

	public override bool HasChild(XmlNode x)
	{
		if (x == null)
		{
			return false;
		}

		// For a language alternative, the test is repeated on a named child found under the first
		// child of x.
		if (IsLangAlternative(x))
		{
			return this.HasChild(XmpNodeBase.FindChild(x.FirstChild, this.GetValue().GetPrefix() + StringTable5.Lookup(-844224914)));
		}

		// Other nodes qualify only if they are elements with a child matching one of three
		// resolver names.
		return x.NodeType == XmlNodeType.Element && (
			XmpNodeBase.FindChild(x, this.GetValue().GetLocalName()) != null ||
			XmpNodeBase.FindChild(x, this.GetValue().GetLookupPrefix()) != null ||
			XmpNodeBase.FindChild(x, this.GetValue().GetXmlLang()) != null);
	}

	public override XmpFieldType GetFieldType()
	{
		return XmpFieldType.Array;
	}

	public override XmpField GetField()
	{
		lock (GetSyncRoot())
		{
			// The array has one slot per child. Children named by GetValue2, GetXmlLang or
			// GetXmlSpace contribute their raw value, and every other child contributes a named
			// pair. For example, a language child followed by a "dc:title" child gives [raw value,
			// pair("dc:title", value)].
			XmpValue[] values = new XmpValue[this.GetCount()];
			int i = 0;
			foreach (IXmpField field in this)
			{
				var f = field.GetField();
				if (f.Name == this.GetValue().GetValue2() || f.Name == this.GetValue().GetXmlLang() || f.Name == this.GetValue().GetXmlSpace())
				{
					values[i++] = f.Value;
				}
				else
				{
					values[i++] = new XmpValue(new KeyValuePair<string, XmpValue>(f.Name, f.Value));
				}
			}

			// The stored field is replaced on every call, so the value returned by base.GetField
			// always matches the children at the moment of the call.
			this.SetField(new XmpField(base.GetField(), new XmpValue(values)));

			return base.GetField();
		}
	}

	public XmpContainerKind GetItems()
	{
		return this.containerKind;
	}

	public void AddItem(XmpContainerKind value)
	{
		this.containerKind = value;
	}

	public void RemoveItem(string value)
	{
		IXmpField field = new PdfaIdentification(CreateField(this.GetValue(), value), this.GetValue());
		base.Add(field);
	}

	public XmpValue[] ToArray2()
	{
		// Calls GetField, so this rebuilds the combined value from the current children before
		// returning it.
		return this.GetField().Value.ToArray();
	}

	private static XmpField CreateField(INamespaceResolver settings, string value)
	{
		return new XmpField(settings.GetPrefix(), StringTable5.Lookup(-844686993), settings.GetNamespaceUri(), new XmpValue(value));
	}
}
