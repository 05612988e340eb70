/*
 * Loads an XML packet from a PDF object, exposes its elements through dotted key paths and writes
 * every edit back into the object's streams. The source is either a single stream or a list of
 * alternating name and stream entries, whose XML parts are joined into one document. DOM change
 * events drive saving: each change is written at once, or, between BeginDeferral and EndDeferral,
 * it is recorded and written by Flush. In list form only the part under the changed label is
 * rewritten; otherwise the whole document is saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class XmlConfigStore
{
    /// <summary>
    /// The object left after unwrapping in the constructor. Its form decides how loading and saving
    /// work.
    /// </summary>
    private PdfObject source;

    private SafeXmlDocument document;

    private XmlNamespaceManager namespaceManager;

    private bool deferred;

    /// <summary>
    /// Filled lazily by GetLabels from the names in source's list.
    /// </summary>
    private string[] labels;

    /// <summary>
    /// The latest changed node for each label index, kept while deferred. A later change under the
    /// same label replaces the earlier one.
    /// </summary>
    private ResourceMap<int, XmlNode> pendingNodes;

    /// <summary>
    /// Set by deferred changes. Together with pendingNodes it tells Flush whether anything needs
    /// writing.
    /// </summary>
    private bool changed;

    public XmlConfigStore(PdfObject methodOwner)
    {
        Stream xMLStream = null;
        pendingNodes = new ResourceMap<int, XmlNode>();
        // A list holding exactly one entry is unwrapped to that entry before the form checks
        // below.
        if (methodOwner.__n5a785295b18b9d9dc573f12f() && methodOwner.__n11a3872c28fcfe6b207b95d2().__n64eb089132e564ee1e3fe61e() == 1)
        {
            methodOwner = methodOwner.__n11a3872c28fcfe6b207b95d2()[0];
        }
        if (methodOwner.__na9ba3e4f7fefeb85a82d1be0())
        {
            methodOwner = (methodOwner as IFlowNode).GetNext();
        }
        source = methodOwner;
        document = new SafeXmlDocument();
        ResourceMap<string, string> nSCache = new ResourceMap<string, string>();
        // Stream form. CollectNamespaces rewinds the stream, so the same stream can then be loaded
        // in full.
        if (methodOwner.__neb5661315b71fd96414900ec())
        {
            IPackageWriter writer = methodOwner.__n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988();
            try
            {
                xMLStream = methodOwner.__n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988().OpenEntryStream();
                CollectNamespaces(xMLStream, nSCache);
                XmlTextReader reader = new XmlTextReader(xMLStream)
                {
                    DtdProcessing = DtdProcessing.Prohibit
                };
                document.Load(reader);
            }
            finally
            {
                if (writer != null)
                {
                    ((IDisposable)writer).Dispose();
                }
            }
        }
        else if (methodOwner.__n5a785295b18b9d9dc573f12f())
        {
            MemoryStream memoryStream = new MemoryStream();
            // List form reads entries in (name, stream) pairs. The i + 1 bound drops a trailing
            // unpaired entry, and a pair with no stream or no name is skipped.
            for (int i = 0; i + 1 < methodOwner.__n11a3872c28fcfe6b207b95d2().__n64eb089132e564ee1e3fe61e(); i += 2)
            {
                PdfObject nameObject = methodOwner.__n11a3872c28fcfe6b207b95d2()[i];
                PdfObject streamObject = methodOwner.__n11a3872c28fcfe6b207b95d2()[i + 1];
                string text = null;
                if (nameObject.__n487f7410cdcd3a7db89440b4() != null)
                {
                    text = nameObject.__n487f7410cdcd3a7db89440b4().__n66c50a9713a01a8922d97bdf();
                }
                // When this second name source is present, it overrides the first.
                if (nameObject.__n2bc0fb4f47299868cbbc5282() != null)
                {
                    text = nameObject.__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591();
                }
                if (streamObject.__n2ac0737d8fb08834d040709b() == null || text == null)
                {
                    continue;
                }
                IPackageWriter writer2 = streamObject.__n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988();
                try
                {
                    byte[] array = new byte[streamObject.__n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988().OpenEntryStream().Length];
                    streamObject.__n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988().OpenEntryStream().Read(array, 0, array.Length);
                    // Each part's bytes are appended to one buffer so the parts load as a single
                    // document. For example, parts of 100 and 40 bytes give a 140-byte buffer.
                    memoryStream.Write(array, 0, array.Length);
                    MemoryStream memoryStream2 = new MemoryStream(array);
                    try
                    {
                        // Namespaces are scanned from a separate copy. A part that fails to parse
                        // is skipped for scanning, but its bytes stay in the combined buffer.
                        CollectNamespaces(memoryStream2, nSCache);
                    }
                    catch (System.Exception exception)
                    {
                        PdfUtilities.IgnoreError(exception);
                    }
                    finally
                    {
                        memoryStream2.Dispose();
                    }
                }
                finally
                {
                    if (writer2 != null)
                    {
                        ((IDisposable)writer2).Dispose();
                    }
                }
            }
            memoryStream.Seek(0L, SeekOrigin.Begin);
            XmlTextReader reader2 = new XmlTextReader(memoryStream)
            {
                DtdProcessing = DtdProcessing.Prohibit
            };
            try
            {
                // In this form a load failure is swallowed rather than thrown.
                document.Load(reader2);
            }
            catch (System.Exception)
            {
            }
        }
        else
        {
            // Any object that is neither a stream nor a list is rejected.
            throw new CipherSettingsException(StringTable5.Lookup(-844358662));
        }
        // One prefix is fixed. The others take namespace URIs found in the loaded data, and two of
        // them fall back to fixed URIs, so those two prefixes are registered in every case.
        namespaceManager = new XmlNamespaceManager(document.NameTable);
        namespaceManager.AddNamespace(StringTable5.Lookup(-844358735), StringTable5.Lookup(-844356537));
        if (nSCache.ContainsKey(StringTable5.Lookup(-844356520)))
        {
            namespaceManager.AddNamespace(StringTable5.Lookup(-844356491), nSCache[StringTable5.Lookup(-844356520)]);
        }
        else
        {
            namespaceManager.AddNamespace(StringTable5.Lookup(-844356491), StringTable5.Lookup(-844356485));
        }
        if (nSCache.ContainsKey(StringTable5.Lookup(-844356563)))
        {
            namespaceManager.AddNamespace(StringTable5.Lookup(-844356560), nSCache[StringTable5.Lookup(-844356563)]);
        }
        if (nSCache.ContainsKey(StringTable5.Lookup(-844942654)))
        {
            namespaceManager.AddNamespace(StringTable5.Lookup(-844728325), nSCache[StringTable5.Lookup(-844942654)]);
        }
        if (nSCache.ContainsKey(StringTable5.Lookup(-844356410)))
        {
            namespaceManager.AddNamespace(StringTable5.Lookup(-844356394), nSCache[StringTable5.Lookup(-844356410)]);
        }
        if (nSCache.ContainsKey(StringTable5.Lookup(-844761353)))
        {
            namespaceManager.AddNamespace(StringTable5.Lookup(-844667273), nSCache[StringTable5.Lookup(-844761353)]);
        }
        else
        {
            namespaceManager.AddNamespace(StringTable5.Lookup(-844667273), StringTable5.Lookup(-844356391));
        }
        // The handlers are attached only after loading, so the initial Load triggers no saves. All
        // three events go to OnNodeChanged.
        document.NodeChanged += OnNodeChanged;
        document.NodeInserted += OnNodeChanged;
        document.NodeRemoved += OnNodeChanged;
    }

    /// <summary>
    /// Reads the number between the first '[' and the first ']'. "item[2]" gives 2, while "item" or
    /// an unparsable "item[x]" gives 0.
    /// </summary>
    private static int GetIndex(string key)
    {
        int result = 0;
        if (key.IndexOf('[') != -1 && key.IndexOf(']') != -1)
        {
            int num = key.IndexOf('[') + 1;
            int.TryParse(key.Substring(num, key.IndexOf(']') - num), out result);
        }
        return result;
    }

    /// <summary>
    /// Cuts the key at the first '[', so "item[2]" becomes "item".
    /// </summary>
    private static string GetBaseName(string key)
    {
        string result = key;
        if (key.IndexOf('[') != -1)
        {
            result = key.Remove(key.IndexOf('['));
        }
        return result;
    }

    /// <summary>
    /// Returns the zero-based index-th child whose LocalName equals the base name, or null when
    /// there are fewer. Two special base names match any child. For "item[1]" with children item,
    /// other, item, the second item is returned.
    /// </summary>
    private static XmlNode FindChild(XmlNode parent, string key)
    {
        int num = GetIndex(key);
        string text = GetBaseName(key);
        int num2 = 0;
        int num3 = 0;
        XmlNode xmlNode = null;
        for (num3 = 0; num3 < parent.ChildNodes.Count; num3++)
        {
            if (parent.ChildNodes[num3].LocalName != text && !(text == StringTable5.Lookup(-844356469)) && !(text == StringTable5.Lookup(-844751169)))
            {
                continue;
            }
            if (num2++ == num)
            {
                xmlNode = parent.ChildNodes[num3];
                break;
            }
        }
        return xmlNode;
    }

    /// <summary>
    /// Walks the path segments from a fixed child of the root node. With useFirstChild, a missing
    /// middle segment is skipped and the search stays at the current node, but a missing last
    /// segment gives null; for "a.b.c" with no b, c is looked up directly under a. Without
    /// useFirstChild, any missing segment returns null.
    /// </summary>
    private XmlNode FindNode(string keypath, bool useFirstChild)
    {
        if (GetRootNode() == null || GetRootNode()[StringTable5.Lookup(-844356451)] == null)
        {
            return null;
        }
        XmlNode xmlNode = GetRootNode()[StringTable5.Lookup(-844356451)];
        string[] array = SplitPath(keypath);
        for (int i = 0; i < array.Length; i++)
        {
            string text = array[i];
            XmlNode xmlNode2 = FindChild(xmlNode, text);
            if (xmlNode2 == null && !useFirstChild)
            {
                return null;
            }
            if (xmlNode2 != null || i == array.Length - 1)
            {
                xmlNode = xmlNode2;
            }
        }
        return xmlNode;
    }

    /// <summary>
    /// Prepends a segment and then recurses upward, so ancestors end up before descendants. The
    /// walk stops at a node with no parent or with the stop LocalName. Only elements with one of
    /// three names add a segment, named by their attribute or else by a prefix plus the local name;
    /// one of the three uses a different format.
    /// </summary>
    internal string BuildNodePath(XmlNode node, System.Text.StringBuilder path)
    {
        if (node.ParentNode != null && node.LocalName != StringTable5.Lookup(-844942654))
        {
            if (node.Name == StringTable5.Lookup(-844176692) || node.Name == StringTable5.Lookup(-844176840) || node.Name == StringTable5.Lookup(-844356434))
            {
                string text = ((node.Attributes[StringTable5.Lookup(-844749392)] == null) ? (StringTable5.Lookup(-844751025) + node.LocalName) : node.Attributes[StringTable5.Lookup(-844749392)].Value);
                text = text.Replace(StringTable5.Lookup(-844757322), StringTable5.Lookup(-845000544));
                if (node.LocalName != StringTable5.Lookup(-844176840))
                {
                    path.Insert(0, string.Format(StringTable5.Lookup(-844356418), text));
                }
                else
                {
                    path.Insert(0, string.Format(StringTable5.Lookup(-844356288), text));
                }
            }
            BuildNodePath(node.ParentNode, path);
        }
        return path.ToString();
    }

    /// <summary>
    /// Splits on '.', where a backslash before a dot puts a table string into the current segment
    /// instead of splitting. Any other backslash is kept. "a.b\.c" gives two segments, "a..b" keeps
    /// an empty middle segment, a trailing dot adds none, and a null key gives an empty array.
    /// </summary>
    internal static string[] SplitPath(string key)
    {
        List<string> list = new List<string>();
        int i = 0;
        string text = string.Empty;
        if (key == null)
        {
            return list.ToArray();
        }
        for (; i < key.Length; i++)
        {
            switch (key[i])
            {
                case '\\':
                    if (i + 1 < key.Length && key[i + 1] == '.')
                    {
                        text += StringTable5.Lookup(-844757322);
                        i++;
                        continue;
                    }
                    break;
                case '.':
                    list.Add(text);
                    text = string.Empty;
                    continue;
            }
            text += key[i];
        }
        if (text != string.Empty)
        {
            list.Add(text);
        }
        return list.ToArray();
    }

    /// <summary>
    /// Drops every backslash character from the name.
    /// </summary>
    private string RemoveEscapes(string xName)
    {
        string text = string.Empty;
        string text2 = xName;
        foreach (char c in text2)
        {
            if (c != '\\')
            {
                text += c;
            }
        }
        return text;
    }

    private XmlNode CreateNode(string key)
    {
        // Insert events are detached while the path is built, so the new elements trigger no
        // saves. The caller's later write to the returned node fires normally once the handler is
        // attached again at the end.
        document.NodeInserted -= OnNodeChanged;
        XmlNode xmlNode = ((GetRootNode() != null) ? GetRootNode()[StringTable5.Lookup(-844356451)] : null);
        // When the container is missing, two nested elements are created under the document
        // element. In list form, a new name and stream pair is also added to source.
        if (xmlNode == null)
        {
            XmlNode xmlNode2 = document.CreateElement(StringTable5.Lookup(-844356491), StringTable5.Lookup(-844356269), StringTable5.Lookup(-844356485));
            XmlNode xmlNode3 = document.CreateElement(StringTable5.Lookup(-844356491), StringTable5.Lookup(-844757998), StringTable5.Lookup(-844356485));
            xmlNode2.AppendChild(xmlNode3);
            document.DocumentElement.AppendChild(xmlNode2);
            if (source.__n5a785295b18b9d9dc573f12f())
            {
                INodeContainer container = source as INodeContainer;
                // Both inserts use count - 2. With entries [..., X, Y], the name lands before X,
                // then the stream lands between the name and X, giving [..., name, stream, X, Y].
                source.__n11a3872c28fcfe6b207b95d2()
                    .__n81eb0d276cc6def2c689ee81(new PdfString(container, StringTable5.Lookup(-844356269)),
                        source.__n11a3872c28fcfe6b207b95d2().__n64eb089132e564ee1e3fe61e() - 2);
                IFlowNode value = PdfObjectFactory.fpxr(container,
                    container.GetStyle().__nef2440aa2bac8786f18bb920(), 0, new ItemWrapper(container));
                source.__n11a3872c28fcfe6b207b95d2()
                    .__n81eb0d276cc6def2c689ee81(value,
                        source.__n11a3872c28fcfe6b207b95d2().__n64eb089132e564ee1e3fe61e() - 2);
            }
            xmlNode = xmlNode3;
        }
        string[] array = SplitPath(key);
        bool flag = true;
        string[] array2 = array;
        foreach (string key2 in array2)
        {
            // Segments with this prefix are skipped. BuildNodePath and CollectPaths use the same
            // prefix for names built from local names.
            if (key2.StartsWith(StringTable5.Lookup(-844751025)))
            {
                continue;
            }
            XmlNode xmlNode4 = null;
            // Existing children are followed until the first missing segment. From then on flag is
            // false and every remaining segment is created.
            if (flag)
            {
                xmlNode4 = FindChild(xmlNode, key2);
            }
            if (!flag || xmlNode4 == null)
            {
                int num = GetIndex(key2);
                string xName = GetBaseName(key2);
                xName = RemoveEscapes(xName);
                // The wildcard takes the first child's name, or a fixed default when the element
                // has no children.
                if (xName == StringTable5.Lookup(-844751169))
                {
                    xName = ((xmlNode.ChildNodes.Count != 0) ? xmlNode.ChildNodes[0].Name : StringTable5.Lookup(-844714505));
                }
                int count = xmlNode.SelectNodes(xName).Count;
                // Appends enough elements to make the index reachable. Index 2 with one existing
                // match gives num 1, so the loop runs twice and three matches exist. Index 0 with
                // one existing match creates none.
                for (num -= count; num-- >= 0;)
                {
                    XmlNode newChild = xmlNode.OwnerDocument.CreateElement(xName);
                    xmlNode.AppendChild(newChild);
                }
                // Continues from the last child, which is the newest element whenever any was
                // created.
                xmlNode = xmlNode.LastChild;
                flag = false;
            }
            else
            {
                xmlNode = xmlNode4;
            }
        }
        document.NodeInserted += OnNodeChanged;
        return xmlNode;
    }

    /// <summary>
    /// Stores the attribute's value under the element's qualified name. A later element with the
    /// same name overwrites the earlier value.
    /// </summary>
    private void CacheNamespace(XmlNode srcNode, ResourceMap<string, string> nSCache)
    {
        XmlAttributeCollection attributes = srcNode.Attributes;
        if (attributes != null)
        {
            XmlAttribute xmlAttribute = attributes[StringTable5.Lookup(-844732482)];
            if (xmlAttribute != null)
            {
                nSCache[srcNode.Name] = xmlAttribute.Value;
            }
        }
    }

    /// <summary>
    /// Parses the stream into a separate document and scans only the root and its direct children.
    /// </summary>
    private void CollectNamespaces(Stream srcStream, ResourceMap<string, string> nSCache)
    {
        XmlTextReader reader = new XmlTextReader(srcStream)
        {
            DtdProcessing = DtdProcessing.Prohibit
        };
        SafeXmlDocument xmlDocument = new SafeXmlDocument();
        xmlDocument.Load(reader);
        CacheNamespace(xmlDocument.DocumentElement, nSCache);
        foreach (XmlNode childNode in xmlDocument.DocumentElement.ChildNodes)
        {
            CacheNamespace(childNode, nSCache);
        }
        // The rewind is needed because the stream-form constructor loads the same stream right
        // after this call.
        srcStream.Seek(0L, SeekOrigin.Begin);
    }

    internal bool IsDeferred()
    {
        return deferred;
    }

    /// <summary>
    /// Climbs from node through attribute owners and parents to the top, matching each name, whole
    /// or after its prefix colon, against labels. The last match on the way up wins, so the
    /// outermost labelled ancestor is chosen. node is set to that element, or to null when -1 is
    /// returned.
    /// </summary>
    private int FindLabel(ref XmlNode node, string[] labels)
    {
        int result = -1;
        XmlNode xmlNode = null;
        while (node != null)
        {
            for (int i = 0; i < labels.Length; i++)
            {
                if (node.Name == labels[i] || (node.Name.IndexOf(':') != -1 && node.Name.Remove(0, node.Name.IndexOf(':') + 1) == labels[i]))
                {
                    result = i;
                    xmlNode = node;
                }
            }
            if (node is XmlAttribute)
            {
                node = (node as XmlAttribute).OwnerElement;
            }
            else
            {
                node = node.ParentNode;
            }
        }
        node = xmlNode;
        return result;
    }

    private string[] GetLabels()
    {
        if (labels != null)
        {
            return labels;
        }
        // Label i comes from the name at entry 2i + 2, skipping the first and last pairs. A list
        // of 10 entries gives 3 labels, from entries 2, 4 and 6. SaveNode writes label i to entry
        // (i + 1) * 2 + 1, just after its name.
        labels = new string[(source.__n11a3872c28fcfe6b207b95d2().__n64eb089132e564ee1e3fe61e() - 4) / 2];
        for (int i = 2; i < source.__n11a3872c28fcfe6b207b95d2().__n64eb089132e564ee1e3fe61e() - 2; i += 2)
        {
            labels[(i - 2) / 2] = source.__n11a3872c28fcfe6b207b95d2()[i].__n2bc0fb4f47299868cbbc5282().__n6fd85fb603d67f9d864a4735();
        }
        return labels;
    }

    /// <summary>
    /// Copies the stream's dictionary entries, serialises the whole document and writes it back
    /// Flate-compressed.
    /// </summary>
    private void SaveDocument()
    {
        ICodec2 methodInfo = ArrayFactory.bopq(FilterKind.FlateDecode);
        IBlockTransform aAdObject = CipherFactory.bops(FilterKind.FlateDecode);
        INamedNodeCollection entries = new PdfDictionary(source as INodeContainer);
        foreach (string item in source.__n2ac0737d8fb08834d040709b()
                     .Keys())
        {
            entries.Add(item,
                ((INamedNodeCollection)source.__n2ac0737d8fb08834d040709b())[item]);
        }
        MemoryStream memoryStream = new MemoryStream();
        document.Save(memoryStream);
        byte[] buffer = memoryStream.ToArray();
        try
        {
            // If compression throws, the codec and the transform are both switched to no filter.
            buffer = aAdObject.Transform(buffer, new object[0]);
        }
        catch (System.Exception)
        {
            methodInfo = ArrayFactory.bopq(FilterKind.None);
            aAdObject = CipherFactory.bops(FilterKind.None);
            buffer = aAdObject.Transform(buffer, new object[0]);
        }
        source.__n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988()
            .__n4be72720cc09fd5fa2d1daba(methodInfo, entries, new MemoryStream(buffer));
    }

    /// <summary>
    /// Rewrites only the stream paired with label key, from the node's OuterXml encoded as UTF-8.
    /// This method has no fallback when compression throws.
    /// </summary>
    private void SaveNode(int key, XmlNode node)
    {
        ICodec2 methodInfo = ArrayFactory.bopq(FilterKind.FlateDecode);
        IBlockTransform aAdObject = CipherFactory.bops(FilterKind.FlateDecode);
        INamedNodeCollection entries = new PdfDictionary(source as INodeContainer);
        foreach (string item in source.__n11a3872c28fcfe6b207b95d2()[(key + 1) * 2 + 1].__n2ac0737d8fb08834d040709b()
                     .Keys())
        {
            entries.Add(item,
                ((INamedNodeCollection)source.__n11a3872c28fcfe6b207b95d2()[(key + 1) * 2 + 1].__n2ac0737d8fb08834d040709b())[item]);
        }
        byte[] buffer =
            aAdObject.Transform(System.Text.Encoding.UTF8.GetBytes(node.OuterXml), new object[0]);
        source.__n11a3872c28fcfe6b207b95d2()[(key + 1) * 2 + 1].__n2ac0737d8fb08834d040709b()
            .__nb86fcbca087e7fd5a0207988()
            .__n4be72720cc09fd5fa2d1daba(methodInfo, entries, new MemoryStream(buffer));
    }

    /// <summary>
    /// Writes each recorded node, one per label, then clears the record.
    /// </summary>
    private void SavePendingNodes()
    {
        if (pendingNodes.Keys.Count == 0)
        {
            return;
        }
        foreach (int key in pendingNodes.Keys)
        {
            XmlNode node = pendingNodes[key];
            SaveNode(key, node);
        }
        ClearChanges();
    }

    private bool HasChanges()
    {
        if (changed)
        {
            return true;
        }
        return pendingNodes.Keys.Count > 0;
    }

    private void ClearChanges()
    {
        changed = false;
        pendingNodes.Clear();
    }

    internal void BeginDeferral()
    {
        deferred = true;
    }

    /// <summary>
    /// Writes everything recorded since BeginDeferral in a single Flush.
    /// </summary>
    internal void EndDeferral()
    {
        deferred = false;
        Flush();
    }

    private void Flush()
    {
        if (!HasChanges())
        {
            return;
        }
        if (source.__n5a785295b18b9d9dc573f12f())
        {
            SavePendingNodes();
        }
        else
        {
            SaveDocument();
        }
        ClearChanges();
    }

    /// <summary>
    /// After a removal e.Node has no parent, so the search is retried from the old parent. Changes
    /// outside any labelled element are ignored in list form.
    /// </summary>
    private void OnNodeChanged(object sender, XmlNodeChangedEventArgs e)
    {
        if (source.__n5a785295b18b9d9dc573f12f())
        {
            XmlNode node = e.Node;
            int num = FindLabel(ref node, GetLabels());
            if (num == -1)
            {
                node = e.OldParent;
                if (node != null)
                {
                    num = FindLabel(ref node, GetLabels());
                }
            }
            if (num != -1)
            {
                if (IsDeferred())
                {
                    pendingNodes[num] = node;
                    changed = true;
                }
                else
                {
                    SaveNode(num, node);
                }
            }
            return;
        }
        // In stream form every change affects the whole document, so only a flag is kept while
        // deferred.
        if (IsDeferred())
        {
            changed = true;
        }
        else
        {
            SaveDocument();
        }
    }

    public XmlNode GetPrimaryNode()
    {
        return document.SelectSingleNode(StringTable5.Lookup(-844356252), namespaceManager);
    }

    public XmlNode GetSecondaryNode()
    {
        return document.SelectSingleNode(StringTable5.Lookup(-844356239), namespaceManager);
    }

    /// <summary>
    /// Runs a second query when the first finds nothing. GetAllPaths starts from this node.
    /// </summary>
    public XmlNode GetDefaultNode()
    {
        XmlNode xmlNode = document.SelectSingleNode(StringTable5.Lookup(-844356352), namespaceManager);
        if (xmlNode == null)
        {
            xmlNode = document.SelectSingleNode(StringTable5.Lookup(-844356321), namespaceManager);
        }
        return xmlNode;
    }

    /// <summary>
    /// A depth-first walk that names each element having one of three names, by its attribute or by
    /// a prefix plus its local name, then adds its occurrence number among earlier same-named
    /// siblings. Two unnamed fields under one parent get 0 and 1. Two of the names are leaves added
    /// to table; the third starts a fresh count for its children. Other nodes pass their count
    /// through, so their children share the enclosing numbering.
    /// </summary>
    private void CollectPaths(string pr, XmlNode nd, List<string> table, Dictionary<string, int> count)
    {
        if (nd.Name == StringTable5.Lookup(-844176692) || nd.Name == StringTable5.Lookup(-844176840) || nd.Name == StringTable5.Lookup(-844356434))
        {
            string text = ((nd.Attributes[StringTable5.Lookup(-844749392)] == null) ? (StringTable5.Lookup(-844751025) + nd.LocalName) : nd.Attributes[StringTable5.Lookup(-844749392)].Value);
            text = text.Replace(StringTable5.Lookup(-844757322), StringTable5.Lookup(-845000544));
            int value = 0;
            if (count.ContainsKey(text))
            {
                value = count[text];
            }
            count[text] = value + 1;
            text = text + StringTable5.Lookup(-844752421) + value + StringTable5.Lookup(-844753667);
            string text2 = text;
            if (pr != null && pr != string.Empty)
            {
                text2 = pr + StringTable5.Lookup(-844757322) + text2;
            }
            if (nd.Name == StringTable5.Lookup(-844176840) || nd.Name == StringTable5.Lookup(-844356434))
            {
                table.Add(text2);
                return;
            }
            Dictionary<string, int> table2 = new Dictionary<string, int>();
            foreach (XmlNode childNode in nd)
            {
                CollectPaths(text2, childNode, table, table2);
            }
            return;
        }
        foreach (XmlNode childNode2 in nd)
        {
            CollectPaths(pr, childNode2, table, count);
        }
    }

    public string[] GetAllPaths()
    {
        List<string> list = new List<string>();
        CollectPaths(null, GetDefaultNode(), list, new Dictionary<string, int>());
        return list.ToArray();
    }

    public XmlNode GetRootNode()
    {
        return document.SelectSingleNode(StringTable5.Lookup(-844356154), namespaceManager);
    }

    public XmlDocument GetDocument()
    {
        return document;
    }

    private bool IsEmpty(string val)
    {
        if (val == string.Empty)
        {
            return true;
        }
        return val == null;
    }

    /// <summary>
    /// Reading uses the lenient lookup, so a path with missing middle segments can still match a
    /// deeper element. A missing final element gives null.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Entry")]
    public string this[string key]
    {
        get
        {
            XmlNode xmlNode = FindNode(key, true);
            if (xmlNode == null)
            {
                return null;
            }
            return xmlNode.InnerText;
        }
        // Creates the path when the lookup finds nothing. On an element with children, only its
        // last text node changes, and a null or empty value adds no new text node.
        set
        {
            XmlNode xmlNode = FindNode(key, true);
            if (xmlNode == null)
            {
                xmlNode = CreateNode(key);
            }
            if (xmlNode.ChildNodes.Count == 0)
            {
                // An element without children takes the value as its whole text. The resulting
                // event triggers a save or a deferred record.
                xmlNode.InnerText = value;
                return;
            }
            XmlText xmlText = null;
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode item in xmlNodeList)
            {
                if (item is XmlText)
                {
                    xmlText = item as XmlText;
                }
            }
            if (xmlText == null && !IsEmpty(value))
            {
                xmlText = xmlNode.OwnerDocument.CreateTextNode(string.Empty);
                xmlNode.AppendChild(xmlText);
            }
            if (xmlText != null)
            {
                xmlText.Value = value;
            }
        }
    }

    internal XmlNode GetNodeByPath(string key)
    {
        return FindNode(key, true);
    }

    /// <summary>
    /// Uses the strict lookup, so any missing segment leads to CreateNode. CreateNode reuses the
    /// existing leading segments and builds the rest.
    /// </summary>
    internal XmlNode GetOrCreateNode(string keypath)
    {
        XmlNode xmlNode = FindNode(keypath, false);
        if (xmlNode == null)
        {
            xmlNode = CreateNode(keypath);
        }
        return xmlNode;
    }
}
