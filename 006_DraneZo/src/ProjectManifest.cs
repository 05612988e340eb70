/*
 * Loads a manifest made of four sections from a store's stream, holds it in memory, and writes it
 * back as UTF-8 XML. The constructor walks the root element and hands each known section to
 * ReadDocument, ReadEntries, ReadNames or ReadFields. Each of these loops over its section's
 * children and skips what it does not recognise. The parsed data lives in one document descriptor
 * and three lists, which callers read and edit through the accessor methods and nested entry
 * classes. MatchEntries joins the name list to the link entries, and Save replaces the store's
 * stream with a freshly written copy of all four sections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class ProjectManifest
{
    private System.Uri baseUri;

    #region Fields
    /// <summary>
    /// Read in the constructor and given a new stream by Save. It may be null, in which case
    /// nothing is parsed, and Save then fails on the null store.
    /// </summary>
    private DocumentStore source;
    /// <summary>
    /// Link entries in input order; MatchEntries looks them up by name.
    /// </summary>
    private readonly System.Collections.Generic.List<ProjectManifest.LinkEntry> entries
             = new System.Collections.Generic.List<ProjectManifest.LinkEntry>();
    /// <summary>
    /// Ordered name list from ReadNames; its order sets the order of the MatchEntries result.
    /// </summary>
    private readonly System.Collections.Generic.List<string> names
             = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Items from ReadFields, each holding up to three attribute values.
    /// </summary>
    private readonly System.Collections.Generic.List<ProjectManifest.ItemEntry> fields
             = new System.Collections.Generic.List<ProjectManifest.ItemEntry>();
    /// <summary>
    /// Assigned only here and in ReadDocument, both times to a new descriptor, so Document() is
    /// never null, even when nothing was read.
    /// </summary>
    private DocumentInfo2 document = new DocumentInfo2();
    #endregion
    #region Methods
        #region Constructors
        public ProjectManifest(DocumentStore store)
        {
            source = store;
            // With no store or no stream, the manifest stays empty: three empty lists and a blank
            // descriptor.
            if ((source == null) || (source.GetStream() == null)) return;

            // One reader is shared by the section methods. Each continues from where this loop
            // stands and returns once AdvanceToEnd for its own section name reports false.
            XmlReaderWrapper reader = new XmlReaderWrapper(source.GetStream());
            // Each pass dispatches on the local name of the element the reader stands on, so
            // sections may come in any order. A repeated entries, names or fields section appends
            // to its list, while a repeated document section replaces the descriptor.
            while (reader.AdvanceToEnd(StringTable5.Lookup(-844710423)))
            {
                string elementName = reader.GetLocalName();
                // Names are compared with string ==, so a section name must match its lookup
                // exactly, including case.
                if (elementName == StringTable5.Lookup(-844710593))
                    ReadDocument(reader);
                else if (elementName == StringTable5.Lookup(-844710464))
                    ReadEntries(reader);
                else if (elementName == StringTable5.Lookup(-844710447))
                    ReadNames(reader);
                else if (elementName == StringTable5.Lookup(-844710427))
                    ReadFields(reader);
                else
                    reader.SkipCurrentElement();
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// These accessors return the live collections, so callers edit the manifest in place and
        /// the next Save writes those edits.
        /// </summary>
        public System.Collections.Generic.List<ProjectManifest.LinkEntry> Entries()
        {
            return entries;
        }
        public System.Collections.Generic.List<string> Names()
        {
            return names;
        }
        public System.Collections.Generic.List<ProjectManifest.ItemEntry> Fields()
        {
            return fields;
        }
        public DocumentInfo2 Document()
        {
            return document;
        }
        public DocumentStore Source()
        {
            return source;
        }
        /// <summary>
        /// Only swaps the store. Nothing is re-read, and the next Save writes into this store.
        /// </summary>
        public void SetSource(DocumentStore store)
        {
            source = store;
        }
        #endregion
    #region Nested classes
        #region LinkEntry
        /// <summary>
        /// Owner is optional: the reader sets it only when present; Save writes it only when it is non-null.
        /// </summary>
        internal sealed class LinkEntry
        {
            private string name;
            private string value;
            private string kind;
            private string owner;
            public string Name()
            {
                return name;
            }
            public void SetName(string text)
            {
                name = text;
            }
            public string Value()
            {
                return value;
            }
            public void SetValue(string text)
            {
                value = text;
            }
            public string Kind()
            {
                return kind;
            }
            public void SetKind(string text)
            {
                kind = text;
            }
            public string Owner()
            {
                return owner;
            }
            public void SetOwner(string text)
            {
                owner = text;
            }
        }
        #endregion
        #region ItemEntry
        /// <summary>
        /// Filled from one element's attributes by ReadFields; an attribute missing from the input
        /// leaves its value null.
        /// </summary>
        internal sealed class ItemEntry
        {
            private string id;
            private string label;
            private string detail;
            public string Id()
            {
                return id;
            }
            public void SetId(string text)
            {
                id = text;
            }
            public string Label()
            {
                return label;
            }
            public void SetLabel(string text)
            {
                label = text;
            }
            public string Detail()
            {
                return detail;
            }
            public void SetDetail(string text)
            {
                detail = text;
            }
        }
        #endregion
    #endregion
    #region Private methods
    /// <summary>
    /// Turns each matching child of the entries section into a LinkEntry built only from that
    /// element's attributes; other children are skipped whole.
    /// </summary>
    private void ReadEntries(XmlReaderWrapper reader)
    {
        while (reader.AdvanceToEnd(StringTable5.Lookup(-844710464)))
        {
            string elementName = reader.GetLocalName();
            // A null local name is handled like any other non-matching element.
            if (elementName == null || elementName != StringTable5.Lookup(-844710405))
            {
                reader.SkipCurrentElement();
                continue;
            }

            ProjectManifest.LinkEntry entry = new ProjectManifest.LinkEntry();
            // Unknown attributes are ignored, and a repeated attribute overwrites the earlier
            // value.
            while (reader.MoveToNextNonNamespaceAttribute())
            {
                string attributeName = reader.GetLocalName();
                if (attributeName == null)
                    continue;

                if (attributeName == StringTable5.Lookup(-844728622))
                    entry.SetName(reader.GetValue());
                else if (attributeName == StringTable5.Lookup(-844710528))
                    entry.SetValue(reader.GetValue());
                else if (attributeName == StringTable5.Lookup(-844710652))
                    entry.SetKind(reader.GetValue());
                else if (attributeName == StringTable5.Lookup(-844710507))
                    entry.SetOwner(reader.GetValue());
            }
            // The entry is added even when no attribute matched, so any of its values may be null.
            entries.Add(entry);
        }
    }
    /// <summary>
    /// Reads the document section into a new descriptor, sending each child element through a
    /// name-to-index table to one of fourteen cases.
    /// </summary>
    private void ReadDocument(XmlReaderWrapper reader)
    {
        // Starting fresh means a second document section in the input discards everything the
        // first one set.
        document = new DocumentInfo2();
        while (reader.AdvanceToEnd(StringTable5.Lookup(-844710593)))
        {
            string elementName = reader.GetLocalName();
            if (elementName == null)
            {
                reader.SkipCurrentElement();
                continue;
            }

            // The table is built on first use and kept in the static IndexTables.IndexTable, so
            // every later instance reuses it instead of rebuilding it.
            if (IndexTables.IndexTable == null)
            {
                // The fourteen keys map to cases 0 to 13 below; a name not in the table falls
                // through to the else branch.
                System.Collections.Generic.Dictionary<string, int> dictionary
                = new System.Collections.Generic.Dictionary<string, int>(14);
                dictionary.Add(StringTable5.Lookup(-844728507), 0);
                dictionary.Add(StringTable5.Lookup(-844731958), 1);
                dictionary.Add(StringTable5.Lookup(-844710492), 2);
                dictionary.Add(StringTable5.Lookup(-844710474), 3);
                dictionary.Add(StringTable5.Lookup(-844710318), 4);
                dictionary.Add(StringTable5.Lookup(-844710332), 5);
                dictionary.Add(StringTable5.Lookup(-844710302), 6);
                dictionary.Add(StringTable5.Lookup(-844747364), 7);
                dictionary.Add(StringTable5.Lookup(-844729575), 8);
                dictionary.Add(StringTable5.Lookup(-844710278), 9);
                dictionary.Add(StringTable5.Lookup(-844725599), 10);
                dictionary.Add(StringTable5.Lookup(-844710391), 11);
                dictionary.Add(StringTable5.Lookup(-844710374), 12);
                dictionary.Add(StringTable5.Lookup(-844710281), 13);
                IndexTables.IndexTable = dictionary;
            }
            int index;
            // Example: an element whose local name equals the key registered with 0 goes to case
            // 0, and its text becomes the title.
            if (IndexTables.IndexTable.TryGetValue(elementName, out index))
            {
                switch (index)
                {
                    case 0:
                        document.SetTitle(reader.ReadText());
                        break;
                    // Builds a name, value and text triple: the two recognised attributes first,
                    // then the element text. A later element of this kind replaces the creator.
                    case 1:
                        {
                            NameValuePair3 pair = new NameValuePair3();
                            while (reader.MoveToNextNonNamespaceAttribute())
                            {
                                string attributeName = reader.GetLocalName();
                                if (attributeName != null)
                                {
                                    if (attributeName == StringTable5.Lookup(-844710357))
                                        pair.SetName(reader.GetValue());
                                    else if (attributeName == StringTable5.Lookup(-844710352))
                                        pair.SetValue(reader.GetValue());
                                }
                            }
                            pair.SetText(reader.ReadText());
                            document.SetCreator(pair);
                        }
                        break;
                    case 2:
                        document.SetSubject(reader.ReadText());
                        break;
                    case 3:
                        document.SetDescription(reader.ReadText());
                        break;
                    case 4:
                        document.SetPublisher(reader.ReadText());
                        break;
                    // Builds the same triple as case 1, but each element is appended, so any
                    // number of contributors are kept in input order.
                    case 5:
                        {
                            NameValuePair3 pair2 = new NameValuePair3();
                            while (reader.MoveToNextNonNamespaceAttribute())
                            {
                                string attributeName = reader.GetLocalName();
                                if (attributeName != null)
                                {
                                    if (attributeName == StringTable5.Lookup(-844710357))
                                        pair2.SetName(reader.GetValue());
                                    else if (attributeName == StringTable5.Lookup(-844710352))
                                        pair2.SetValue(reader.GetValue());
                                }
                            }
                            pair2.SetText(reader.ReadText());
                            document.Contributors().Add(pair2);
                        }
                        break;
                    case 6:
                        document.SetDate(reader.ReadText());
                        break;
                    case 7:
                        document.SetType(reader.ReadText());
                        break;
                    case 8:
                        document.SetFormat(reader.ReadText());
                        break;
                    case 9:
                        document.SetIdentifier(reader.ReadText());
                        break;
                    case 10:
                        document.SetOrigin(reader.ReadText());
                        break;
                    case 11:
                        document.SetLanguage(reader.ReadText());
                        break;
                    case 12:
                        document.SetRelation(reader.ReadText());
                        break;
                    case 13:
                        document.SetRights(reader.ReadText());
                        break;
                }
            }
            else
            {
                // Elements with no table entry are passed over with SkipCurrentElement.
                reader.SkipCurrentElement();
            }
        }
    }
    /// <summary>
    /// Collects one string per matching child element, taken from a single attribute.
    /// </summary>
    private void ReadNames(XmlReaderWrapper reader)
    {
        while (reader.AdvanceToEnd(StringTable5.Lookup(-844710447)))
        {
            string elementName = reader.GetLocalName();
            if (elementName == null || elementName != StringTable5.Lookup(-844710206))
            {
                reader.SkipCurrentElement();
                continue;
            }

            string text = null;
            while (reader.MoveToNextNonNamespaceAttribute())
            {
                string attributeName = reader.GetLocalName();
                if (attributeName == null)
                    continue;

                if (attributeName == StringTable5.Lookup(-844710188))
                    text = reader.GetValue();
            }
            // Elements lacking that attribute add nothing, so ReadNames never adds null. If the
            // attribute repeats, its last value wins.
            if (text == null) continue;

            names.Add(text);
        }
    }
    /// <summary>
    /// Mirrors ReadEntries for the fields section, building ItemEntry objects from three
    /// attributes.
    /// </summary>
    private void ReadFields(XmlReaderWrapper reader)
    {
        while (reader.AdvanceToEnd(StringTable5.Lookup(-844710427)))
        {
            string elementName = reader.GetLocalName();
            if (elementName == null || elementName != StringTable5.Lookup(-844710184))
            {
                reader.SkipCurrentElement();
                continue;
            }

            ProjectManifest.ItemEntry item = new ProjectManifest.ItemEntry();
            while (reader.MoveToNextNonNamespaceAttribute())
            {
                string attributeName = reader.GetLocalName();
                if (attributeName == null)
                    continue;

                if (attributeName == StringTable5.Lookup(-844747364))
                    item.SetId(reader.GetValue());
                else if (attributeName == StringTable5.Lookup(-844728507))
                    item.SetLabel(reader.GetValue());
                else if (attributeName == StringTable5.Lookup(-844710528))
                    item.SetDetail(reader.GetValue());
            }
            // Added even when no attribute matched, which leaves those values null.
            fields.Add(item);
        }
    }
    /// <summary>
    /// For each name, in list order, returns the first entry with exactly that Name. Names with no
    /// entry are left out, and entries that are not named are never returned. Example: names [a, b,
    /// a] with entries named b, a, a give [second entry, first entry, second entry], three items.
    /// </summary>
    public ProjectManifest.LinkEntry[] MatchEntries()
    {
        System.Collections.Generic.List<ProjectManifest.LinkEntry> list = new System.Collections.Generic.List<ProjectManifest.LinkEntry>();
        foreach (string name in names)
        {
            foreach (ProjectManifest.LinkEntry entry in entries)
            {
                // string == compares by value and ordinally, so case and accents must match.
                if (entry.Name() == name)
                {
                    list.Add(entry);
                    // Stopping here keeps only the first entry for a name even when several share
                    // it.
                    break;
                }
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Writes the root element, then the document, entries, names and fields sections, into a new
    /// MemoryStream set on the store. It needs a store, from the constructor or SetSource. The
    /// writer is flushed but not closed, and the stream it wrote to is left positioned after the
    /// written bytes, so whoever reads it must rewind first.
    /// </summary>
    public void Save()
    {
        // The new MemoryStream replaces whatever stream the store held; the writer then targets
        // the store's current stream.
        Source().SetStream(new System.IO.MemoryStream());
        System.Xml.XmlTextWriter xmlTextWriter
         = new System.Xml.XmlTextWriter(Source().GetStream(),
                 System.Text.Encoding.UTF8);
        xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
        xmlTextWriter.WriteStartDocument();
        // The root and section names use the same StringTable5 keys the constructor and section
        // readers match on, so saved sections are read back by the same branches.
        xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844710423), StringTable5.Lookup(-844710268));
        // Uses the four-argument overload: prefix, local name, namespace (null here) and value,
        // written as an attribute of the root.
        xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844732482), StringTable5.Lookup(-844731965),
          null, StringTable5.Lookup(-844731940));
        xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844732482), StringTable5.Lookup(-844731999),
          null, StringTable5.Lookup(-844731835));
        xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710750), StringTable5.Lookup(-844710239));
        xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710217), StringTable5.Lookup(-844710216));
        xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710065), StringTable5.Lookup(-844710041));
        xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844710593));
        // Each single-valued document field is written only when non-null, under the key the
        // reader's index table maps to the same setter; the title, for example, uses the key
        // registered as 0.
        if (document.Title() != null)
        {
            xmlTextWriter.WriteElementString(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844728507),
              StringTable5.Lookup(-844731940), document.Title());
        }
        if (document.Origin() != null)
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844725599),
              StringTable5.Lookup(-844731940));
            xmlTextWriter.WriteString(document.Origin());
            xmlTextWriter.WriteEndElement();
        }
        if (document.Identifier() != null)
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844710278),
              StringTable5.Lookup(-844731940));
            // This attribute is written, but case 9 of ReadDocument reads only the element's text.
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844728622), StringTable5.Lookup(-844710041));
            xmlTextWriter.WriteString(document.Identifier());
            xmlTextWriter.WriteEndElement();
        }
        if (document.Subject() != null)
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844710492),
              StringTable5.Lookup(-844731940));
            xmlTextWriter.WriteString(document.Subject());
            xmlTextWriter.WriteEndElement();
        }
        if (document.Description() != null)
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844710474),
              StringTable5.Lookup(-844731940));
            xmlTextWriter.WriteString(document.Description());
            xmlTextWriter.WriteEndElement();
        }
        if (document.Date() != null)
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844710302),
              StringTable5.Lookup(-844731940));
            xmlTextWriter.WriteString(document.Date());
            xmlTextWriter.WriteEndElement();
        }
        if (document.Publisher() != null)
        {
            xmlTextWriter.WriteElementString(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844710318),
              StringTable5.Lookup(-844731940), document.Publisher());
        }
        if (document.Type() != null)
        {
            xmlTextWriter.WriteElementString(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844747364),
              StringTable5.Lookup(-844731940), document.Type());
        }
        if (document.Format() != null)
        {
            xmlTextWriter.WriteElementString(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844729575),
              StringTable5.Lookup(-844731940), document.Format());
        }
        if (document.Language() != null)
        {
            xmlTextWriter.WriteElementString(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844710391),
              StringTable5.Lookup(-844731940), document.Language());
        }
        if (document.Relation() != null)
        {
            xmlTextWriter.WriteElementString(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844710374),
              StringTable5.Lookup(-844731940), document.Relation());
        }
        if (document.Rights() != null)
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844710035));
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710030), StringTable5.Lookup(-844710141));
            xmlTextWriter.WriteString(document.Rights());
            xmlTextWriter.WriteEndElement();
        }
        // The creator and each contributor carry name and value as prefixed attributes, using the
        // namespace key also given to the root, followed by their text.
        if (document.Creator() != null)
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844731958),
              StringTable5.Lookup(-844731940));
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710116), StringTable5.Lookup(-844710357),
              StringTable5.Lookup(-844710268), document.Creator().Name());
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710116), StringTable5.Lookup(-844710352),
              StringTable5.Lookup(-844710268), document.Creator().Value());
            xmlTextWriter.WriteString(document.Creator().Text());
            xmlTextWriter.WriteEndElement();
        }
        // Every contributor is written, in list order; unlike the single-valued fields above,
        // there is no null check on the list items.
        foreach (NameValuePair3 pair in document.Contributors())
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844710332),
              StringTable5.Lookup(-844731940));
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710116), StringTable5.Lookup(-844710357),
            StringTable5.Lookup(-844710268), pair.Name());
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710116), StringTable5.Lookup(-844710352),
              StringTable5.Lookup(-844710268), pair.Value());
            xmlTextWriter.WriteString(pair.Text());
            xmlTextWriter.WriteEndElement();
        }
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844710464));
        // Name, value and kind are written for every entry whether or not they are set.
        foreach (ProjectManifest.LinkEntry entry in Entries())
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844710405));
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844728622), entry.Name());
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710528), entry.Value());
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710652), entry.Kind());
            if (entry.Owner() != (null))
            {
                xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710507),
                  entry.Owner());
            }
            xmlTextWriter.WriteEndElement();
        }
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844710447));
        xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710109), StringTable5.Lookup(-844710146));
        foreach (string name in Names())
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844710206));
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710188), name);
            xmlTextWriter.WriteEndElement();
        }
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844710427));
        // Fields are written with the same three attribute keys ReadFields recognises, in id,
        // label, detail order.
        foreach (ProjectManifest.ItemEntry item in Fields())
        {
            xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844710184));
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844747364), item.Id());
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844728507), item.Label());
            xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710528), item.Detail());
            xmlTextWriter.WriteEndElement();
        }
        xmlTextWriter.WriteEndElement();
        // This closes the root; WriteEndDocument then closes any element still open, and Flush
        // pushes the buffered text into the stream.
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.WriteEndDocument();
        xmlTextWriter.Flush();
    }

    #endregion
    #endregion
}
