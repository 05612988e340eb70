/*
 * Turns the options held by the builder's session into one XML document through a single
 * XmlTextWriter. All element and attribute names, and most values, are looked up by integer key
 * through Res, and small helpers emit the attribute and element shapes that recur. WriteDocument
 * writes the root and its attributes, then a section that lists every group and every item, then
 * one section per group holding that group's items, and last a fixed section of fields that does
 * not depend on the options.
 */
using System.Xml;

internal sealed class OfxDocumentWriter
{
	#region Private Fields

	/// <summary>
	/// Taken from builder.model in the constructor; only its options are read.
	/// </summary>
	private DocumentSession mSessionValue;

	private ManifestBuilder mBuilderValue;

	#endregion

	#region Internal Constructor

	internal OfxDocumentWriter(ManifestBuilder builder)
	{
		mSessionValue = builder.model;
		mBuilderValue = builder;
	}

	#endregion

	#region Internal Methods

	internal void WriteDocument(XmlTextWriter textWriter)
	{
		// Two views of the options are used: options.items holds the group values, cast to string,
		// and the collection's own indexer and Count give ListItem entries, each tied to a group
		// by FindSelectedIndex.
		NamedItemCollection2 options = mSessionValue.GetOptions();

		// Passing true writes the XML declaration with standalone set to yes.
		textWriter.WriteStartDocument(true);
		textWriter.WriteStartElement(Res(1901532668));
		// A null namespace with an empty value still writes the attribute, just with no content.
		textWriter.WriteAttributeString(Res(1901532569), null, string.Empty);
		textWriter.WriteAttributeString(Res(1901532546), null, string.Empty);
		textWriter.WriteAttributeString(Res(1901532559), null, Res(1901532582));
		textWriter.WriteAttributeString(Res(1901532503), null, Res(1901532492));
		textWriter.WriteAttributeString(Res(1901532445), null, Res(1901532473));
		textWriter.WriteAttributeString(Res(1901532449), null, Res(1901532353));
		textWriter.WriteAttributeString(Res(1901532412), null, string.Empty);
		textWriter.WriteAttributeString(Res(1901532310), null, Res(1901532299));
		WritePrefixed(textWriter, 1901532240, Res(1901532251));
		WritePrefixed(textWriter, 1901532191, Res(1901532166));

		textWriter.WriteStartElement(Res(1901532152), null);
		textWriter.WriteAttributeString(Res(1901532139), Res(1901532033));
		textWriter.WriteAttributeString(Res(1901531970), Res(1901583065));
		textWriter.WriteAttributeString(Res(1901532016), Res(1901532002));
		textWriter.WriteAttributeString(Res(1901531915), string.Empty);
		WritePrefixed(textWriter, 1901531959, Res(1901547592));
		WritePrefixed(textWriter, 1901531937, Res(1901547592));
		WritePrefixed(textWriter, 1901531944, Res(1901532033));

		// With no groups, one default group is declared and then added to options.items, so every
		// loop below sees exactly one group; this changes the session's options, so a second call
		// takes the else branch.
		if (options.items.Count == 0)
		{
			WritePrefixed(textWriter, 1901531856, Res(1901557035));
			options.items.Add(Res(1901557035));
		}
		else
		{
			for (int groupIndex = 0; groupIndex < options.items.Count; groupIndex++)
			{
				// Each group gets a prefixed attribute named by a fixed prefix plus its 1-based
				// position; for example group index 0 gets the suffix 1.
				textWriter.WriteAttributeString(Res(1901549226), string.Concat(Res(1901531866), groupIndex + 1), null, (string)options.items[groupIndex]);
			}
		}

		// One element per group, carrying the group value; WriteImport writes the same element
		// shape for fixed values.
		for (int groupIndex = 0; groupIndex < options.items.Count; groupIndex++)
		{
			textWriter.WriteStartElement(Res(1901531845), null);
			textWriter.WriteAttributeString(Res(1901531892), (string)options.items[groupIndex]);
			textWriter.WriteEndElement();
		}

		// The six elements opened from here on, together with the section element still open, are
		// closed together by the depth loop below.
		textWriter.WriteStartElement(Res(1901531876), null);
		textWriter.WriteAttributeString(Res(1901547051), Res(1901531798));
		textWriter.WriteStartElement(Res(1901531785), null);
		textWriter.WriteStartElement(Res(1901531839), null);
		textWriter.WriteStartElement(Res(1901531876), null);
		textWriter.WriteAttributeString(Res(1901547051), Res(1901531728));
		textWriter.WriteStartElement(Res(1901531785), null);
		textWriter.WriteStartElement(Res(1901531723), null);

		for (int itemIndex = 0; itemIndex < options.Count; itemIndex++)
		{
			textWriter.WriteStartElement(Res(1901531876), null);
			ListItem item = options[itemIndex];
			// The reference joins the fixed prefix, the item's 1-based group number and its
			// description, so an item in group 0 uses number 1, matching the attribute names
			// declared for the groups above.
			string reference = string.Concat(Res(1901531866), item.FindSelectedIndex() + 1, Res(1901543926), item.Description());
			textWriter.WriteAttributeString(Res(1901531769), reference);
			textWriter.WriteAttributeString(Res(1901531747), Res(1901582280));
			textWriter.WriteEndElement();
		}

		// Seven closes leave only the root open: the six nested elements plus the section element
		// opened after the root attributes. Change this count whenever the nesting above changes.
		for (int depth = 0; depth < 7; depth++)
		{
			textWriter.WriteEndElement();
		}

		// One section per group, in group order. Each lists only items whose FindSelectedIndex
		// equals the group's 0-based index, so an item whose index matches no group appears in the
		// first listing but in none of these sections.
		for (int groupIndex = 0; groupIndex < options.items.Count; groupIndex++)
		{
			textWriter.WriteStartElement(Res(1901532152), null);
			textWriter.WriteAttributeString(Res(1901532139), (string)options.items[groupIndex]);
			textWriter.WriteAttributeString(Res(1901531667), Res(1901531658));
			WritePrefixed(textWriter, 1901531959, Res(1901547592));
			WritePrefixed(textWriter, 1901531937, Res(1901547592));
			WritePrefixed(textWriter, 1901531706, Res(1901531684));
			WritePrefixed(textWriter, 1901531628, Res(1901531543));
			WriteImport(textWriter, 1901531684, 0);
			WriteImport(textWriter, 1901531543, 0);

			for (int itemIndex = 0; itemIndex < options.Count; itemIndex++)
			{
				ListItem item = options[itemIndex];
				if (item.FindSelectedIndex() != groupIndex)
				{
					continue;
				}

				textWriter.WriteStartElement(Res(1901531876), null);
				textWriter.WriteAttributeString(Res(1901547051), item.Description());
				// itemIndex is the item's position among all options, not its position within the
				// group.
				textWriter.WriteAttributeString(Res(1901531487), itemIndex.ToString());
				textWriter.WriteAttributeString(Res(1901531468), Res(1901583065));
				textWriter.WriteAttributeString(Res(1901531517), item.Description());
				textWriter.WriteAttributeString(Res(1901531408), item.Text());
				textWriter.WriteAttributeString(Res(1901531395), item.Description());

				// A non-null hint is written raw and unescaped as the content of a child element,
				// so it must already be well-formed XML. Otherwise a nested pair of elements lists
				// each entry of item.children, with item.label or a fixed default as an attribute.
				if (item.hint != null)
				{
					textWriter.WriteStartElement(Res(1901531785), null);
					textWriter.WriteRaw(item.hint);
					textWriter.WriteEndElement();
				}
				else
				{
					textWriter.WriteStartElement(Res(1901531449), null);
					textWriter.WriteStartElement(Res(1901531436), null);
					textWriter.WriteAttributeString(Res(1901531330), item.label != null ? item.label : Res(1901531343));
					for (int childIndex = 0; childIndex < item.children.Count; childIndex++)
					{
						textWriter.WriteStartElement(Res(1901531388), null);
						// Each child is cast to string, so an entry that is not a string throws
						// InvalidCastException.
						textWriter.WriteAttributeString(Res(1901583832), (string)item.children[childIndex]);
						textWriter.WriteEndElement();
					}
					textWriter.WriteEndElement();
					textWriter.WriteEndElement();
				}

				textWriter.WriteEndElement();
			}

			textWriter.WriteEndElement();
		}

		// The final section is fixed and independent of the options; most of its field elements
		// come from the helper methods.
		textWriter.WriteStartElement(Res(1901532152), null);
		textWriter.WriteAttributeString(Res(1901532139), Res(1901531285));
		textWriter.WriteAttributeString(Res(1901531667), Res(1901531658));
		textWriter.WriteAttributeString(Res(1901531203), Res(1901531260));
		textWriter.WriteAttributeString(Res(1901531246), Res(1901531139));
		textWriter.WriteAttributeString(Res(1901549226), null, Res(1901531285));
		WritePrefixed(textWriter, 1901531959, Res(1901547592));
		WritePrefixed(textWriter, 1901544249, Res(1901549474));
		WritePrefixed(textWriter, 1901531148, Res(1901531191));
		WritePrefixed(textWriter, 1901535196, Res(1901535178));
		WritePrefixed(textWriter, 1901535210, Res(1901535127));
		WriteImport(textWriter, 1901531191, 1901535066);
		WriteImport(textWriter, 1901535178, 1901535003);

		textWriter.WriteStartElement(Res(1901531876), null);
		textWriter.WriteAttributeString(Res(1901547051), Res(1901534943));
		textWriter.WriteAttributeString(Res(1901534962), Res(1901534975));
		textWriter.WriteEndElement();

		textWriter.WriteStartElement(Res(1901534871), null);
		textWriter.WriteAttributeString(Res(1901547051), Res(1901534975));
		textWriter.WriteStartElement(Res(1901534860), null);

		WriteReferenceField(textWriter, 1901534909);
		WriteReferenceField(textWriter, 1901534812);
		WriteReferenceField(textWriter, 1901534834);

		StartField(textWriter, 1901547051, 1901534822);
		textWriter.WriteAttributeString(Res(1901534962), Res(1901534744));
		textWriter.WriteAttributeString(Res(1901531487), Res(1901582280));
		textWriter.WriteAttributeString(Res(1901531517), Res(1901534731));
		textWriter.WriteEndElement();

		StartField(textWriter, 1901531769, 1901534780);
		textWriter.WriteAttributeString(Res(1901531487), Res(1901532473));
		textWriter.WriteAttributeString(Res(1901531517), Res(1901543747));
		textWriter.WriteEndElement();

		WriteReferenceField(textWriter, 1901534765);
		WriteReferenceField(textWriter, 1901534684);
		WriteTypedField(textWriter, 1901534707);
		WriteReferenceField(textWriter, 1901534688);
		WriteTypedField(textWriter, 1901534610);
		WriteTypedField(textWriter, 1901534595);

		StartField(textWriter, 1901547051, 1901534641);
		textWriter.WriteAttributeString(Res(1901534962), Res(1901534744));
		textWriter.WriteStartElement(Res(1901534654), null);
		textWriter.WriteElementString(Res(1901534549), Res(1901534541));
		textWriter.WriteEndElement();
		textWriter.WriteEndElement();

		WriteTypedField(textWriter, 1901534452);
		WriteReferenceField(textWriter, 1901534443);
		WriteTypedField(textWriter, 1901534336);

		// Closes, in order, the field list element, its parent, the final section and the root.
		textWriter.WriteEndElement();
		textWriter.WriteEndElement();
		textWriter.WriteEndElement();
		textWriter.WriteEndElement();
		textWriter.WriteEndDocument();
		// Flush pushes buffered output through; the writer is left open for the caller.
		textWriter.Flush();
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Every name and value in the document is looked up by key through StringTable2.fmp.
	/// </summary>
	private static string Res(int key)
	{
		return StringTable2.fmp(key);
	}

	/// <summary>
	/// The root and each section share this attribute shape: the same prefix key, a local name
	/// looked up from localNameKey, and a literal value.
	/// </summary>
	private static void WritePrefixed(XmlTextWriter textWriter, int localNameKey, string value)
	{
		textWriter.WriteAttributeString(Res(1901549226), Res(localNameKey), null, value);
	}

	/// <summary>
	/// A locationKey of 0 means the second attribute is left out, so callers pass 0 when only the
	/// namespace attribute is wanted.
	/// </summary>
	private static void WriteImport(XmlTextWriter textWriter, int namespaceKey, int locationKey)
	{
		textWriter.WriteStartElement(Res(1901531845), null);
		textWriter.WriteAttributeString(Res(1901531892), Res(namespaceKey));
		if (locationKey != 0)
		{
			textWriter.WriteAttributeString(Res(1901535143), Res(locationKey));
		}
		textWriter.WriteEndElement();
	}

	/// <summary>
	/// Leaves the element open so callers can add attributes or children; each caller must write
	/// the matching end element.
	/// </summary>
	private static void StartField(XmlTextWriter textWriter, int attributeKey, int valueKey)
	{
		textWriter.WriteStartElement(Res(1901531876), null);
		textWriter.WriteAttributeString(Res(attributeKey), Res(valueKey));
		textWriter.WriteAttributeString(Res(1901531747), Res(1901582280));
		textWriter.WriteAttributeString(Res(1901534892), Res(1901583466));
	}

	/// <summary>
	/// A field element carrying only the reference attribute plus the two fixed attributes from
	/// StartField.
	/// </summary>
	private static void WriteReferenceField(XmlTextWriter textWriter, int referenceKey)
	{
		StartField(textWriter, 1901531769, referenceKey);
		textWriter.WriteEndElement();
	}

	/// <summary>
	/// A field element identified by a name key, with one extra fixed attribute added before it is
	/// closed.
	/// </summary>
	private static void WriteTypedField(XmlTextWriter textWriter, int nameKey)
	{
		StartField(textWriter, 1901547051, nameKey);
		textWriter.WriteAttributeString(Res(1901534962), Res(1901534744));
		textWriter.WriteEndElement();
	}

	#endregion
}
