/*
 * Supports XBRL processing with a string value type, a formatter that writes a Chinese weekday
 * character, a loader that reads a linkbase XML file, and a static helper class. The
 * LinkbaseLoader constructor opens and parses the file through LocalCacheService and looks up the
 * root element. LoadReferences then walks that root's direct children and adds roleRef and
 * arcroleRef entries to the given LinkbaseRef. XbrlNames2 fills all its string fields and lists in
 * its static constructor before any member is used. It also provides attribute lookups,
 * invariant-culture number formatting and parsing, path and URI resolution, and random identifier
 * generation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Dom;

/// <summary>
/// Holds one string value; passes 10 to the base constructor, and AssignFrom treats any source
/// reporting 10 from byl() as another TextValue.
/// </summary>
internal sealed class TextValue : ValueBase
{
    /// <summary>
    /// Stays null until SetText, SetValue or AssignFrom stores a value; GetText and GetValue return
    /// it as is.
    /// </summary>
    private string text;

    public TextValue ()
        : base (10)
    {
    }

    public string GetText ()
    {
        return text;
    }

    public void SetText (string value)
    {
        text = value;
    }

    public override object GetValue ()
    {
        return GetText ();
    }

    /// <summary>
    /// The cast throws InvalidCastException for any non-string object; a null argument passes
    /// through and stores null.
    /// </summary>
    public override void SetValue (object value)
    {
        SetText ((string)value);
    }

    /// <summary>
    /// Passes source.mzk() to byl before checking the kind, so if the kind is rejected and the
    /// exception is thrown, that call has already changed this object. Kind 7 reads the value from
    /// a ValueNode and casts it to string. Kind 10 copies the text from another TextValue. Returns
    /// this so calls can be chained.
    /// </summary>
    public override ValueBase AssignFrom (ValueBase source)
    {
        byl ((source.mzk ()));
        int kind = source.byl ();
        if (kind != 7)
        {
            if (kind != 10)
            {
                throw new ArgumentOutOfRangeException ();
            }

            SetText (((TextValue)source).GetText ());
        }
        else
        {
            // The cast throws InvalidCastException if the node holds a non-string value.
            SetText ((string)((ValueNode)source).ReadValue ());
        }

        return this;
    }

    /// <summary>
    /// Builds a new instance holding the same text and the same mzk() value; strings are immutable,
    /// so sharing the reference is enough.
    /// </summary>
    public override ValueBase Clone ()
    {
        var copy = new TextValue ();
        copy.SetText (text);
        copy.byl (mzk ());
        return copy;
    }
}

/// <summary>
/// Ignores the number options and the numeric value and uses only the day of the week of the date.
/// </summary>
internal sealed class ChineseWeekdayFormatter : DecoratedTextElement
{
    /// <summary>
    /// When true, a single space is written before the weekday character.
    /// </summary>
    private bool isReverseOrder;

    internal ChineseWeekdayFormatter (ColorParser parser, string prefix, string defNS, bool isReverseOrder)
        : base (parser, prefix, defNS)
    {
        this.isReverseOrder = isReverseOrder;
    }

    /// <summary>
    /// Every DayOfWeek member has a case, so exactly one character follows the optional space. For
    /// example, a Wednesday with isReverseOrder set appends " 三", and a Sunday without it appends
    /// "日".
    /// </summary>
    protected override void AppendBody (SectionMarkerSettings numOptions, DateTime date, double value, StringBuilder stringBuilder)
    {
        if (isReverseOrder)
        {
            stringBuilder.Append (" ");
        }

        switch (date.DayOfWeek)
        {
            case DayOfWeek.Sunday:
                stringBuilder.Append ('日');
                break;
            case DayOfWeek.Monday:
                stringBuilder.Append ('一');
                break;
            case DayOfWeek.Tuesday:
                stringBuilder.Append ('二');
                break;
            case DayOfWeek.Wednesday:
                stringBuilder.Append ('三');
                break;
            case DayOfWeek.Thursday:
                stringBuilder.Append ('四');
                break;
            case DayOfWeek.Friday:
                stringBuilder.Append ('五');
                break;
            case DayOfWeek.Saturday:
                stringBuilder.Append ('六');
                break;
        }
    }
}

/// <summary>
/// Parses one linkbase file when it is constructed; LoadReferences may then copy its reference
/// elements into a LinkbaseRef.
/// </summary>
internal class LinkbaseLoader
{
    /// <summary>
    /// Stays null if opening or loading the stream throws.
    /// </summary>
    internal XmlDocument document;

    private XmlNamespaceManager namespaceManager;

    /// <summary>
    /// Null when loading failed or when the document root does not match the XPath below.
    /// </summary>
    internal XmlNode rootNode;

    /// <summary>
    /// Catches and discards every exception, so a missing or malformed file yields an object with a
    /// null rootNode instead of an error. Callers must check rootNode before calling
    /// LoadReferences.
    /// </summary>
    internal LinkbaseLoader (string path)
    {
        Stream stream = null;
        try
        {
            stream = LocalCacheService.OpenStream (path);
            document = new XmlDocument ();
            // With no resolver, the load does not fetch external resources such as DTDs referenced
            // by the file.
            document.XmlResolver = null;
            document.Load (stream);
            if (stream != null)
            {
                // Closes the stream as soon as parsing is done. The finally block closes it again
                // and also covers the case where Load throws.
                stream.Close ();
            }

            // The manager shares the document's NameTable, so prefix and namespace lookups work
            // against the document's atomised names.
            namespaceManager = new XmlNamespaceManager (document.NameTable);
            namespaceManager.AddNamespace (XbrlNames2.NamespacePrefix, XbrlNames2.LinkbaseNamespaceUri);
            // The XPath matches a root named linkbase only when that element is in the linkbase
            // namespace. Otherwise rootNode is null.
            rootNode = document.SelectSingleNode ("/" + XbrlNames2.NamespacePrefix + ":linkbase", namespaceManager);
        }
        catch (FileNotFoundException)
        {
        }
        catch (Exception)
        {
        }
        finally
        {
            if (stream != null)
            {
                stream.Close ();
            }
        }
    }

    /// <summary>
    /// Requires a non-null rootNode, because both helpers iterate its children. Role references are
    /// added before arcrole references, each to its own collection.
    /// </summary>
    internal void LoadReferences (LinkbaseRef linkbaseRef, SchemaRefCollection schemaRefs)
    {
        LoadRoleReferences (linkbaseRef, schemaRefs);
        LoadArcroleReferences (linkbaseRef, schemaRefs);
    }

    private void LoadRoleReferences (LinkbaseRef linkbaseRef, SchemaRefCollection schemaRefs)
    {
        // Examines direct children only, not nested elements. Both the namespace URI and the local
        // name must match. Each match adds a new entry, so duplicate roleRef elements produce
        // duplicate entries.
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.NamespaceURI.Equals (XbrlNames2.LinkbaseNamespaceUri) && childNode.LocalName.Equals ("roleRef"))
            {
                linkbaseRef.RoleReferences.Add (new RoleReference (childNode, schemaRefs));
            }
        }
    }

    private void LoadArcroleReferences (LinkbaseRef linkbaseRef, SchemaRefCollection schemaRefs)
    {
        // Uses the same matching rules as LoadRoleReferences, but for arcroleRef elements.
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.NamespaceURI.Equals (XbrlNames2.LinkbaseNamespaceUri) && childNode.LocalName.Equals ("arcroleRef"))
            {
                linkbaseRef.ArcroleReferences.Add (new ArcroleReference (childNode, schemaRefs));
            }
        }
    }
}

/// <summary>
/// Static store of namespace URIs, attribute names and role strings, plus stateless helpers for XML
/// attributes, number conversion, paths and generated identifiers.
/// </summary>
internal sealed class XbrlNames2
{
    internal static string XbrlToken01;

    internal static string LinkbaseNamespaceUri;

    internal static string XbrlToken03;

    internal static string XbrlToken04;

    internal static string XbrlToken05;

    internal static string XbrlToken06;

    internal static string XbrlToken07;

    internal static string XbrlToken08;

    internal static string XbrlToken09;

    internal static string XbrlToken10;

    internal static string XbrlToken11;

    internal static string XbrlToken12;

    internal static string XbrlToken13;

    internal static string XbrlToken14;

    internal static string XbrlToken15;

    internal static string XbrlToken16;

    internal static string XbrlToken17;

    internal static string XbrlToken18;

    internal static string XbrlToken19;

    internal static string XbrlToken20;

    public static readonly string XbrlToken21;

    public static readonly string XbrlToken22;

    public static readonly string XbrlToken23;

    public static readonly string XbrlToken24;

    public static readonly string XbrlToken25;

    public static readonly string XbrlToken26;

    public static readonly string XbrlToken27;

    public static readonly string NamespacePrefix;

    public static readonly string XbrlToken29;

    public static readonly string XbrlToken30;

    public static readonly string XbrlToken31;

    public static readonly string XbrlToken32;

    public static readonly string XbrlToken33;

    public static readonly string XbrlToken34;

    public static readonly string XbrlToken35;

    public static readonly string XbrlToken36;

    public static readonly string XbrlToken37;

    public static readonly string XbrlToken38;

    internal static string XbrlToken39;

    internal static string XbrlToken40;

    internal static string XbrlToken41;

    internal static string XbrlToken42;

    internal static string XbrlToken43;

    internal static string XbrlToken44;

    internal static string XbrlToken45;

    internal static string XbrlToken46;

    internal static string XbrlToken47;

    internal static string XbrlToken48;

    internal static string XbrlToken49;

    internal static string XbrlToken50;

    internal static string XbrlToken51;

    internal static string XbrlToken52;

    internal static string XbrlToken53;

    internal static string XbrlToken54;

    internal static string XbrlToken55;

    internal static string XbrlToken56;

    internal static string XbrlToken57;

    internal static string XbrlToken58;

    internal static string XbrlToken59;

    internal static string XbrlToken60;

    internal static string XbrlToken61;

    internal static string XbrlToken62;

    internal static string XbrlToken63;

    internal static string XbrlToken64;

    internal static string XbrlToken65;

    internal static string XbrlToken66;

    internal static string XbrlToken67;

    internal static string XbrlToken68;

    internal static string XbrlToken69;

    internal static string XbrlToken70;

    internal static string XbrlToken71;

    /// <summary>
    /// Holds the values of XbrlToken69, XbrlToken70 and XbrlToken71, in that order.
    /// </summary>
    internal static List<string> PrimaryRoles;

    /// <summary>
    /// Holds the sixteen literal strings assigned in the static constructor, in array order.
    /// </summary>
    internal static List<string> SecondaryRoles;

    /// <summary>
    /// Searched only by IsKnownToken, using exact, case-sensitive comparison.
    /// </summary>
    private static string[] knownTokens;

    internal static readonly string ReservedToken;

    internal static readonly string FallbackToken;

    /// <summary>
    /// Fields are assigned in source order, and PrimaryRoles reads XbrlToken69 to XbrlToken71.
    /// Moving the list construction above those assignments would fill the list with nulls.
    /// </summary>
    static XbrlNames2 ()
    {
        XbrlToken01 = "http://www.w3.org/2001/XMLSchema-instance";
        LinkbaseNamespaceUri = "http://www.xbrl.org/2003/linkbase";
        XbrlToken03 = "http://www.w3.org/1999/xlink";
        XbrlToken04 = "http://www.w3.org/XML/1998/namespace";
        XbrlToken05 = "type";
        XbrlToken06 = "href";
        XbrlToken07 = "label";
        XbrlToken08 = "role";
        XbrlToken09 = "title";
        XbrlToken10 = "arcrole";
        XbrlToken11 = "show";
        XbrlToken12 = "actuate";
        XbrlToken13 = "from";
        XbrlToken14 = "to";
        XbrlToken15 = "order";
        XbrlToken16 = "priority";
        XbrlToken17 = "use";
        XbrlToken18 = "arc";
        XbrlToken19 = "locator";
        XbrlToken20 = "resource";
        XbrlToken21 = "simple";
        XbrlToken22 = "extended";
        XbrlToken23 = "http://www.w3.org/1999/xlink";
        XbrlToken24 = "arc";
        XbrlToken25 = "import";
        XbrlToken26 = "label";
        XbrlToken27 = "definitionLink";
        NamespacePrefix = "xsi";
        XbrlToken29 = "xlink";
        XbrlToken30 = "labelLink";
        XbrlToken31 = "referenceLink";
        XbrlToken32 = "xlink";
        XbrlToken33 = "xml";
        XbrlToken34 = "roleRef";
        XbrlToken35 = "arcroleRef";
        XbrlToken36 = "footnote";
        XbrlToken37 = "animations";
        XbrlToken38 = "networks";
        XbrlToken39 = "sparse";
        XbrlToken40 = "axis";
        XbrlToken41 = "dynamic";
        XbrlToken42 = "icon";
        XbrlToken43 = "documentationDetails";
        XbrlToken44 = "documentationVersion";
        XbrlToken45 = "documentationRevisionHistory";
        XbrlToken46 = "documentationDeprecation";
        XbrlToken47 = "roles";
        XbrlToken48 = "PSVI";
        XbrlToken49 = "href";
        XbrlToken50 = "type";
        XbrlToken51 = "http://www.w3.org/1999/xhtml";
        XbrlToken52 = "lang";
        XbrlToken53 = "schemaLocation";
        XbrlToken54 = "noNamespaceSchemaLocation";
        XbrlToken55 = "importance";
        XbrlToken56 = "match";
        XbrlToken57 = "group-key";
        XbrlToken58 = "group-starting-with";
        XbrlToken59 = "group-starting-either-with";
        XbrlToken60 = "group-ending-with";
        XbrlToken61 = "group-ending-either-with";
        XbrlToken62 = "group-containing";
        XbrlToken63 = "group-not-containing";
        XbrlToken64 = "group-containing-either";
        XbrlToken65 = "group-containing-both";
        XbrlToken66 = "locator";
        XbrlToken67 = "group-starting-and-ending";
        XbrlToken68 = "group-adjacent";
        XbrlToken69 = "subtree";
        XbrlToken70 = "from-top";
        XbrlToken71 = "nav-role";
        // Runs only after XbrlToken69 to XbrlToken71 are set, so the list captures their string
        // values.
        string[] primary = new string[3];
        primary [0] = XbrlToken69;
        primary[1] = XbrlToken70;
        primary[2] = XbrlToken71;
        PrimaryRoles = new List<string> (primary);
        var secondary = new string[16];
        secondary[0] = "roles";
        secondary[1] = "invalid";
        secondary[2] = "null";
        secondary[3] = "parameter";
        secondary[4] = "instance";
        secondary[5] = "cache";
        secondary[6] = "redirect";
        secondary[7] = "filter";
        secondary[8] = "use";
        secondary[9] = "concept";
        secondary[10] = "system";
        secondary[11] = "matches";
        secondary[12] = "in-document-order";
        secondary[13] = "true";
        secondary[14] = "instance-ignore";
        secondary[15] = "false";
        SecondaryRoles = new List<string> (secondary);
        // Entries are compared as whole strings, so a value matches only if it equals an entry
        // exactly, including case.
        knownTokens = new string[]
            {
                "A", "A0", "A1", "A4", "A5", "A8", "A9", "Aa", "Aa0", "Aa1", "Aa4", "Aa5", "Aa8", "Aa9", "Abbreviation",
                "Af", "Af0", "Af1", "Af4", "Af5", "Af8", "Af9", "Afa", "Ah", "Ah0", "Ah1", "Ah4", "Ah5", "Ah8", "Ah9",
                "Aha", "Amortization", "An", "An0", "An1", "An4", "An5", "An8", "An9", "Ana", "As", "As0", "As1", "As4",
                "As5", "As8", "As9", "Asa", "C", "C0", "C1", "C4", "C5", "C8", "C9", "Ca", "Ca0", "Ca1", "Ca4", "Ca5", "Ca8",
                "Ca9", "Cau", "Ce", "Ce0", "Ce1", "Ce4", "Ce5", "Ce8", "Ce9", "Cea", "Cf", "Cf0", "Cf1", "Cf4", "Cf5", "Cf8",
                "Cf9", "Cfa", "Cs", "Cs0", "Cs1", "Cs4", "Cs5", "Cs8", "Cs9", "Csa", "D", "D0", "D1", "D4", "D5", "D8", "D9",
                "Da", "Da0", "Da1", "Da4", "Da5", "Da8", "Da9", "Dau", "I", "I0", "I1", "I4", "I5", "I8", "I9", "Ia", "Ia0", "Ia1",
                "Ia4", "Ia5", "Ia8", "Ia9", "Iau", "Is", "Is0", "Is1", "Is4", "Is5", "Is8", "Is9", "Isa", "N", "N0", "N1", "N4",
                "N5", "N8", "N9", "Na", "Na0", "Na1", "Na4", "Na5", "Na8", "Na9", "Nau", "Nc", "Nc0", "Nc1", "Nc4", "Nc5",
                "Nc8", "Nc9", "Nca", "Ncau", "Ncf", "Ncf0", "Ncf1", "Ncf4", "Ncf5", "Ncf8", "Ncf9", "Ncfa", "Ne", "Ne0",
                "Ne1", "Ne4", "Ne5", "Ne8", "Ne9", "Nea", "Neau", "Nef", "Nef0", "Nef1", "Nef4", "Nef5", "Nef8", "Nef9",
                "Nefa", "Nf", "Nf0", "Nf1", "Nf4", "Nf5", "Nf8", "Nf9", "Nfa", "Ni", "Ni0", "Ni1", "Ni4", "Ni5", "Ni8",
                "Ni9", "Nia", "Niau", "Nif", "Nif0", "Nif1", "Nif4", "Nif5", "Nif8", "Nif9", "Nifa", "Ns", "Ns0", "Ns1",
                "Ns4", "Ns5", "Ns8", "Ns9", "Nsa", "Nsau", "Nsf", "Nsf0", "Nsf1", "Nsf4", "Nsf5", "Nsf8", "Nsf9", "Nsfa",
                "O", "O0", "O1", "O4", "O5", "O8", "O9", "Oa", "Oa0", "Oa1", "Oa4", "Oa5", "Oa8", "Oa9", "Oau", "Oc", "Oc0",
                "Oc1", "Oc4", "Oc5", "Oc8", "Oc9", "Oca", "Ocu", "Of", "Of0", "Of1", "Of4", "Of5", "Of8", "Of9", "Ofa", "Om",
                "Om0", "Om1", "Om4", "Om5", "Om8", "Om9", "Oma", "Oma6", "S", "S0", "S1", "S4", "S5", "S8", "S9", "Sa", "Sa0",
                "Sa1", "Sa4", "Sa5", "Sa8", "Sa9", "Su", "Su0", "Su1", "Su4", "Su5", "Su8", "Su9", "Sua", "Sud", "Sud0", "Sud1"
            };
        ReservedToken = "valid";
        FallbackToken = "Year";
    }

    /// <summary>
    /// Linear scan that stops at the first equal entry. A null argument returns false, because
    /// string.Equals(null) is false for every entry. For example, "A0" returns true and "a0"
    /// returns false.
    /// </summary>
    internal static bool IsKnownToken (string str)
    {
        var result = false;
        foreach (var token in knownTokens)
        {
            if (token.Equals (str))
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// True only for the values of XbrlToken69 and XbrlToken70; the third primary role,
    /// XbrlToken71, returns false. A null argument throws NullReferenceException.
    /// </summary>
    internal static bool IsLabelRole (string str)
    {
        var result = false;
        if (str.Equals (XbrlToken69) || str.Equals (XbrlToken70))
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// A name containing a colon is compared with each attribute's full prefixed Name; a name
    /// without one is compared with the LocalName only, so any prefix matches. For example,
    /// "xlink:href" matches only an attribute written with the xlink prefix, while "href" matches
    /// the first attribute whose local name is href. Returns the first match in attribute order, or
    /// null when none matches.
    /// </summary>
    internal static string GetAttributeValue (XmlNode node, string localName)
    {
        bool flag;
        if (localName.IndexOf (':') == -1)
        {
            flag = false;
        }
        else
        {
            flag = true;
        }

        string result;
        // XmlNode.Attributes is null for non-element nodes, so such a node makes this loop throw
        // NullReferenceException.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (!flag)
            {
                if (!attribute.LocalName.Equals (localName))
                {
                    continue;
                }

                result = attribute.Value;
                return result;
            }

            if (!attribute.Name.Equals (localName))
            {
                continue;
            }

            result = attribute.Value;
            return result;
        }

        return null;
    }

    /// <summary>
    /// Same matching rules as the XmlNode overload, applied to the Element and Attr types of the
    /// library's DOM.
    /// </summary>
    internal static string GetAttributeValue (Element element, string localName)
    {
        bool flag;
        if (localName.IndexOf (':') == -1)
        {
            flag = false;
        }
        else
        {
            flag = true;
        }

        string result;
        foreach (Attr attribute in element.Attributes)
        {
            if (!flag)
            {
                if (!attribute.LocalName.Equals (localName))
                {
                    continue;
                }

                result = attribute.Value;
                return result;
            }

            if (!attribute.Name.Equals (localName))
            {
                continue;
            }

            result = attribute.Value;
            return result;
        }

        return null;
    }

    /// <summary>
    /// Matches by local name only and updates just the first matching attribute. It never creates
    /// an attribute, so it returns false and changes nothing when no attribute has that name.
    /// </summary>
    internal static bool SetAttributeValue (XmlNode node, string localName, string value)
    {
        var result = false;
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals (localName))
            {
                attribute.Value = value;
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Compares the namespace URI and the local name, so the prefix used in the file does not
    /// matter. An unqualified XmlAttribute reports an empty NamespaceURI, which matches only an
    /// empty uri argument.
    /// </summary>
    internal static string GetAttributeValueByNs (XmlNode node, string uri, string localname)
    {
        string result;
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.NamespaceURI.Equals (uri) && attribute.LocalName.Equals (localname))
            {
                result = attribute.Value;
                return result;
            }
        }

        return null;
    }

    /// <summary>
    /// Unlike the XmlNode overload, this one checks NamespaceUri for null first, so an attribute
    /// without a namespace is skipped instead of throwing.
    /// </summary>
    internal static string GetAttributeValueByNs (Element element, string uri, string localname)
    {
        string result;
        foreach (Attr attribute in element.Attributes)
        {
            if (attribute.NamespaceUri != null && attribute.NamespaceUri.Equals (uri) &&
                attribute.LocalName.Equals (localname))
            {
                result = attribute.Value;
                return result;
            }
        }

        return null;
    }

    internal static bool IsEmpty (string str)
    {
        return string.IsNullOrEmpty (str);
    }

    /// <summary>
    /// All overloads format with the invariant culture, so the output does not depend on the thread
    /// culture; for example, 1.5 becomes "1.5" even under a culture that uses a decimal comma.
    /// </summary>
    internal static string ToInvariantString (double value)
    {
        return value.ToString (CultureInfo.InvariantCulture);
    }

    internal static string ToInvariantString (decimal value)
    {
        return value.ToString (CultureInfo.InvariantCulture);
    }

    internal static string ToInvariantString (int value)
    {
        return value.ToString (CultureInfo.InvariantCulture);
    }

    internal static string ToInvariantString (uint value)
    {
        return value.ToString (CultureInfo.InvariantCulture);
    }

    internal static string ToInvariantString (float value)
    {
        return value.ToString (CultureInfo.InvariantCulture);
    }

    internal static string ToInvariantString (short value)
    {
        return value.ToString (CultureInfo.InvariantCulture);
    }

    internal static string ToInvariantString (byte value)
    {
        return value.ToString (CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns null for a null or empty list; otherwise joins the items with single spaces, for
    /// example ["a", "b", "c"] gives "a b c". The index counter keeps a leading space off the first
    /// item.
    /// </summary>
    internal static string JoinQualifiedNames (List<string> list)
    {
        string result = null;
        if (list != null && list.Count > 0)
        {
            result = string.Empty;
            var index = 0;
            foreach (string str in list)
            {
                if (index == 0)
                {
                    result += str;
                }
                else
                {
                    result = result + " " + str;
                }

                index++;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns an empty string, not null, for a null or empty list, which differs from the string
    /// overload. Each item is converted with its own ToString before joining.
    /// </summary>
    internal static string JoinQualifiedNames (List<QualifiedName> list)
    {
        var result = string.Empty;
        if (list != null && list.Count > 0)
        {
            var names = new List<string> ();
            foreach (QualifiedName qualifiedName in list)
            {
                names.Add (qualifiedName.ToString ());
            }

            result = JoinQualifiedNames (names);
        }

        return result;
    }

    /// <summary>
    /// These parsers use the invariant culture, so "1.5" parses the same under any thread culture.
    /// Bad text throws FormatException, out-of-range values throw OverflowException, and null
    /// throws ArgumentNullException.
    /// </summary>
    internal static decimal ParseDecimal (string str)
    {
        return decimal.Parse (str, CultureInfo.InvariantCulture);
    }

    internal static double ParseDouble (string str)
    {
        return double.Parse (str, CultureInfo.InvariantCulture);
    }

    internal static int ParseInt (string str)
    {
        return int.Parse (str, CultureInfo.InvariantCulture);
    }

    internal static uint ParseUInt (string str)
    {
        return uint.Parse (str, CultureInfo.InvariantCulture);
    }

    internal static short ParseShort (string str)
    {
        return short.Parse (str, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Lower-cases the input first, so "TRUE" and "On" are accepted. Returns true for "true", "1"
    /// and "on", and false for "false" and "0". Every other input, including "off" and "yes",
    /// returns false. A null input throws NullReferenceException.
    /// </summary>
    internal static bool ParseBoolean (string input)
    {
        input = input.ToLower ();
        if ("false".Equals (input) || "0".Equals (input))
        {
            return false;
        }

        if ("true".Equals (input) || "1".Equals (input))
        {
            return true;
        }

        if ("on".Equals (input))
        {
            return true;
        }

        return "off".Equals (input) && false;
    }

    /// <summary>
    /// Hrefs starting with "file:" or "http:" (in any case) are returned unchanged. Otherwise a
    /// result is built only when href contains no platform separator and docPath is non-empty; in
    /// every other case the result is null. The directory part of docPath keeps its trailing
    /// separator, then prefix and href are appended. For example, docPath "C:\data\inst.xml" with
    /// href "lab.xml" and no prefix gives "C:\data\lab.xml".
    /// </summary>
    internal static string ResolveLocalPath (string docPath, string href, string prefix)
    {
        int slashIndex;
        string directory;
        string fullUrl = href.ToLower ();
        if (fullUrl.StartsWith ("file:"))
        {
            return href;
        }

        if (fullUrl.StartsWith ("http:"))
        {
            return href;
        }

        string result = null;
        int separatorIndex = href.IndexOf (Path.DirectorySeparatorChar);
        if (separatorIndex == -1 && !string.IsNullOrEmpty (docPath))
        {
            slashIndex = docPath.LastIndexOf (Path.DirectorySeparatorChar);
            if (slashIndex == -1)
            {
                // Falls back to a forward slash for URL-style document paths. If neither character
                // is found, slashIndex stays -1, Substring(0, 0) is empty, and the result is just
                // prefix plus href.
                slashIndex = docPath.LastIndexOf ('/');
            }

            directory = docPath.Substring (0, slashIndex + 1);
            if (!string.IsNullOrEmpty (prefix))
            {
                directory += prefix;
            }

            result = directory + href;
        }

        return result;
    }

    /// <summary>
    /// Returns "file:" and "http:" hrefs and rooted paths unchanged. Otherwise it resolves href
    /// against docPath as a base URI and turns any resulting file URI back into a plain path.
    /// </summary>
    internal static string ResolveUri (string docPath, string href, string prefix)
    {
        string fullUrl;
        var lowerInvariant = href.ToLower ();
        if (lowerInvariant.StartsWith ("file:"))
        {
            return href;
        }

        if (lowerInvariant.StartsWith ("http:"))
        {
            return href;
        }

        if (Path.IsPathRooted (lowerInvariant))
        {
            return href;
        }

        int slashIndex;
        string directory;
        try
        {
            // Throws when docPath is not an absolute URI or path, which leads to the manual join
            // below. AbsoluteUri is the escaped form, so, for example, a space in the path becomes
            // %20.
            var uri = new Uri (new Uri (docPath), href);
            fullUrl = uri.AbsoluteUri;
        }
        catch (Exception)
        {
            // Uses the same join as ResolveLocalPath, but falls back to the raw href instead of
            // null.
            int separatorIndex = href.IndexOf (Path.DirectorySeparatorChar);
            if (separatorIndex == -1 && !string.IsNullOrEmpty (docPath))
            {
                slashIndex = docPath.LastIndexOf (Path.DirectorySeparatorChar);
                if (slashIndex == -1)
                {
                    slashIndex = docPath.LastIndexOf ('/');
                }

                directory = docPath.Substring (0, slashIndex + 1);
                if (!string.IsNullOrEmpty (prefix))
                {
                    directory += prefix;
                }

                fullUrl = directory + href;
            }
            else
            {
                fullUrl = href;
            }
        }

        if (fullUrl.StartsWith ("file://"))
        {
            fullUrl = fullUrl.Substring (8);
            // A colon in the second position marks a drive letter, which must not get a leading
            // slash. The length check keeps the index in range.
            if (fullUrl.Length > 2 && fullUrl[1] != ':')
            {
                fullUrl = "/" + fullUrl;
            }
        }

        return fullUrl;
    }

    /// <summary>
    /// Returns false for null or empty input. The prefix test is case-sensitive, unlike the
    /// resolvers above, which lower-case the href first.
    /// </summary>
    internal static bool IsRemoteLocation (string path)
    {
        var result = false;
        if (!string.IsNullOrEmpty (path))
        {
            if (path.StartsWith ("file:") || path.StartsWith ("http:"))
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Splits on every colon. A single part gives a name with an empty namespace. Otherwise the
    /// first part is passed as the namespace argument and the second as the name, and any further
    /// parts are dropped. For example, "a:b:c" gives name "b" and namespace "a".
    /// </summary>
    internal static XmlQualifiedName ParseQualifiedName (string name)
    {
        XmlQualifiedName xmlQualifiedName = null;
        var parts = name.Split (':');
        if (parts.Length == 1)
        {
            xmlQualifiedName = new XmlQualifiedName (parts[0]);
        }
        else
        {
            xmlQualifiedName = new XmlQualifiedName (parts[1], parts[0]);
        }

        return xmlQualifiedName;
    }

    /// <summary>
    /// Returns a new dictionary on each call, so callers may change it without affecting other
    /// callers. A repeated key in this initializer would throw ArgumentException at the moment the
    /// map is created.
    /// </summary>
    internal static Dictionary<string, string> CreateNamespaceMap ()
    {
        return new Dictionary<string, string>
                   {
                       {
                           NamespacePrefix,
                           "http://www.w3.org/2001/XMLSchema-instance"
                       },
                       {
                           "xml",
                           "http://www.w3.org/2001/XMLSchema-instance"
                       },
                       {
                           "referenceLink",
                           "http://www.xbrl.org/2003/linkbase"
                       },
                       {
                           "xlink",
                           "http://www.w3.org/1999/xlink"
                       },
                       {
                           "http://www.w3.org/1998/namespace",
                           "locator"
                       }
                   };
    }

    /// <summary>
    /// Like CreateNamespaceMap, this builds a new eight-entry dictionary on each call. Adding an
    /// entry whose key is already present would make every call throw ArgumentException.
    /// </summary>
    internal static Dictionary<string, string> CreateRoleMap ()
    {
        return new Dictionary<string, string>
                   {
                       {
                           NamespacePrefix,
                           "simple"
                       },
                       {
                           "roleRef",
                           "from-top"
                       },
                       {
                           "http://xbrl.org/2004/ref-dimensions",
                           "nav-role"
                       },
                       {
                           "referenceLink",
                           "http://www.xbrl.org/2003/linkbase"
                       },
                       {
                           "xml",
                           "http://www.w3.org/2001/XMLSchema-instance"
                       },
                       {
                           "http://www.w3.org/1998/namespace",
                           "locator"
                       },
                       {
                           "xlink",
                           "http://www.w3.org/1999/xlink"
                       },
                       {
                           "type",
                           "http://www.w3.org/XML/1998/namespace"
                       }
                   };
    }

    /// <summary>
    /// A new instance is built each time; GetMappedName calls this on every lookup.
    /// </summary>
    internal static Dictionary<string, string> CreateInverseRoleMap ()
    {
        return new Dictionary<string, string>
                   {
                       {
                           "from-top",
                           "roleRef"
                       },
                       {
                           "nav-role",
                           "http://xbrl.org/2004/ref-dimensions"
                       },
                       {
                           "http://www.xbrl.org/2003/linkbase",
                           "referenceLink"
                       },
                       {
                           "http://www.w3.org/2001/XMLSchema-instance",
                           "xml"
                       },
                       {
                           "locator",
                           "http://www.w3.org/1998/namespace"
                       },
                       {
                           "http://www.w3.org/1999/xlink",
                           "xlink"
                       },
                       {
                           "http://www.w3.org/XML/1998/namespace",
                           "type"
                       },
                       {
                           "ll",
                           "http://www.w3.org/2001/XMLSchema"
                       }
                   };
    }

    /// <summary>
    /// Seeds System.Random from four bytes of cryptographic randomness, so calls made in quick
    /// succession do not share a seed. Each character is drawn with Next(0, Length), whose upper
    /// bound is exclusive, so every index in the pool is reachable. If all flags are false, the
    /// pool is empty and any positive length throws ArgumentOutOfRangeException from Substring; a
    /// length of 0 returns an empty string.
    /// </summary>
    internal static string GenerateRandomString (int length, bool includeLowerCase, bool includeUpperCase, bool includeNumeric,
                                                 bool includeSpecial, string additionalChar)
    {
        var bytes = new byte[4];
        new RNGCryptoServiceProvider ().GetBytes (bytes);
        var random = new Random (BitConverter.ToInt32 (bytes, 0));
        var result = string.Empty;
        string text = string.Empty;
        if (includeLowerCase)
        {
            // This lowercase set has no 'l', so the letter never appears in generated text.
            text += "abcdefghijkmnopqrstuvwxyz";
        }

        if (includeUpperCase)
        {
            text += "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        }

        if (includeNumeric)
        {
            text += "0123456789";
        }

        if (includeSpecial)
        {
            text += "~`!@#$%^&*()-_=+[{]};:>|./?";
        }

        for (var i = 0; i < length; i++)
        {
            result += text.Substring (random.Next (0, text.Length), 1);
        }

        return result;
    }

    /// <summary>
    /// The identifier helpers (NewLinkId, NewArcId, NewLocId, NewUniqueId) each add eight
    /// characters drawn from lowercase letters, uppercase letters and digits to their fixed prefix;
    /// for example, "ID" plus eight gives ten characters. The code does not check whether an
    /// identifier was generated before.
    /// </summary>
    internal static string NewLinkId ()
    {
        return "ID" + GenerateRandomString (8, true, true, true, false, string.Empty);
    }

    internal static string NewArcId ()
    {
        return "LBL" + GenerateRandomString (8, true, true, true, false, string.Empty);
    }

    internal static string NewLocId ()
    {
        return "URF" + GenerateRandomString (8, true, true, true, false, string.Empty);
    }

    internal static string NewUniqueId ()
    {
        return "TL" + GenerateRandomString (8, true, true, true, false, string.Empty);
    }

    /// <summary>
    /// Known keys return their mapped value; for example, "from-top" returns "roleRef". Any other
    /// role returns eight random uppercase letters, so repeated calls with the same unknown role
    /// give different results. A null role throws ArgumentNullException from ContainsKey.
    /// </summary>
    internal static string GetMappedName (string preferedRole)
    {
        var dictionary = CreateInverseRoleMap ();
        if (dictionary.ContainsKey (preferedRole))
        {
            return dictionary[preferedRole];
        }

        return GenerateRandomString (8, false, true, false, false, string.Empty);
    }
}
