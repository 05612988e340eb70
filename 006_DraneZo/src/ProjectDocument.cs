/*
 * Holds a project document parsed from an XML resource: a list of items, a list of name strings, a
 * list of links and a descriptive record. The constructor stores the resource and parses it at
 * once, with LoadColor sending each section of the root element to its own loader and skipping
 * anything it does not recognise. The getters return the live lists and record, so callers edit
 * document state in place. Save rebuilds the whole XML into a new MemoryStream set on the source,
 * in a fixed section order, and ItemsByName joins the name list to the items by key.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

/// <summary>
/// Project document read from and written to an XML resource
/// </summary>
internal sealed class ProjectDocument
{

    #region constructor

    /// <summary>
    /// Initializes new instance of ProjectDocument class and reads its content.
    /// </summary>
    /// <param name="name">Resource holding the document.</param>
    public ProjectDocument(ResourceNode name)
    {
        // The resource must be stored before LoadColor runs, because loading reads the stream from
        // this field.
        _dcpScope = name;
        LoadColor();
    }

    #endregion

    #region fields
    /// <summary>
    /// Source resource, read by the constructor's load and written to by Save.
    /// </summary>
    private ResourceNode _dcpScope;
    /// <summary>
    /// Items in document order, filled by LoadWorkPlaces and written back as the items section.
    /// </summary>
    private readonly List<ItemEntry> _dcpWorkplaces = new List<ItemEntry>();
    /// <summary>
    /// Name strings; ItemsByName uses them to select items and to set their order.
    /// </summary>
    private readonly List<string> _dcpStyles = new List<string>();
    /// <summary>
    /// Links in document order, filled by LoadSkills.
    /// </summary>
    private readonly List<ResourceLink> _dcpSkills = new List<ResourceLink>();
    /// <summary>
    /// Replaced with a fresh record each time a descriptive section is loaded.
    /// </summary>
    private ReportDefinition _dcpGeneralInformation = new ReportDefinition();
    #endregion

    /// <summary>
    /// Gets the items
    /// </summary>
    public List<ItemEntry> Items()
    {
        // Returns the list itself, so anything added or removed through it is written by the next
        // Save.
        return this._dcpWorkplaces;
    }
    /// <summary>
    /// Gets the names
    /// </summary>
    public List<string> Names()
    {
        return this._dcpStyles;
    }

    /// <summary>
    /// Gets the links
    /// </summary>
    public List<ResourceLink> Links()
    {
        return this._dcpSkills;
    }

    /// <summary>
    /// Gets the descriptive information
    /// </summary>
    public ReportDefinition Metadata()
    {
        // Returns the live record; edits made through its setters are written by the next Save.
        return this._dcpGeneralInformation;
    }

    /// <summary>
    /// Gets the source resource
    /// </summary>
    public ResourceNode Source()
    {
        return this._dcpScope;
    }

    /// <summary>
    /// Changes only the target resource: the loaded content is kept and nothing is reparsed, so the
    /// next Save writes the current content into the new resource.
    /// </summary>
    public void SetSource(ResourceNode docProperties)
    {
        _dcpScope = docProperties;
    }

    #region methods

    /// <summary>
    /// Reads the document from the source resource
    /// </summary>
    private void LoadColor()
    {
        // With no resource or no stream, every collection stays empty and the record stays blank,
        // as set by the field initializers.
        if (this._dcpScope == null || this._dcpScope.GetStream() == null)
        {
            return;
        }

        // All section loaders receive this one cursor and move it further, so the position they
        // leave is where this loop resumes.
        XmlCursor oXmlReader = new XmlCursor(this._dcpScope.GetStream());

        // Each pass looks at the element the cursor reached inside the root and branches on its
        // local name; unrecognised sections are handed to SkipElement.
        while (oXmlReader.FindElement(StringDecoder2.GetString(1580670127)))
        {
            string localname = oXmlReader.GetLocalName();
            // Sections may appear in any order and more than once: the list loaders append to
            // their lists, while the descriptive loader starts a fresh record.
            if (localname == StringDecoder2.GetString(1580670177))
            {
                LoadGeneralInformation(oXmlReader);
            }
            else if (localname == StringDecoder2.GetString(1580670198))
            {
                LoadWorkPlaces(oXmlReader);
            }
            else if (localname == StringDecoder2.GetString(1580670087))
            {
                LoadStyles(oXmlReader);
            }
            else if (localname == StringDecoder2.GetString(1580670107))
            {
                LoadSkills(oXmlReader);
            }
            else
            {
                oXmlReader.SkipElement();
            }
        }
    }

    /// <summary>
    /// Reads the items
    /// </summary>
    /// <param name="oXmlReader">XML reader</param>
    private void LoadWorkPlaces(XmlCursor oXmlReader)
    {
        // Inside the items section, only children with the item element name are read; any other
        // child is skipped.
        while (oXmlReader.FindElement(StringDecoder2.GetString(1580670198)))
        {
            if (oXmlReader.GetLocalName() == StringDecoder2.GetString(1580670141))
            {
                ItemEntry wPlace = new ItemEntry();

                // Attributes are walked one at a time. Unrecognised ones are ignored, and missing
                // ones leave the entry's field null, yet the entry is still added.
                while (oXmlReader.HasNonNamespaceAttribute())
                {
                    string name = oXmlReader.GetLocalName();
                    // Names are compared by ordinal string equality; the label attribute uses the
                    // same constant that links use for their rel attribute.
                    if (name == StringDecoder2.GetString(1580718051))
                    {
                        wPlace.SetKey(oXmlReader.GetValue());
                    }
                    else if (name == StringDecoder2.GetString(1580670134))
                    {
                        wPlace.SetLabel(oXmlReader.GetValue());
                    }
                    else if (name == StringDecoder2.GetString(1580670010))
                    {
                        wPlace.SetTarget(oXmlReader.GetValue());
                    }
                    else if (name == StringDecoder2.GetString(1580670795))
                    {
                        // The note is optional; Save writes it back only when it is set.
                        wPlace.SetNote(oXmlReader.GetValue());
                    }
                }

                this._dcpWorkplaces.Add(wPlace);
            }
            else
            {
                oXmlReader.SkipElement();
            }
        }
    }

    /// <summary>
    /// Reads the names
    /// </summary>
    /// <param name="oXmlReader">XML reader</param>
    private void LoadStyles(XmlCursor oXmlReader)
    {
        while (oXmlReader.FindElement(StringDecoder2.GetString(1580670087)))
        {
            if (oXmlReader.GetLocalName() == StringDecoder2.GetString(1580670964))
            {
                // Starts as null so an entry without the identifier attribute is noticed and
                // dropped below.
                string sID = null;
                while (oXmlReader.HasNonNamespaceAttribute())
                {
                    if (oXmlReader.GetLocalName() == StringDecoder2.GetString(1580670858))
                    {
                        sID = oXmlReader.GetValue();
                    }
                }

                if (sID != null)
                {
                    this._dcpStyles.Add(sID);
                }
            }
            else
            {
                oXmlReader.SkipElement();
            }
        }
    }

    /// <summary>
    /// Reads the links
    /// </summary>
    /// <param name="oXmlReader">XML reader</param>
    private void LoadSkills(XmlCursor oXmlReader)
    {
        while (oXmlReader.FindElement(StringDecoder2.GetString(1580670107)))
        {
            if (oXmlReader.GetLocalName() == StringDecoder2.GetString(1580670878))
            {
                ResourceLink factor = new ResourceLink();

                // As with items, a link is added even when some attributes are absent, with those
                // fields left null; extra attributes are ignored.
                while (oXmlReader.HasNonNamespaceAttribute())
                {
                    string name = oXmlReader.GetLocalName();
                    if (name == StringDecoder2.GetString(1580698809))
                    {
                        factor.SetHref(oXmlReader.GetValue());
                    }
                    else if (name == StringDecoder2.GetString(1580717654))
                    {
                        factor.SetTitle(oXmlReader.GetValue());
                    }
                    else if (name == StringDecoder2.GetString(1580670134))
                    {
                        factor.SetRel(oXmlReader.GetValue());
                    }
                }

                this._dcpSkills.Add(factor);
            }
            else
            {
                oXmlReader.SkipElement();
            }
        }
    }

    /// <summary>
    /// Reads the descriptive information
    /// </summary>
    /// <param name="oXmlReader">XML reader</param>
    private void LoadGeneralInformation(XmlCursor oXmlReader)
    {
        // Starting a new record means a second descriptive section replaces the first rather than
        // merging with it.
        _dcpGeneralInformation = new ReportDefinition();
        while (oXmlReader.FindElement(StringDecoder2.GetString(1580670177)))
        {
            string localname = oXmlReader.GetLocalName();
            // An element with no local name is skipped before any name comparison.
            if (localname == null)
            {
                oXmlReader.SkipElement();
            }
            else if (localname == StringDecoder2.GetString(1580717654))
            {
                _dcpGeneralInformation.SetTitle(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580714219))
            {
                // Single-valued fields such as the owner keep only their last occurrence, because
                // each one overwrites the previous value; the repeated-entry branch appends
                // instead.
                _dcpGeneralInformation.SetOwner(ReadTriple(oXmlReader));
            }
            else if (localname == StringDecoder2.GetString(1580670810))
            {
                _dcpGeneralInformation.SetAuthor(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580670824))
            {
                _dcpGeneralInformation.SetSubject(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580670724))
            {
                _dcpGeneralInformation.SetKeywords(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580670842))
            {
                // Every repeated entry is appended, keeping document order.
                _dcpGeneralInformation.GetItems().Add(ReadTriple(oXmlReader));
            }
            else if (localname == StringDecoder2.GetString(1580670740))
            {
                _dcpGeneralInformation.SetHeader(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580698809))
            {
                _dcpGeneralInformation.SetFooter(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580716602))
            {
                _dcpGeneralInformation.SetCategory(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580670780))
            {
                _dcpGeneralInformation.SetComment(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580671922))
            {
                _dcpGeneralInformation.SetLocation(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580670927))
            {
                _dcpGeneralInformation.SetDepartment(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580670940))
            {
                _dcpGeneralInformation.SetStatus(oXmlReader.ReadText());
            }
            else if (localname == StringDecoder2.GetString(1580670761))
            {
                _dcpGeneralInformation.SetReference(oXmlReader.ReadText());
            }
            else
            {
                // Unrecognised descriptive elements are skipped, so their content is not read as
                // further fields.
                oXmlReader.SkipElement();
            }
        }
    }

    /// <summary>
    /// Reads a value with its two attributes
    /// </summary>
    /// <param name="oXmlReader">XML reader</param>
    /// <returns>The values read</returns>
    private static StringTriple ReadTriple(XmlCursor oXmlReader)
    {
        // Attributes come first and give the first and second values; the element's text then
        // becomes the third. Unknown attributes are ignored and absent ones stay unset.
        StringTriple customPropsBinding = new StringTriple();

        while (oXmlReader.HasNonNamespaceAttribute())
        {
            string name = oXmlReader.GetLocalName();
            if (name == StringDecoder2.GetString(1580670957))
            {
                customPropsBinding.SetFirstValue(oXmlReader.GetValue());
            }
            else if (name == StringDecoder2.GetString(1580670950))
            {
                customPropsBinding.SetSecondValue(oXmlReader.GetValue());
            }
        }

        customPropsBinding.SetThirdValue(oXmlReader.ReadText());
        return customPropsBinding;
    }

    /// <summary>
    /// Gets the items whose keys are listed in the names, in the order of the names
    /// </summary>
    public ItemEntry[] ItemsByName()
    {
        // For each name, in name order, the first item whose key matches by ordinal string
        // equality is taken and the inner search stops. A name with no matching item adds nothing,
        // and a repeated name adds the same item again. Example: names [b, a, x] with item keys
        // [a, b, b] give [first b item, a item]. Cost grows with the number of names times the
        // number of items.
        List<ItemEntry> result = new List<ItemEntry>();
        foreach (string name in _dcpStyles)
        {
            foreach (ItemEntry item in _dcpWorkplaces)
            {
                if (item.GetKey() == name)
                {
                    result.Add(item);
                    break;
                }
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Writes the document to a new stream of the source resource
    /// </summary>
    public void Save()
    {
        // The old stream is replaced rather than appended to; the writer then targets whatever the
        // source returns as its stream.
        this.Source().SetStream(new MemoryStream());
        // The writer is flushed at the end but never closed, so the stream is left open for the
        // caller.
        XmlTextWriter writer = new XmlTextWriter(this.Source().GetStream(), Encoding.UTF8);
        writer.Formatting = Formatting.Indented;
        writer.WriteStartDocument();

        // Root element in the namespace given by the second constant, followed by two prefixed
        // attributes passed with a null namespace argument and then three plain attributes.
        writer.WriteStartElement(StringDecoder2.GetString(1580670127), StringDecoder2.GetString(1580670906));
        writer.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580714192), null, StringDecoder2.GetString(1580714233));
        writer.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580714162), null, StringDecoder2.GetString(1580714838));
        writer.WriteAttributeString(StringDecoder2.GetString(1580670036), StringDecoder2.GetString(1580670551));
        writer.WriteAttributeString(StringDecoder2.GetString(1580670569), StringDecoder2.GetString(1580670590));
        writer.WriteAttributeString(StringDecoder2.GetString(1580670577), StringDecoder2.GetString(1580670489));

        // The descriptive section is always written, even when every field is null, in which case
        // it is an empty element.
        writer.WriteStartElement(StringDecoder2.GetString(1580670177));

        // Null fields are left out. The fields are written in this fixed order: title, location,
        // comment, author, subject, header, keywords, footer, category, department, status, note,
        // owner, then repeated entries. Reference is not written here.
        if (this._dcpGeneralInformation.GetTitle() != null)
        {
            // Most descriptive fields share one prefix and namespace; WriteElementString here and
            // the start, string and end sequence used elsewhere produce the same shape of element.
            writer.WriteElementString(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580717654), StringDecoder2.GetString(1580714233), this._dcpGeneralInformation.GetTitle());
        }

        if (this._dcpGeneralInformation.GetLocation() != null)
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580671922), StringDecoder2.GetString(1580714233));
            writer.WriteString(this._dcpGeneralInformation.GetLocation());
            writer.WriteEndElement();
        }

        if (this._dcpGeneralInformation.GetComment() != null)
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580670780), StringDecoder2.GetString(1580714233));
            // The comment element also gets a fixed attribute alongside its text.
            writer.WriteAttributeString(StringDecoder2.GetString(1580718051), StringDecoder2.GetString(1580670489));
            writer.WriteString(this._dcpGeneralInformation.GetComment());
            writer.WriteEndElement();
        }

        if (this._dcpGeneralInformation.GetAuthor() != null)
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580670810), StringDecoder2.GetString(1580714233));
            writer.WriteString(this._dcpGeneralInformation.GetAuthor());
            writer.WriteEndElement();
        }

        if (this._dcpGeneralInformation.GetSubject() != null)
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580670824), StringDecoder2.GetString(1580714233));
            writer.WriteString(this._dcpGeneralInformation.GetSubject());
            writer.WriteEndElement();
        }

        if (this._dcpGeneralInformation.GetHeader() != null)
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580670740), StringDecoder2.GetString(1580714233));
            writer.WriteString(this._dcpGeneralInformation.GetHeader());
            writer.WriteEndElement();
        }

        if (this._dcpGeneralInformation.GetKeywords() != null)
        {
            writer.WriteElementString(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580670724), StringDecoder2.GetString(1580714233), this._dcpGeneralInformation.GetKeywords());
        }

        if (this._dcpGeneralInformation.GetFooter() != null)
        {
            writer.WriteElementString(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1580714233), this._dcpGeneralInformation.GetFooter());
        }

        if (this._dcpGeneralInformation.GetCategory() != null)
        {
            writer.WriteElementString(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580716602), StringDecoder2.GetString(1580714233), this._dcpGeneralInformation.GetCategory());
        }

        if (this._dcpGeneralInformation.GetDepartment() != null)
        {
            writer.WriteElementString(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580670927), StringDecoder2.GetString(1580714233), this._dcpGeneralInformation.GetDepartment());
        }

        if (this._dcpGeneralInformation.GetStatus() != null)
        {
            writer.WriteElementString(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580670940), StringDecoder2.GetString(1580714233), this._dcpGeneralInformation.GetStatus());
        }

        if (this._dcpGeneralInformation.GetNote() != null)
        {
            // The note is written under a different, unprefixed element name with a fixed
            // attribute of its own, unlike the other fields.
            writer.WriteStartElement(StringDecoder2.GetString(1580670483));
            writer.WriteAttributeString(StringDecoder2.GetString(1580670500), StringDecoder2.GetString(1580670517));
            writer.WriteString(this._dcpGeneralInformation.GetNote());
            writer.WriteEndElement();
        }

        if (this._dcpGeneralInformation.GetOwner() != null)
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580714219), StringDecoder2.GetString(1580714233));
            // Owner and repeated entries write their triple as two namespaced attributes plus
            // element text, the same layout ReadTriple reads back.
            writer.WriteAttributeString(StringDecoder2.GetString(1580670658), StringDecoder2.GetString(1580670957), StringDecoder2.GetString(1580670906), this._dcpGeneralInformation.GetOwner().GetFirstValue());
            writer.WriteAttributeString(StringDecoder2.GetString(1580670658), StringDecoder2.GetString(1580670950), StringDecoder2.GetString(1580670906), this._dcpGeneralInformation.GetOwner().GetSecondValue());
            writer.WriteString(this._dcpGeneralInformation.GetOwner().GetThirdValue());
            writer.WriteEndElement();
        }

        // Repeated entries follow all single fields, one element per entry in list order.
        foreach (StringTriple element in this._dcpGeneralInformation.GetItems())
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580670842), StringDecoder2.GetString(1580714233));
            writer.WriteAttributeString(StringDecoder2.GetString(1580670658), StringDecoder2.GetString(1580670957), StringDecoder2.GetString(1580670906), element.GetFirstValue());
            writer.WriteAttributeString(StringDecoder2.GetString(1580670658), StringDecoder2.GetString(1580670950), StringDecoder2.GetString(1580670906), element.GetSecondValue());
            writer.WriteString(element.GetThirdValue());
            writer.WriteEndElement();
        }

        // Closes the descriptive section before the items section opens.
        writer.WriteEndElement();

        writer.WriteStartElement(StringDecoder2.GetString(1580670198));

        // Every item writes key, label and target whether or not they are set; the note attribute
        // appears only when it is not null.
        foreach (var item in this.Items())
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580670141));
            writer.WriteAttributeString(StringDecoder2.GetString(1580718051), item.GetKey());
            writer.WriteAttributeString(StringDecoder2.GetString(1580670134), item.GetLabel());
            writer.WriteAttributeString(StringDecoder2.GetString(1580670010), item.GetTarget());
            if (item.GetNote() != null)
            {
                writer.WriteAttributeString(StringDecoder2.GetString(1580670795), item.GetNote());
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteStartElement(StringDecoder2.GetString(1580670087));
        // The names section carries one fixed attribute before its entries.
        writer.WriteAttributeString(StringDecoder2.GetString(1580670677), StringDecoder2.GetString(1580670880));

        // Each name becomes an empty element, with the name held in the same attribute that
        // LoadStyles reads back.
        foreach (var item in this.Names())
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580670964));
            writer.WriteAttributeString(StringDecoder2.GetString(1580670858), item);
            writer.WriteEndElement();
        }

        writer.WriteEndElement();

        writer.WriteStartElement(StringDecoder2.GetString(1580670107));

        // Links always write all three attributes, under the names LoadSkills recognises.
        foreach (var item in this.Links())
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580670878));
            writer.WriteAttributeString(StringDecoder2.GetString(1580698809), item.GetHref());
            writer.WriteAttributeString(StringDecoder2.GetString(1580717654), item.GetTitle());
            writer.WriteAttributeString(StringDecoder2.GetString(1580670134), item.GetRel());
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        // Closes the root element; each of the four section elements was closed just before.
        writer.WriteEndElement();

        writer.WriteEndDocument();
        // Flush pushes buffered output into the stream; without it the stream could lack the end
        // of the document.
        writer.Flush();
    }
    #endregion

    /// <summary>
    /// Plain holder for one link's href, title and rel strings, all starting as null.
    /// </summary>
    internal sealed class ResourceLink
    {
        private string _dcpTemple;
        private string _dcpHyperlink;
        private string _dcpData;
        public string GetHref()
        {
            return this._dcpTemple;
        }
        public void SetHref(string value)
        {
            this._dcpTemple = value;
        }
        public string GetTitle()
        {
            return this._dcpHyperlink;
        }
        public void SetTitle(string value)
        {
            this._dcpHyperlink = value;
        }
        public string GetRel()
        {
            return this._dcpData;
        }
        public void SetRel(string value)
        {
            this._dcpData = value;
        }
    }
    /// <summary>
    /// Plain holder for one item's key, label, target and note; the key is what ItemsByName matches
    /// names against.
    /// </summary>
    internal sealed class ItemEntry
    {
        private string _dcpTemple;
        private string _dcpType;
        private string _dcpData;
        private string _dcpDescription;


        public string GetKey() { return _dcpTemple; }
        public void SetKey(string value) { _dcpTemple = value; }

        public string GetLabel() { return _dcpType; }
        public void SetLabel(string value) { _dcpType = value; }

        public string GetTarget() { return _dcpData; }
        public void SetTarget(string value) { _dcpData = value; }

        public string GetNote() { return _dcpDescription; }
        public void SetNote(string value) { _dcpDescription = value; }

    }
}
