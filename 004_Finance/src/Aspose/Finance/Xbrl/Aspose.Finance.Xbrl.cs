/*
 * Builds the object model for XBRL facts and footnotes, reading either System.Xml nodes or inline
 * XHTML elements. Fact.Create looks at an instance child node's namespace and at the concept the
 * schema references declare for it, then returns an Item or a Tuple, or null when the node is not
 * a fact. FootnoteLink reads a footnoteLink element into locators, footnotes and arcs. Each
 * FootnoteArc keeps a reference to its link so it can match its from and to labels against the
 * link's lists when asked. The Inline classes hold what is read from inline documents: a Footnote
 * can be built from an InlineFootnote plus its continuation pieces, and an InlineFootnote from a
 * Footnote.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Xbrl.Inline;

namespace Aspose.Finance.Xbrl
{
    /// <summary>
    /// Represents a fact
    /// </summary>
    public abstract class Fact
    {
        private QualifiedName m_name;
        private string m_id;

        internal Fact()
        {
        }

        /// <summary>
        /// Takes the name from the node's local name, prefix and namespace URI exactly as they
        /// appear in the XML. The id comes from the id attribute through
        /// XbrlNames2.GetAttributeValue.
        /// </summary>
        internal Fact(XmlNode factNode)
        {
            this.m_name = new QualifiedName(factNode.LocalName, factNode.Prefix, factNode.NamespaceURI);
            this.m_id = XbrlNames2.GetAttributeValue(factNode, "id");
        }

        /// <summary>
        /// Gets or sets fact name
        /// </summary>
        public QualifiedName Name
        {
            get
            {
                return this.m_name;
            }

            set
            {
                this.m_name = value;
            }
        }

        /// <summary>
        /// Gets or sets unique ID
        /// </summary>
        public string Id
        {
            get
            {
                return this.m_id;
            }

            set
            {
                this.m_id = value;
            }
        }

        /// <summary>
        /// Turns one child node of an instance into a fact, or returns null. Comment nodes are
        /// skipped, and so are nodes whose namespace host is empty or equals one of the two XBRL
        /// namespace constants. Nodes whose concept is unknown to the schema references, or whose
        /// substitution group is not one of the four handled below, also give null.
        /// </summary>
        internal static Fact Create(XbrlInstance xbrl, XmlNode facts)
        {
            // Processing a data item
            Fact item = null;

            // The host is taken before the comment-node check. It is computed even for comments,
            // whose empty namespace yields null here.
            string namespaceName = GetNamespaceHost(facts.NamespaceURI);

            // The host string, not the full namespace URI, is what gets compared against
            // XbrlNames.Xbrl20NamespaceUrl and XbrlNames.XbrlInstanceNamespaceUrl.
            if (!string.IsNullOrEmpty(namespaceName) && !namespaceName.Equals(XbrlNames.Xbrl20NamespaceUrl) && !namespaceName.Equals(XbrlNames.XbrlInstanceNamespaceUrl) && facts.NodeType != XmlNodeType.Comment)
            {
                // The concept lookup uses the full namespace URI and the local name, not the host.
                Concept fa = xbrl.SchemaRefs.GetConcept(facts.NamespaceURI, facts.LocalName);
                if (fa != null)
                {
                    // Item, DimensionItem and HypercubeItem concepts all become a plain Item, and
                    // Tuple concepts become a Tuple. Any other substitution group leaves item
                    // null.
                    if (fa.SubstitutionGroup == ElementSubstitutionGroup.Item)
                    {
                        item = new Item(xbrl, fa, facts);
                    }
                    else if (fa.SubstitutionGroup == ElementSubstitutionGroup.Tuple)
                    {
                        item = new Tuple(xbrl, fa, facts);
                    }
                    else if (fa.SubstitutionGroup == ElementSubstitutionGroup.DimensionItem)
                    {
                        item = new Item(xbrl, fa, facts);
                    }
                    else if (fa.SubstitutionGroup == ElementSubstitutionGroup.HypercubeItem)
                    {
                        item = new Item(xbrl, fa, facts);
                    }
                }
            }

            // Callers get null for every node that is not a recognised fact, so they must check
            // the result before using it.
            return item;
        }

        /// <summary>
        /// Trims the URI and returns null for an empty one; otherwise returns the URI's host in
        /// lower case. A namespace that is not an absolute URI makes the Uri constructor throw
        /// UriFormatException. A URI with no host, such as a URN, gives an empty string, which
        /// Create then treats like a missing namespace.
        /// </summary>
        private static string GetNamespaceHost(string uri)
        {
            string namespaceName = null;
            uri = uri.Trim();
            if (!string.IsNullOrEmpty(uri))
            {
                Uri uriObj = new Uri(uri);
                namespaceName = uriObj.Host.ToLower();
            }

            return namespaceName;
        }
    }

    /// <summary>
    /// Represents a footnote in a link:footnoteLink element.
    /// </summary>
    public class Footnote : Resource
    {
        private string text;
        private string language;

        /// <summary>
        /// Creates instance of Footnote
        /// </summary>
        /// <param name="label"></param>
        public Footnote(string label)
        {
            this.Label = label;
        }

        /// <summary>
        /// The base Resource constructor reads the resource attributes from the node. The text is
        /// InnerText, so the text of nested markup is joined without the tags. Any attribute whose
        /// local name is lang is taken, whatever its prefix, and a later one overwrites an earlier
        /// one.
        /// </summary>
        internal Footnote(XmlNode node) : base(node)
        {
            this.text = node.InnerText;
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (attr.LocalName.Equals("lang"))
                {
                    this.language = attr.Value;
                }
            }
        }

        /// <summary>
        /// Copies id, role and title from the inline footnote, then joins its text with the
        /// non-empty continuation values in list order, separated by single spaces. The caller
        /// decides that order and which continuations belong to this footnote.
        /// </summary>
        internal Footnote(InlineFootnote footnote, List<InlineContinuation> continuationRepeats)
        {
            this.Id = footnote.Id;
            this.Role = footnote.FootnoteRole;
            this.Title = footnote.Title;
            string footnoteText = footnote.Text;

            if (continuationRepeats != null && continuationRepeats.Count > 0)
            {
                // continuationIndex controls the separator. It starts at 1 when the footnote
                // already has text, so every piece is preceded by a space. It starts at 0 when the
                // footnote text is empty, so the first piece is added without a leading space.
                int continuationIndex = 1;

                if (string.IsNullOrEmpty(footnoteText))
                {
                    footnoteText = string.Empty;
                    continuationIndex = 0;
                }

                foreach (InlineContinuation continuation in continuationRepeats)
                {
                    // Empty continuation values are skipped and do not advance continuationIndex.
                    // For example, footnote text "A" with continuations "B", "" and "C" gives "A B
                    // C". An empty footnote text with continuations "B" and "C" gives "B C".
                    if (!string.IsNullOrEmpty(continuation.Value))
                    {
                        if (continuationIndex == 0)
                        {
                            footnoteText = footnoteText + continuation.Value;
                        }
                        else
                        {
                            footnoteText = footnoteText + " " + continuation.Value;
                        }

                        continuationIndex++;
                    }
                }
            }

            // With no continuations, the footnote text is used unchanged, including null.
            this.Text = footnoteText;
            this.Language = footnote.Language;
        }

        /// <summary>
        /// Gets or sets Footnote text
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// Gets or sets language
        /// </summary>
        public string Language
        {
            get
            {
                return this.language;
            }

            set
            {
                this.language = value;
            }
        }
    }

    /// <summary>
    /// Represents footnote arc in a link:footnoteLink element.
    /// </summary>
    public class FootnoteArc : Arc
    {
        private FootnoteLink footnoteLink;

        /// <summary>
        /// Creates instance of FootnoteArc
        /// </summary>
        /// <param name="fromLabel"></param>
        /// <param name="toLabel"></param>
        public FootnoteArc(string fromLabel, string toLabel)
        {
            this.From = fromLabel;
            this.To = toLabel;
            // Fixes the arcrole to the fact-footnote arcrole, whatever the labels are.
            this.Arcrole = "http://www.xbrl.org/2003/arcrole/fact-footnote";
        }

        /// <summary>
        /// Keeps the owning link so that label lookups later search that link's current lists.
        /// </summary>
        internal FootnoteArc(XmlNode xbrlNode, FootnoteLink parent) : base(xbrlNode)
        {
            this.footnoteLink = parent;
        }

        internal FootnoteLink GetFootnoteLink()
        {
            return this.footnoteLink;
        }

        /// <summary>
        /// Gets the list of locators from this arc
        /// </summary>
        /// <returns></returns>
        public List<LocatorElement> GetFromLocs()
        {
            // Returns null, not an empty list, when there is no owning link or no From label.
            // Otherwise every locator whose label equals From is returned, using exact,
            // case-sensitive comparison, and the result is empty if none match.
            if (this.footnoteLink == null || string.IsNullOrEmpty(this.From))
            {
                return null;
            }

            List<LocatorElement> fromLocs = new List<LocatorElement>();
            foreach (LocatorElement loc in this.footnoteLink.Locators)
            {
                if (loc.Label.Equals(this.From))
                {
                    fromLocs.Add(loc);
                }
            }

            return fromLocs;
        }

        /// <summary>
        /// Gets the list of footnotes from this arc
        /// </summary>
        /// <returns></returns>
        public List<Footnote> GetToFootnotes()
        {
            // Mirrors GetFromLocs for the To label against the link's footnotes. It returns null
            // without a link or label, and otherwise returns every footnote whose label equals To,
            // which may be none.
            if (this.footnoteLink == null || string.IsNullOrEmpty(this.To))
            {
                return null;
            }

            List<Footnote> toFootnotes = new List<Footnote>();
            foreach (Footnote footnote in this.footnoteLink.Footnotes)
            {
                if (footnote.Label.Equals(this.To))
                {
                    toFootnotes.Add(footnote);
                }
            }

            return toFootnotes;
        }
    }

    /// <summary>
    /// Represents a footnote link element
    /// </summary>
    public class FootnoteLink
    {
        private List<LocatorElement> locators;
        private List<FootnoteArc> footnoteArcs;
        private List<Footnote> footnotes;
        private string title;
        private string id;

        /// <summary>
        /// Creates instance of FootnoteLink
        /// </summary>
        public FootnoteLink()
        {
        }

        /// <summary>
        /// Reads the id and title attributes by local name, ignoring their prefixes and any other
        /// attributes. It then sorts the children into the three lists.
        /// </summary>
        internal FootnoteLink(XmlNode xbrlNode)
        {
            foreach (XmlAttribute attr in xbrlNode.Attributes)
            {
                if (attr.LocalName.Equals("id"))
                {
                    this.id = attr.Value;
                    continue;
                }

                if (attr.LocalName.Equals("title"))
                {
                    this.title = attr.Value;
                    continue;
                }
            }

            // Children are classified by local name only, so a loc, footnote or footnoteArc in any
            // namespace is taken. Text, comments and other elements are ignored. Arcs resolve
            // their labels when queried, not here, so arcs may come before the locators and
            // footnotes they refer to.
            foreach (XmlNode xbrlChildNode in xbrlNode.ChildNodes)
            {
                if (xbrlChildNode.LocalName.Equals("loc"))
                {
                    this.Locators.Add(new LocatorElement(xbrlChildNode));
                    continue;
                }

                if (xbrlChildNode.LocalName.Equals("footnote"))
                {
                    this.Footnotes.Add(new Footnote(xbrlChildNode));
                    continue;
                }

                if (xbrlChildNode.LocalName.Equals("footnoteArc"))
                {
                    // Passing this gives each arc access to the locators and footnotes gathered
                    // from the same element.
                    this.FootnoteArcs.Add(new FootnoteArc(xbrlChildNode, this));
                    continue;
                }
            }
        }

        /// <summary>
        /// Gets list of locators
        /// </summary>
        public List<LocatorElement> Locators
        {
            get
            {
                // The list is created on first read, so this property never returns null even for
                // a link built with the public constructor.
                if (this.locators == null)
                {
                    this.locators = new List<LocatorElement>();
                }

                return this.locators;
            }
        }

        /// <summary>
        /// Gets list of footnote arcs
        /// </summary>
        public List<FootnoteArc> FootnoteArcs
        {
            get
            {
                // Created lazily like Locators, so the property never returns null.
                if (this.footnoteArcs == null)
                {
                    this.footnoteArcs = new List<FootnoteArc>();
                }

                return this.footnoteArcs;
            }
        }

        /// <summary>
        /// Gets list of footnotes
        /// </summary>
        public List<Footnote> Footnotes
        {
            get
            {
                // Created lazily like Locators, so the property never returns null.
                if (this.footnotes == null)
                {
                    this.footnotes = new List<Footnote>();
                }

                return this.footnotes;
            }
        }

        /// <summary>
        /// Gets or sets the link title
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// Gets or sets id for linkrole
        /// </summary>
        public string Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }
    }

    /// <summary>
    /// Carries an internal CacheEntry in options, which the public constructor leaves null.
    /// </summary>
    public class IOConfig
    {
        internal CacheEntry options;
        public IOConfig()
        {
        }
    }
}

namespace Aspose.Finance.Xbrl.Inline
{
    /// <summary>
    /// Represents a continuation
    /// </summary>
    public class InlineContinuation
    {
        private string id;
        private string continuedAt;
        private string value;

        internal InlineContinuation()
        {
        }

        /// <summary>
        /// The value is the element's whole text content. Only the continuedAt and id attributes
        /// are read, matched by local name, and a later match overwrites an earlier one.
        /// </summary>
        internal InlineContinuation(Aspose.Finance.Xbrl.Dom.Element xhtmlElement)
        {
            this.value = xhtmlElement.GetTextContent();
            foreach (Aspose.Finance.Xbrl.Dom.Attr attr in xhtmlElement.Attributes)
            {
                if (attr.LocalName.Equals("continuedAt"))
                {
                    this.continuedAt = attr.Value;
                }
                else if (attr.LocalName.Equals("id"))
                {
                    this.id = attr.Value;
                }
            }
        }

        /// <summary>
        /// Same reading as the element constructor, but for a System.Xml node, using InnerText for
        /// the value.
        /// </summary>
        internal InlineContinuation(XmlNode xhtmlNode)
        {
            this.value = xhtmlNode.InnerText;
            foreach (XmlAttribute attr in xhtmlNode.Attributes)
            {
                if (attr.LocalName.Equals("continuedAt"))
                {
                    this.continuedAt = attr.Value;
                }
                else if (attr.LocalName.Equals("id"))
                {
                    this.id = attr.Value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public string Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Gets or sets a ver.n:token Value specifying the "id" value of a footnote specified by a corresponding continuation element.
        /// </summary>
        public string ContinuedAt
        {
            get
            {
                return this.continuedAt;
            }

            set
            {
                this.continuedAt = value;
            }
        }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }
    }

    /// <summary>
    /// Represents fact defined in inline XHTML. 
    /// Fact could be also expressed using Inline XBRL.
    /// </summary>
    public abstract class InlineFact
    {
        private QualifiedName m_name;
        private string m_id;
        /// <summary>
        /// Every inline fact starts hidden until Hidden is set to false.
        /// </summary>
        private bool hidden = true;      
        

        internal InlineFact()
        {
        }

        /// <summary>
        /// Resolves the name attribute against the namespace declarations of the owning document.
        /// That document must be an InlineXbrlDocument, or the cast throws InvalidCastException. A
        /// missing or empty name leaves Name null.
        /// </summary>
        internal InlineFact(Aspose.Finance.Xbrl.Dom.Element element)
        {
            string name = string.Empty;
            foreach (Aspose.Finance.Xbrl.Dom.Attr attr in element.Attributes)
            {
                if (attr.LocalName.Equals("name"))
                {
                    name = attr.Value;
                    if (!string.IsNullOrEmpty(name))
                    {
                        this.m_name = new QualifiedName(element, name, ((InlineXbrlDocument)element.OwnerDocument).GetNamespaceDeclarations());
                    }
                }
                else if (attr.LocalName.Equals("id"))
                {
                    this.m_id = attr.Value;
                }
            }
        }

        internal InlineFact(XmlNode node)
        {
            // Unlike the element constructor, this builds a QualifiedName even when the name
            // attribute is missing, and it passes no namespace declarations.
            string name = XbrlNames2.GetAttributeValue(node, "name");
            this.m_name = new QualifiedName(node, name, null);
            this.m_id = XbrlNames2.GetAttributeValue(node, "id");
        }

        /// <summary>
        /// Gets or sets a value indicating whether fact is hidden.
        /// </summary>
        public bool Hidden
        {
            get
            {
                return this.hidden;
            }

            set
            {
                this.hidden = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public QualifiedName Name
        {
            get
            {
                return this.m_name;
            }

            set
            {
                this.m_name = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID for the inline fact
        /// </summary>
        public string Id
        {
            get
            {
                return this.m_id;
            }

            set
            {
                this.m_id = value;
            }
        }

        // This value identify the order of XHTML elements.
        internal decimal GetOrder()
        {
            decimal orderValue = new decimal(0);
            if (this is InlineTuple)
            {
                orderValue = ((InlineTuple)this).Order;
            }
            else if (this is InlineNonfraction)
            {
                orderValue = ((InlineNonfraction)this).Order;
            }
            else if (this is InlineFraction)
            {
                orderValue = ((InlineFraction)this).Order;
            }
            else if (this is InlineNonnumeric)
            {
                orderValue = ((InlineNonnumeric)this).Order;
            }

            return orderValue;
        }
    }

    /// <summary>
    /// Represents an inline footnote.
    /// </summary>
    public class InlineFootnote
    {
        private string continuedAt;
        /// <summary>
        /// Starts as the standard footnote role; a footnoteRole attribute on the source replaces
        /// it.
        /// </summary>
        private string footnoteRole = "http://www.xbrl.org/2003/role/footnote";
        private string id;
        private string title;
        private string footnoteText;
        private string language;
        /// <summary>
        /// Footnotes start hidden, as inline facts do.
        /// </summary>
        private bool hidden = true;

        internal InlineFootnote()
        {
        }

        /// <summary>
        /// Text is the element's whole text content. The attributes are matched by local name, so a
        /// prefixed lang attribute is read as the language, and a later attribute with the same
        /// local name overwrites an earlier one.
        /// </summary>
        internal InlineFootnote(Aspose.Finance.Xbrl.Dom.Element element)
        {
            this.footnoteText = element.GetTextContent();
            foreach (Aspose.Finance.Xbrl.Dom.Attr attr in element.Attributes)
            {
                if (attr.LocalName.Equals("continuedAt"))
                {
                    this.continuedAt = attr.Value;
                }
                else if (attr.LocalName.Equals("footnoteRole"))
                {
                    this.footnoteRole = attr.Value;
                }
                else if (attr.LocalName.Equals("id"))
                {
                    this.id = attr.Value;
                }
                else if (attr.LocalName.Equals("title"))
                {
                    this.title = attr.Value;
                }
                else if (attr.LocalName.Equals("lang"))
                {
                    this.language = attr.Value;
                }
            }
        }

        /// <summary>
        /// Matches the same five attributes by local name as the element constructor, with the text
        /// taken from InnerText.
        /// </summary>
        internal InlineFootnote(XmlNode node)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                this.footnoteText = node.InnerText;
                if (attr.LocalName.Equals("continuedAt"))
                {
                    this.continuedAt = attr.Value;
                }
                else if (attr.LocalName.Equals("footnoteRole"))
                {
                    this.footnoteRole = attr.Value;
                }
                else if (attr.LocalName.Equals("id"))
                {
                    this.id = attr.Value;
                }
                else if (attr.LocalName.Equals("title"))
                {
                    this.title = attr.Value;
                }
                else if (attr.LocalName.Equals("lang"))
                {
                    this.language = attr.Value;
                }
            }
        }

        /// <summary>
        /// Copies the fields a Footnote carries. ContinuedAt stays null and Hidden stays true, and
        /// any continuation text already joined into the footnote text comes along as part of Text.
        /// </summary>
        internal InlineFootnote(Footnote footnote)
        {
            this.Id = footnote.Id;
            this.FootnoteRole = footnote.Role;
            this.Title = footnote.Title;
            this.Text = footnote.Text;
            this.Language = footnote.Language;
        }

        /// <summary>
        /// Gets or sets the ContinuedAt
        /// </summary>
        public string ContinuedAt
        {
            get
            {
                return this.continuedAt;
            }

            set
            {
                this.continuedAt = value;
            }
        }

        /// <summary>
        /// Gets or sets the footnoteRole
        /// </summary>
        public string FootnoteRole
        {
            get
            {
                return this.footnoteRole;
            }

            set
            {
                this.footnoteRole = value;
            }
        }

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public string Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Gets or sets the Title
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// Gets or sets the Content - only text part will be added from Footnote object
        /// </summary>
        public string Text
        {
            get
            {
                return this.footnoteText;
            }

            set
            {
                this.footnoteText = value;
            }
        }

        /// <summary>
        /// Gets or sets the Language
        /// </summary>
        public string Language
        {
            get
            {
                return this.language;
            }

            set
            {
                this.language = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the footnote is hidden.
        /// </summary>
        public bool Hidden
        {
            get
            {
                return this.hidden;
            }

            set
            {
                this.hidden = value;
            }
        }
    }
}
