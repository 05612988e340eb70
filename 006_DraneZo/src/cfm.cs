/*
 * Loads an XFA XML packet from a stream object into an XML DOM and gives dotted-path get and set
 * access to nodes under the template's data element. The packet comes either from one stream or
 * from a list of alternating name and stream entries whose streams are joined. DOM change events
 * go to OnUpdateFromXFA, which writes the affected part back Flate-encoded. While suspended, it
 * only records the change until Resume calls SubmitForm. Paths split on unescaped dots, "\." means
 * a literal dot, and "name[n]" picks the nth child with that local name. Two small helpers follow:
 * a weak-keyed registry of script values and a writer that emits a string list in brackets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

/// <summary>
/// Proxy class for xforms
/// </summary>
internal sealed class XmlConfigStore
{
    /// <summary>
    /// Stream object left after unwrapping in the constructor; in the list form, GetFieldPath and
    /// UpdateFieldFromXFA index its GetSdl() entries by position.
    /// </summary>
    private IStreamObject m_xfasValue;
    // Xml document
    private SafeXmlDocument m_xfaDom;
    /// <summary>
    /// Binds the prefixes xdp, template and xfadata1 to xfadata5 to namespaces found while parsing;
    /// every XPath query in this class uses these prefixes.
    /// </summary>
    private XmlNamespaceManager m_namespaceManager;
    /// <summary>
    /// True between Suspend and Resume; while set, change events are only recorded, not written
    /// back.
    /// </summary>
    private Boolean m_prevent;
    /// <summary>
    /// Cached by GetFieldPath on first use and never recomputed; entry i names the stream that
    /// UpdateFieldFromXFA writes for index i.
    /// </summary>
    private string[] m_pathFields;
    /// <summary>
    /// Maps a field index to the last changed node for it, so a later change to the same index
    /// replaces the earlier one.
    /// </summary>
    private DefaultValueDictionary<Int32, XmlNode> m_changedFields;
    /// <summary>
    /// Set by every recorded change, including the single-stream case, where m_changedFields stays
    /// empty.
    /// </summary>
    private Boolean m_fieldChanged;

    public XmlConfigStore(IStreamObject xfas)
    {
        m_changedFields = new DefaultValueDictionary<int, XmlNode>();
        // A list with exactly one entry is replaced by that entry and then handled like any other
        // object.
        if (xfas.HasSdl())
        {
            //Search into main 
            if (xfas.GetSdl().GetCount() == 1)
                xfas = xfas.GetSdl()[0];
        }

        // When HasWav reports true, the object is replaced by what Resolve returns through its
        // IChannelState view.
        if (xfas.HasWav())
            xfas = (xfas as IChannelState).Resolve();

        m_xfasValue = xfas;

        m_xfaDom = new SafeXmlDocument();
        // Using for storing Namespaces - needs for root node
        DefaultValueDictionary<string, string> NS = new DefaultValueDictionary<string, string>();

        if (xfas.HasAbma())
        {
            using (IStreamSession session = xfas.GetAbma().Source())
            {
                // ParseXMLStream reads this stream to the end and then seeks it back to 0, so the
                // Load below reads the same bytes again from the start.
                System.IO.Stream m_baseStream = xfas.GetAbma().Source().GetReadStream();

                if (m_baseStream.Length == 0)
                    throw new Exception("Impossible to parse xml data stream, it's empty.");
                ParseXMLStream(m_baseStream, NS);

                XmlTextReader reader = new XmlTextReader(m_baseStream);
                reader.DtdProcessing = DtdProcessing.Prohibit;
                m_xfaDom.Load(reader);
            }
        }
        else if (xfas.HasSdl())
        {
            // Collects the bytes of every usable value stream in list order, so the parts are
            // parsed as one document.
            System.IO.MemoryStream totalStream = new System.IO.MemoryStream();

            // Entries come in pairs: an even index holds the name and the next index holds the
            // stream. With 5 entries, i takes 0 and 2, and entry 4 is ignored.
            for (Int32 i = 0; i + 1 < xfas.GetSdl().GetCount(); i += 2)
            {
                IStreamObject xkey = xfas.GetSdl()[i];
                IStreamObject xvalue = xfas.GetSdl()[i + 1];

                string xkey_value = null;
                // The name comes from the trimmed Yuv value; if an Epg token is also present, that
                // token wins because it is read second.
                if (xkey.GetYuv() != null)
                {
                    xkey_value = xkey.GetYuv().GetTrimmedValue();
                }

                if (xkey.GetEpg() != null)
                {
                    xkey_value = xkey.GetEpg().ReadToken();
                }

                // Pairs without a name or without an Abma stream are skipped and add nothing to
                // totalStream.
                if (xvalue.GetAbma() != null && xkey_value != null)
                {
                    using (IStreamSession session = xvalue.GetAbma().Source())
                    {
                        // The buffer is sized from the stream length and filled with one Read call
                        // before its bytes are appended.
                        Byte[] data = new Byte[xvalue.GetAbma().Source().GetReadStream().Length];

                        xvalue.GetAbma().Source().GetReadStream().Read(data, 0, data.Length);
                        totalStream.Write(data, 0, data.Length);

                        using (System.IO.MemoryStream m = new System.IO.MemoryStream(data))
                        {
                            // Parse errors in a single part only cost that part's namespace
                            // entries; its bytes have already been added to totalStream.
                            try
                            {
                                ParseXMLStream(m, NS);
                            }
                            catch (Exception ec)
                            {
                                CommonHelpers.IgnoreException(ec);
                            }
                        }
                    }
                }
            }

            // Rewinds after writing so the reader starts at the first byte.
            totalStream.Seek(0, System.IO.SeekOrigin.Begin);

            if (totalStream.Length == 0)
                throw new Exception("Impossible to parse xml data stream, it's empty.");

            XmlTextReader tr = new XmlTextReader(totalStream);
            tr.DtdProcessing = DtdProcessing.Prohibit;
            // If the joined bytes fail to load, m_xfaDom stays empty, and GetRootElement then
            // returns null for later lookups.
            try
            {
                m_xfaDom.Load(tr);
            }
            catch (Exception)
            { }
        }
        else
        {
            throw new ConfigurationException("Current node for XFA is none");
        }

        // Prefixes are bound only after loading, using the document's own name table.
        m_namespaceManager = new XmlNamespaceManager(m_xfaDom.NameTable);
        m_namespaceManager.AddNamespace("template", "http://www.xfa.org/schema/xfa-template/");
        // Element names collected in NS act as namespace URIs here. xdp and xfadata5 fall back to
        // fixed URIs, while xfadata1, xfadata2 and xfadata3 are bound only when the matching
        // element was seen.
        if (NS.ContainsKey("xdp"))
            m_namespaceManager.AddNamespace("xdp", NS["xdp"]);
        else
            m_namespaceManager.AddNamespace("xdp", "http://ns.adobe.com/xdp/");
        if (NS.ContainsKey("xfa"))
            m_namespaceManager.AddNamespace("xfadata1", NS["xfa"]);
        if (NS.ContainsKey("data"))
            m_namespaceManager.AddNamespace("xfadata2", NS["data"]);
        if (NS.ContainsKey("Template"))
            m_namespaceManager.AddNamespace("xfadata3", NS["Template"]);
        if (NS.ContainsKey("form"))
            m_namespaceManager.AddNamespace("xfadata5", NS["form"]);
        else
            m_namespaceManager.AddNamespace("xfadata5", "http://www.xfa.org/schema/xfa-form/2.8/");
        // Handlers are attached after loading, so building the DOM in the constructor raises no
        // write-backs.
        m_xfaDom.NodeChanged += new XmlNodeChangedEventHandler(OnUpdateFromXFA);
        m_xfaDom.NodeInserted += new XmlNodeChangedEventHandler(OnUpdateFromXFA);
        m_xfaDom.NodeRemoved += new XmlNodeChangedEventHandler(OnUpdateFromXFA);
    }

    /// <summary>
    /// Parse "[count]" in node name
    /// </summary>
    private static int PathGetIndex(string nodename)
    {
        // Reads the number between the first '[' and the first ']': "field[2]" gives 2. A name
        // without brackets, or with text that fails TryParse, gives 0.
        Int32 idx = 0;

        if (nodename.IndexOf('[') != -1)
        {
            if (nodename.IndexOf(']') != -1)
            {
                Int32 start = nodename.IndexOf('[') + 1;
                Int32.TryParse(nodename.Substring(start, nodename.IndexOf(']') - start), out idx);
            }
        }

        return idx;
    }

    /// <summary>
    /// Parse "[count]" in node name
    /// </summary>
    private static string PathGetName(string nodename)
    {
        // Cuts the name at the first '[': "field[2]" gives "field".
        string res = nodename;

        if (nodename.IndexOf('[') != -1)
            res = nodename.Remove(nodename.IndexOf('['));

        return res;
    }

    /// <summary>
    /// Counts the children that match by local name and returns the idx-th match, counting from
    /// zero. For children a, b, a, the part "a[1]" returns the third child. If there are fewer
    /// matches, the result is null.
    /// </summary>
    private static XmlNode FindParentXmlNode(ref XmlNode root, string nodename)
    {
        Int32 idx = PathGetIndex(nodename);
        string name = PathGetName(nodename);
        Int32 cur = 0;
        XmlNode res = null;
        int i = 0;

        cur = 0;
        res = null;

        //Трохи складний пошук для того щоб вдалося знайти нода знаючи його індекс в груп нодів з однаковим імям
        for (i = 0; i < root.ChildNodes.Count; i++)
        {
            // The name "*" matches every child whatever its name, so "*[1]" is simply the second
            // child.
            if (root.ChildNodes[i].LocalName == name || name == "[*]" || name == "*")
                if (cur++ == idx)
                {
                    res = root.ChildNodes[i];
                    break;
                }
        }

        return res;
    }

    /// <summary>
    /// Find node; missing parts are skipped if lenient, otherwise null is returned
    /// </summary>
    private XmlNode FindXmlNode(string path, Boolean lenient)
    {
        // Lookups start at the "data" child of the template subform that GetRootElement returns.
        if ((GetRootElement() == null) || (GetRootElement()["data"] == null))
        {
            return null;
        }
        XmlNode root = GetRootElement()["data"];
        string[] nodes = SplitPath(path);

        for (int i = 0; i < nodes.Length; i++)
        {
            string nodename = nodes[i];

            XmlNode res = FindParentXmlNode(ref root, nodename);
            
            // In strict mode the first missing part ends the search with null.
            if ((res == null) && !lenient)
            {
                return null;
            }

            // In lenient mode a missing middle part is skipped and the search stays on the current
            // node. For "a.x.b" with x missing, b is looked up under a. A missing last part still
            // yields null.
            if ((res != null) || (i == nodes.Length - 1))
                root = res;
        }

        return root;
    }

    /// <summary>
    /// Recurrent function - builds a label for the node from its enclosing subforms
    /// </summary>
    internal string BuildPathLabel(XmlNode node, StringBuilder path)
    {
        // Walks up through the parents until it reaches the "data" element or the document. Each
        // time it meets pageSet, subform or subformSet, it puts a label at the front of the
        // builder.
        if ((node.ParentNode != null) && (node.LocalName != "data"))
        {
            if (node.Name == "pageSet" || node.Name == "subformSet" || node.Name == "subform")
            {
                // A node without a name attribute is labelled "#" plus its local name; dots in
                // names are escaped as "\." so that SplitPath keeps them inside one part.
                string name = node.Attributes["name"] != null ? node.Attributes["name"].Value : "#" + node.LocalName;

                name = name.Replace(".", @"\.");

                // pageSet is labelled as subform too. No separator is inserted, so a subform A
                // inside a subform B gives "subform[B]subform[A]".
                if (node.LocalName != "subformSet")
                    path.Insert(0, String.Format(@"subform[{0}]", name));
                else
                    path.Insert(0, String.Format(@"subformSet[{0}]", name));
            }
            BuildPathLabel(node.ParentNode, path);
        }
        return path.ToString();
    }

    /// <summary>
    /// Splits a path into its parts
    /// </summary>
    internal static String[] SplitPath(String xpath)
    {
        // A null path gives an empty array.
        List<string> result = new List<string>();
        Int32 start = 0;
        string currentPart = String.Empty;
        if (xpath == null)
        {
            return result.ToArray();
        }
        //if path contains "\." then it's not path  -- "\" should be deleted - example P\\.a.b => P.a.b
        while (start < xpath.Length)
        {
            // A backslash followed by a dot adds a literal dot and consumes both characters; any
            // other backslash is kept as an ordinary character.
            if ((xpath[start] == '\\') && ((start + 1 < xpath.Length) && (xpath[start + 1] == '.')))
            {
                currentPart += ".";
                start += 2;
            }
            else
            {
                if (xpath[start] == '.')
                {
                    // Every unescaped dot ends a part, so "a..b" gives "a", "" and "b", and
                    // "x.y\.z" gives "x" and "y.z".
                    result.Add(currentPart);
                    currentPart = String.Empty;
                }
                else
                    currentPart += xpath[start];
                start++;
            }
        }
        // A trailing dot adds no empty last part: "a." gives just "a".
        if (currentPart != String.Empty)
            result.Add(currentPart);
        return result.ToArray();
    }

    /// <summary>
    /// Removes backslashes from the name
    /// </summary>
    private string getDataValue(string xpath)
    {
        // Drops every backslash wherever it appears, so "a\.b" becomes "a.b".
        string value = String.Empty;

        for (Int32 i = 0; i < xpath.Length; i++)
        {
            if (xpath[i] != '\\')
                value += xpath[i];
        }

        return value;
    }

    private XmlNode CreateNode(String path)
    {
        // Detaches the insert handler so the elements appended below raise no write-back for each
        // insertion; it is attached again just before returning.
        m_xfaDom.NodeInserted -= new XmlNodeChangedEventHandler(OnUpdateFromXFA);
        XmlNode root = GetRootElement() != null ? GetRootElement()["data"] : null;

        if (root == null)
        {
            // With no data element, a datasets element holding a data element is appended to the
            // document element and becomes the starting point.
            XmlNode xfadataset = m_xfaDom.CreateElement("xfadata", "xfa:datasets", "http://ns.adobe.com/xdp/");
            XmlNode xfadata = m_xfaDom.CreateElement("xfadata", "xfa:data", "http://ns.adobe.com/xdp/");

            xfadataset.AppendChild(xfadata);
            m_xfaDom.DocumentElement.AppendChild(xfadataset);

            // In the list form, a name entry and then a new dictionary object are each inserted at
            // count minus 2. This places the new pair just before the last pair, which stays at
            // the end.
            if (m_xfasValue.HasSdl())
            {
                DocumentContext context = m_xfasValue as DocumentContext;
                m_xfasValue.GetSdl().Insert(new EncodedText2(context, "xfa:datasets"), m_xfasValue.GetSdl().GetCount() - 2);

                IChannelState datasetsStream = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().GetNextObjectNumber(), 0, new LayeredContent(context));
                m_xfasValue.GetSdl().Insert(datasetsStream, m_xfasValue.GetSdl().GetCount() - 2);
            }

            root = xfadata;
        }

        String[] nodes = SplitPath(path);
        Boolean findnode = true;
        XmlNode findresult = null;

        foreach (String nodename in nodes)
        {
            // Parts starting with "#", such as unnamed labels from BuildPathLabel, are skipped.
            if (!nodename.StartsWith("#"))
            {
                // Once one part has had to be created, the later parts are no longer searched,
                // because everything below a new node is also new.
                if (findnode)
                    findresult = FindParentXmlNode(ref root, nodename);

                if (!findnode || findresult == null)
                {
                    Int32 idx = PathGetIndex(nodename);

                    String name = PathGetName(nodename);
                    name = getDataValue(name);

                    // For "*", the new element takes the name of the first existing child, or
                    // "field" when there is none.
                    if (name == "*")
                    {
                        if (root.ChildNodes.Count == 0)
                            name = "field";
                        else
                            name = root.ChildNodes[0].Name;
                    }

                    // Appends enough elements for the requested index to exist. For "item[2]" with
                    // one existing item, idx becomes 1, the loop runs twice, and the last appended
                    // element is item[2].
                    Int32 existing = root.SelectNodes(name).Count;
                    idx -= existing;

                    while (idx-- >= 0)
                    {
                        XmlNode newnode = root.OwnerDocument.CreateElement(name);

                        root.AppendChild(newnode);
                    }

                    // Descends into the last appended element, which is the one the part asked
                    // for.
                    root = root.LastChild;
                    findnode = false;
                }
                else
                    root = findresult;
            }
        }

        m_xfaDom.NodeInserted += new XmlNodeChangedEventHandler(OnUpdateFromXFA);
        return root;
    }

    /// <summary>
    /// Records the element's name against its xfa:contentType attribute value; a later element with
    /// the same name overwrites the entry.
    /// </summary>
    private void ReadFieldNames(XmlNode node, DefaultValueDictionary<string, string> NS)
    {
        XmlAttributeCollection atts = node.Attributes;

        if (atts != null)
        {
            XmlAttribute att = atts["xfa:contentType"];

            if (att != null)
            {
                NS[node.Name] = att.Value;
            }
        }
    }

    /// <summary>
    /// Parse XML
    /// </summary>
    /// <param name="xmldata"></param>
    /// <param name="NS"></param>
    private void ParseXMLStream(System.IO.Stream xmldata, DefaultValueDictionary<string, string> NS)
    {
        // Parses into a separate document, so m_xfaDom is untouched. Only the root element and its
        // direct children are scanned. The stream is rewound at the end so the caller can read it
        // again.
        SafeXmlDocument doc;

        XmlTextReader tr = new XmlTextReader(xmldata);
        tr.DtdProcessing = DtdProcessing.Prohibit;
        doc = new SafeXmlDocument();
        doc.Load(tr);

        ReadFieldNames(doc.DocumentElement, NS);

        foreach (XmlNode n in doc.DocumentElement.ChildNodes)
        {
            ReadFieldNames(n, NS);
        }
        xmldata.Seek(0, System.IO.SeekOrigin.Begin);
    }

    internal Boolean IsSuspended()
    {
        return m_prevent;
    }

    /// <summary>
    /// Walks from the node up to the document, reaching an attribute's parent through OwnerElement.
    /// Names are matched with or without their prefix. The last match found is kept, which is the
    /// outermost matching ancestor; on return, node is that ancestor or null, and the result is its
    /// path index or -1.
    /// </summary>
    private int FilterPath(ref XmlNode node, string[] paths)
    {
        int index = -1;
        XmlNode found = null;

        while (node != null)
        {
            for (int i = 0; i < paths.Length; i++)
            {
                if (node.Name == paths[i] || (node.Name.IndexOf(':') != -1 && node.Name.Remove(0, node.Name.IndexOf(':') + 1) == paths[i]))
                {
                    index = i;
                    found = node;
                }
            }

            if (node is XmlAttribute)
                node = (node as XmlAttribute).OwnerElement;
            else
                node = node.ParentNode;
        }

        node = found;
        return index;
    }

    private string[] GetFieldPath()
    {
        // The first two and last two entries are excluded. With 10 entries the array has 3 names,
        // read from entries 2, 4 and 6.
        if (m_pathFields == null)
        {
            m_pathFields = new string[(m_xfasValue.GetSdl().GetCount() - 4) / 2];
            for (Int32 i = 2; i < m_xfasValue.GetSdl().GetCount() - 2; i += 2)
            {
                m_pathFields[(i - 2) / 2] = m_xfasValue.GetSdl()[i].GetEpg().ReadLine();
            }
        }
        return m_pathFields;
    }

    /// <summary>
    /// Single-stream write-back: saves the whole DOM, Flate-encodes it, and writes it with a copy
    /// of the stream's dictionary entries. If encoding throws, both the filter and the codec switch
    /// to the Null kind so the bytes are written unfiltered.
    /// </summary>
    private void ForceXFA()
    {
        byte[] array;
        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
        ByteCodec2 flate = ObjectFactory8.Create(ObjectKind3.FlateDecode);

        INamedValueMap names = new DictionaryNode(m_xfasValue as DocumentContext);

        // Copies every key of the existing stream dictionary into the dictionary passed to Write.
        foreach (string n in m_xfasValue.GetAbma().Keys())
        {
            names.SetChild(n, ((INamedValueMap)m_xfasValue.GetAbma())[n]);
        }
        {
            using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
            {
                m_xfaDom.Save(outStream);
                array = outStream.ToArray();

                try
                {
                    array = flate.Encode(array, Array.Empty<object>());
                }
                catch (Exception)
                {
                    filter = ResultFactory3.CreateByKind(ObjectKind3.Null);
                    flate = ObjectFactory8.Create(ObjectKind3.Null);
                    array = flate.Encode(array, Array.Empty<object>());
                }

                m_xfasValue.GetAbma().Source().Write(filter, names, new System.IO.MemoryStream(array));
            }
        }
    }

    /// <summary>
    /// Writes the changed field node back into its XFA stream
    /// </summary>
    /// <param name="id">Index of the field path</param>
    /// <param name="value">Changed node</param>
    private void UpdateFieldFromXFA(int id, XmlNode value)
    {
        // Writes one part: index id maps to the stream at entry (id+1)*2+1, so id 0 is entry 3,
        // the value paired with the name at entry 2 that GetFieldPath read. Only the node's
        // OuterXml is written, as UTF-8, Flate-encoded with no fallback.
        INamedValueMap names;
        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
        ByteCodec2 flate = ObjectFactory8.Create(ObjectKind3.FlateDecode);

        names = new DictionaryNode(m_xfasValue as DocumentContext);

        foreach (string n in m_xfasValue.GetSdl()[(id + 1) * 2 + 1].GetAbma().Keys())
        {
            names.SetChild(n, ((INamedValueMap)m_xfasValue.GetSdl()[(id + 1) * 2 + 1].GetAbma())[n]);
        }
        {
            byte[] data = flate.Encode(System.Text.Encoding.UTF8.GetBytes(value.OuterXml), Array.Empty<object>());

            m_xfasValue.GetSdl()[(id + 1) * 2 + 1].GetAbma().Source().Write(filter, names, new System.IO.MemoryStream(data));
        }
    }

    /// <summary>
    /// Writes every recorded node back, then clears the record.
    /// </summary>
    private void FindAndUpdateXFA()
    {
        Int32 i;
        XmlNode n;

        if (m_changedFields.Keys.Count == 0)
            return;

        foreach (Int32 key in m_changedFields.Keys)
        {
            i = key;
            XmlNode value = m_changedFields[i];
            n = value;
            UpdateFieldFromXFA(i, n);
        }

        ResetChanges();
    }

    /// <summary>
    /// True when any change was recorded, whether a flag-only change or an indexed one.
    /// </summary>
    private Boolean HasChanges
    {
        get
        {
            if (m_fieldChanged)
                return true;

            return m_changedFields.Keys.Count > 0;
        }
    }

    private void ResetChanges()
    {
        m_fieldChanged = false;
        m_changedFields.Clear();
    }

    internal void Suspend()
    {
        m_prevent = true;
    }

    /// <summary>
    /// Clears the flag before submitting, so any change raised from here on is written back at
    /// once.
    /// </summary>
    internal void Resume()
    {
        m_prevent = false;
        SubmitForm();
    }

    /// <summary>
    /// Submits the changes
    /// </summary>
    private void SubmitForm()
    {
        // Does nothing when no change was recorded since the last reset.
        if (!HasChanges)
            return;

        if (m_xfasValue.HasSdl())
        {
            FindAndUpdateXFA();
        }
        else
        {
            ForceXFA();
        }

        ResetChanges();
    }

    private void OnUpdateFromXFA(object sender, XmlNodeChangedEventArgs e)
    {
        // In the list form, only a change inside one of the named parts is written, and only that
        // part. Changes outside every part are ignored.
        if (m_xfasValue.HasSdl())
        {
            XmlNode target = e.Node;
            Int32 id = FilterPath(ref target, GetFieldPath());

            if (id == -1)
            {
                // Find new parent node
                target = e.OldParent;
                if (target != null)
                    id = FilterPath(ref target, GetFieldPath());
            }

            if (id != -1)
            {
                if (IsSuspended())
                {
                    m_changedFields[id] = target;
                    m_fieldChanged = true;
                    return;
                }

                UpdateFieldFromXFA(id, target);
                return;
            }
        }
        else
        {
            // In the single-stream case, every change saves the whole DOM again unless suspended.
            if (IsSuspended())
            {
                m_fieldChanged = true;
                return;
            }

            ForceXFA();
        }
    }

    public XmlNode SelectPrimaryNode()
    {
        // Looks under the config/acrobat elements of the xdp root, using the xfadata1 prefix.
        return m_xfaDom.SelectSingleNode("xdp:xdp/xfadata1:config/xfadata1:acrobat/xfadata1:submitUrl", m_namespaceManager);
    }

    public XmlNode SelectSecondaryNode()
    {
        return m_xfaDom.SelectSingleNode("xdp:xdp/xfadata1:config/xfadata1:acrobat/xfadata1:acrobat7/xfadata1:dynamicRender", m_namespaceManager);
    }

    public XmlNode SelectDefaultNode()
    {
        // Tries datasets under the namespace bound to xfadata3 first, then the one bound to
        // xfadata5; the result may be null.
        XmlNode xfadatadataset = m_xfaDom.SelectSingleNode("xdp:xdp/xfadata3:datasets", m_namespaceManager);
        if (xfadatadataset == null)
        {
            xfadatadataset = m_xfaDom.SelectSingleNode("xdp:xdp/xfadata5:datasets", m_namespaceManager);
        }
        return xfadatadataset;
    }

    /// <summary>
    /// Builds dotted subform paths. A subform or subformSet adds its path and is not descended
    /// into. A pageSet names itself and descends with fresh counters. Any other node is passed
    /// through with the same counters, so siblings split by wrapper elements share numbering.
    /// </summary>
    private void FillRoot(String parent, XmlNode node, List<string> results, Dictionary<string, Int32> uniq)
    {
        if ((node.Name == "subform") || (node.Name == "subformSet") || (node.Name == "pageSet"))
        {
            String path;

            string name = node.Attributes["name"] != null ? node.Attributes["name"].Value : "#" + node.LocalName;

            name = name.Replace(".", @"\.");

            // The counter dictionary numbers repeated names at one level: two subforms named A
            // under a pageSet P give "P[0].A[0]" and "P[0].A[1]".
            Int32 uniqId = 0;

            if (uniq.ContainsKey(name))
                uniqId = uniq[name];

            uniq[name] = uniqId + 1;
            name = name + '[' + uniqId.ToString() + ']';

            path = name;

            if (parent != null && parent != String.Empty)
                path = parent + '.' + path;

            if (node.Name == "subform" || node.Name == "subformSet")
            {
                results.Add(path);
                return;
            }

            Dictionary<string, Int32> dic = new Dictionary<string, Int32>();

            foreach (XmlNode n in node)
            {
                FillRoot(path, n, results, dic);
            }
        }
        else
        {
            foreach (XmlNode n in node)
            {
                FillRoot(parent, n, results, uniq);
            }
        }
    }

    /// <summary>
    /// Subform paths under the default node
    /// </summary>
    /// <returns>string[]</returns>
    public string[] GetEntryNames()
    {
        // Starts at the datasets element from SelectDefaultNode with no parent prefix.
        List<string> results = new List<string>();
        FillRoot(null, SelectDefaultNode(), results, new Dictionary<string, int>());
        return results.ToArray();
    }

    /// <summary>
    /// Definition for Root data
    /// </summary>
    public XmlNode GetRootElement()
    {
        // The template subform whose "data" child is the base for FindXmlNode and CreateNode.
        return m_xfaDom.SelectSingleNode("xdp:xdp/xfadata5:template/xfadata5:subform", m_namespaceManager);
    }

    public XmlDocument GetDocument()
    {
        return m_xfaDom;
    }

    private Boolean IsEmpty(string val)
    {
        if (val == null || val == String.Empty)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Value for field by path
    /// </summary>
    /// <value></value>
    /// <returns>A String indicating XmlElement Value </returns>
    public string this[String path]
    {
        get
        {
            // Uses a lenient lookup and returns the text of all descendants joined together, or
            // null when no node is found.
            XmlNode node = FindXmlNode(path, true);
            if (node == null)
            {
                return null;
            }
            return node.InnerText;
        }
        set
        {
            // Creates the path when the lenient lookup fails. Every change below raises DOM events
            // that lead to write-back.
            XmlNode node = FindXmlNode(path, true);

            if (node == null)
                node = CreateNode(path);
            if (node.ChildNodes.Count == 0)
            {
                node.InnerText = value;
                return;
            }

            XmlText text = null;

            // The last text child is the one updated; with no text child and an empty or null
            // value, the node is left unchanged.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n is XmlText)
                    text = n as XmlText;
            }

            if (text == null && !IsEmpty(value))
            {
                text = node.OwnerDocument.CreateTextNode(String.Empty);
                node.AppendChild(text);
            }

            if (text != null)
                text.Value = value;
        }
    }

    /// <summary>
    /// Value for field by path
    /// </summary>
    /// <value></value>
    /// <returns>XmlElement</returns>
    internal XmlNode GetNodeByPath(String path)
    {
        // Lenient lookup, so missing middle parts are skipped as in FindXmlNode.
        return FindXmlNode(path, true);
    }

    /// <summary>
    /// Splits like SplitPath but returns the parts: "a\.b.c" gives "a.b" and "c". Other backslashes
    /// are kept, and a trailing empty part is dropped.
    /// </summary>
    private string[] LocateFields(String fieldString)
    {
        List<string> results = new List<string>();

        StringBuilder s = new StringBuilder();

        for (Int32 i = 0; i < fieldString.Length; i++)
        {
            if (fieldString[i] == '\\')
            {
                if ((i + 1 < fieldString.Length) && (fieldString[i + 1] == '.'))
                {
                    s.Append('.');
                    i++;
                }
                else
                    s.Append(fieldString[i]);
            }
            else
            {
                if (fieldString[i] == '.')
                {
                    results.Add(s.ToString());
                    s = new StringBuilder();
                }
                else
                    s.Append(fieldString[i]);
            }
        }

        if (s.Length != 0)
            results.Add(s.ToString());

        return results.ToArray();
    }

    internal XmlNode GetOrCreateNode(String path)
    {
        // A strict lookup makes any missing part go to CreateNode, which reuses the existing
        // leading nodes and appends the rest.
        XmlNode node = FindXmlNode(path, false);

        if (node == null)
            node = CreateNode(path);
        return node;
    }
}

/// <summary>
/// Tracks script values in a ConditionalWeakTable, so an entry does not keep its key alive and
/// disappears once the value is collected.
/// </summary>
internal sealed class ObjectFlagRegistry : ArrayObject
{
    private readonly ConditionalWeakTable<ScriptValue2, ScriptValue2> m_values;

    public ObjectFlagRegistry(Context6 context) : base(context)
    {
        m_values = new ConditionalWeakTable<ScriptValue2, ScriptValue2>();
    }

    internal bool IsTracked(ScriptValue2 value)
    {
        ScriptValue2 stored;
        return m_values.TryGetValue(value, out stored);
    }

    internal bool Untrack(ScriptValue2 value)
    {
        return m_values.Remove(value);
    }

    internal void Track(ScriptValue2 value)
    {
        // Values outside the current scope are rejected through ThrowHelper2 with a decoded
        // message followed by the value's text.
        if (!BigNumberHelper.BelongsTo(value, AppHost.GetCurrentScope()))
        {
            ThrowHelper2.ThrowNotAllowed(AppHost.GetCurrentState(), StringDecoder2.GetString(1579489384) + (value == null ? null : value.ToString()));
        }

        // Removes the key before adding it, because ConditionalWeakTable.Add throws for a key
        // already present. The stored marker only shows presence.
        m_values.Remove(value);
        m_values.Add(value, ScriptValue2.Marker);
    }
}

internal sealed class StringListWriter : System.Collections.Generic.List<String>
{
    /// <summary>
    /// Writes "[", then each item raw, each followed by a separator string from StringDecoder2,
    /// then "]"; items are not escaped.
    /// </summary>
    internal void WriteItems(PdfWriter2 doc)
    {
        doc.WriteRaw("[");
        for (Int32 i = 0; i < Count; i++)
        {
            doc.WriteRaw(this[i]);
            doc.WriteRaw(StringDecoder2.GetString(1580706615));
        }
        doc.WriteRaw("]");
    }
}
