/*
 * Reads a configuration record from XML, found by name in an archive or read from a stream, and
 * exposes its fields through paired get and set methods. LoadFromArchive finds a package entry,
 * opens its stream and passes it to LoadFromStream, which takes the first matching top-level node
 * and hands it to FromNode. FromNode fills a new instance from child elements first, then
 * attributes. The file also has a single shared holder for an element factory and a generic
 * per-type instance created on first use.
 */
using System;
using System.IO;
using System.Xml;

internal sealed class XmlConfig2
{
    /// <summary>
    /// Holds one item per child node of the matching element, in document order, or stays null if
    /// no such element appears.
    /// </summary>
    private NamedValue2[] entries;
    private string title;
    private string id;
    private string owner;
    private string author;
    /// <summary>
    /// Stays null when the attribute is missing or its text does not parse as a date.
    /// </summary>
    private DateTime? updatedAt;

    internal NamedValue2[] GetEntries()
    {
        return this.entries;
    }

    internal void SetEntries(NamedValue2[] obj)
    {
        this.entries = obj;
    }

    internal string GetTitle()
    {
        return this.title;
    }

    internal void SetTitle(string obj)
    {
        this.title = obj;
    }

    internal string GetId()
    {
        return this.id;
    }

    internal void SetId(string obj)
    {
        this.id = obj;
    }

    internal string GetOwner()
    {
        return this.owner;
    }

    internal void SetOwner(string obj)
    {
        this.owner = obj;
    }

    internal string GetAuthor()
    {
        return this.author;
    }

    internal void SetAuthor(string obj)
    {
        this.author = obj;
    }

    internal DateTime? GetUpdatedAt()
    {
        return this.updatedAt;
    }

    internal void SetUpdatedAt(DateTime? obj)
    {
        this.updatedAt = obj;
    }

    /// <summary>
    /// Returns null when no entry is found; otherwise the result is whatever LoadFromStream
    /// returns, which may also be null.
    /// </summary>
    internal static XmlConfig2 LoadFromArchive(ArchiveWriter2 pdfDocument, string name, string[] fileExists)
    {
        PackageEntry entry = PdfHelpers.FindEntryWithFallback(pdfDocument, name, fileExists);
        if (entry == null)
        {
            return null;
        }
        // The using block disposes the entry's stream once parsing is done, including when parsing
        // throws.
        using (ResourceStream resourceStream = entry.dfld())
        {
            return XmlConfig2.LoadFromStream(resourceStream);
        }
    }

    internal static XmlConfig2 LoadFromStream(Stream stream2)
    {
        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver set, the document does not fetch external resources named in the XML
        // while loading.
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(stream2);
        // Only the document's direct children are checked; the first one whose name matches,
        // ignoring case, wins, and null is returned if none does.
        foreach (XmlNode xmlNode in xmlDocument.ChildNodes)
        {
            if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580952150), StringComparison.OrdinalIgnoreCase))
            {
                return XmlConfig2.FromNode(xmlNode);
            }
        }
        return null;
    }

    internal static XmlConfig2 FromNode(XmlNode cGARMENIX2Xml)
    {
        XmlConfig2 config = new XmlConfig2();
        XmlConfig2.ReadChildElements(cGARMENIX2Xml, config);
        XmlConfig2.ReadAttributes(cGARMENIX2Xml, config);
        return config;
    }

    /// <summary>
    /// If a matching element appears more than once, the later one overwrites the earlier value.
    /// </summary>
    private static void ReadChildElements(XmlNode cGARMENIX2Xml, XmlConfig2 cGARMENIX2Descriptor)
    {
        foreach (XmlNode xmlNode in cGARMENIX2Xml.ChildNodes)
        {
            if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580458477), StringComparison.OrdinalIgnoreCase))
            {
                // Every child node is parsed, so the array length equals the child count,
                // including any non-element nodes.
                NamedValue2[] array = new NamedValue2[xmlNode.ChildNodes.Count];
                for (int num = 0; num < xmlNode.ChildNodes.Count; num++)
                {
                    array[num] = NamedValue2.Parse(xmlNode.ChildNodes[num]);
                }
                cGARMENIX2Descriptor.SetEntries(array);
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580953103), StringComparison.OrdinalIgnoreCase))
            {
                cGARMENIX2Descriptor.SetTitle(xmlNode.InnerText);
            }
        }
    }

    private static void ReadAttributes(XmlNode cGARMENIX2Xml, XmlConfig2 cGARMENIX2Descriptor)
    {
        foreach (XmlAttribute xmlAttribute in cGARMENIX2Xml.Attributes)
        {
            if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
            {
                cGARMENIX2Descriptor.SetId(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1581236023), StringComparison.OrdinalIgnoreCase))
            {
                cGARMENIX2Descriptor.SetOwner(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
            {
                cGARMENIX2Descriptor.SetAuthor(xmlAttribute.Value);
            }
            else
            {
                DateTime value2;
                // A date that fails to parse is skipped without error, keeping any value already
                // set.
                if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580230178), StringComparison.OrdinalIgnoreCase) && DateTime.TryParse(xmlAttribute.Value, out value2))
                {
                    cGARMENIX2Descriptor.SetUpdatedAt(new DateTime?(value2));
                }
            }
        }
    }
}
internal sealed class SharedState
{
    public ElementFactory GetProvider()
    {
        return this.provider;
    }

    public void SetProvider(ElementFactory value)
    {
        this.provider = value;
    }

    public static SharedState GetInstance()
    {
        return SharedState.instance;
    }

    /// <summary>
    /// The private constructor and static readonly field give a single instance, created with a
    /// default factory that SetProvider can later replace.
    /// </summary>
    private SharedState()
    {
        this.provider = ShapeFactory5.GetInstance();
    }

    private ElementFactory provider;
    private static readonly SharedState instance = new SharedState();
}
internal sealed class LazyHolder<T0> where T0 : class, new()
{
    internal static T0 Get()
    {
        // The first check skips the lock once the instance exists; the second, inside the lock,
        // stops two threads from each creating one.
        if (LazyHolder<T0>.instance == null)
        {
            lock (LazyHolder<T0>.syncRoot)
            {
                if (LazyHolder<T0>.instance == null)
                {
                    LazyHolder<T0>.instance = Activator.CreateInstance<T0>();
                }
            }
        }
        return LazyHolder<T0>.instance;
    }

    private static T0 instance;
    private static object syncRoot = new object();
}
