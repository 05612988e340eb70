                /*
                 * Navigates a loaded XML document for the XmlManager base: it parses a string,
                 * keeps the document element as the root, and tracks a current element that
                 * lookups start from. Each lookup has two modes chosen by the options. In XPath
                 * mode the node path becomes an XPath expression built with strings from the
                 * string table; otherwise child elements are matched by name, ignoring letter
                 * case. Single-value lookups return the InnerText of the first match or an empty
                 * string, while list lookups return every match in a ResultList created with the
                 * base class context. LoadXml must run first, since every lookup reads the current
                 * element.
                 */
                using System;
                using System.Collections.Generic;
                using System.Xml;

                internal sealed class XmlNodeCursor : XmlManager
                {
                    private XmlDocument xmlDocument;
                    /// <summary>
                    /// Document element of the last loaded XML; only LoadXml sets it.
                    /// </summary>
                    private XmlElement m_root;
                    /// <summary>
                    /// Element that lookups start from; LoadXml sets it to the root and
                    /// SetCurrentNode moves it.
                    /// </summary>
                    private XmlElement m_documentElement;

                    private XmlElement getRoot()
                    {
                        return m_root;
                    }
                    private void setRoot(XmlElement value)
                    {
                        m_root = value;
                    }

                    private XmlElement getDocumentElement()
                    {
                        return m_documentElement;
                    }
                    private void setDocumentElement(XmlElement value)
                    {
                        m_documentElement = value;
                    }

                    public override void LoadXml(string xml)
                    {
                        // With XmlResolver null, the document resolves no external resources such
                        // as external DTDs or entities while loading.
                        xmlDocument = new XmlDocument() { XmlResolver = null };
                        xmlDocument.LoadXml(xml);
                        setRoot(xmlDocument.DocumentElement);
                        // Loading resets the current element to the new root, discarding any
                        // earlier position.
                        setDocumentElement(getRoot());
                    }

                    public override object CurrentNode()
                    {
                        return getDocumentElement();
                    }

                    protected override void SetCurrentNode(object value)
                    {
                        // Values that are not an XmlElement, including null, are ignored and leave
                        // the current element unchanged.
                        XmlElement xmlElement = value as XmlElement;
                        if (xmlElement != null)
                        {
                            setDocumentElement(xmlElement);
                        }
                    }

                    protected override string SelectValue(string nodePath) {
                        if (getOptions().usesXpath()) {
                            // The prefix comes from the string table and the expression is
                            // evaluated relative to the current element; only the first match in
                            // document order is used.
                            String path = StringTable5.Lookup(-844998556) + nodePath;
                            XmlNodeList matches = (getDocumentElement() as XmlElement).SelectNodes(path);

                            return (matches.Count <= 0) ? string.Empty : matches[0].InnerText;
                        }

                        List<XmlElement> result = new List<XmlElement>();
                        // Only direct children are searched, and names are compared after ToLower,
                        // which uses the current culture, so an element named Item matches the
                        // path ITEM.
                        foreach (object child in getDocumentElement().ChildNodes) {
                            XmlElement tmp = child as XmlElement;
                            if (tmp != null && tmp.Name.ToLower() == nodePath.ToLower()) {
                                result.Add(tmp);
                            }
                        }
                        return ((result.Count <= 0) ? string.Empty : result[0].InnerText);
                    }

                    protected override string SelectValueByPath(string[] nodePaths)
                    {
                        XmlElement parent = getDocumentElement() as XmlElement;
                        if (getOptions().usesXpath()) {
                            string path = string.Empty;
                            for (int i = 0; i < nodePaths.Length; i++)
                            {
                                String currNodePath = nodePaths[i];
                                // Segments are joined with a separator string from the table and,
                                // unlike SelectValue, no prefix is added; for segments a, b, c the
                                // expression is a, separator, b, separator, c.
                                String partialPath = (((i == 0) ? (string.Empty) : StringTable5.Lookup(-844751364))) + currNodePath;
                                path += partialPath;
                            }
                            XmlNodeList matches = parent.SelectNodes(path) as XmlNodeList;

                            return ((matches.Count <= 0) ? string.Empty : matches[0].InnerText);
                        }

                        List<XmlElement> result = new List<XmlElement>();
                        XmlElement currElement = parent;
                        int maxIndex = nodePaths.Length - 1;
                        // Walks one level per segment, following the first child whose name
                        // matches. For a and b it takes the first a child and then looks for b
                        // inside it only, so a b under a later a sibling is never reached. If a
                        // level has no match the loop stops and the result stays empty; an empty
                        // segment array also returns an empty string.
                        for (int i = 0; i < nodePaths.Length; i++)
                        {
                            bool found = false;
                            foreach (object child in currElement.ChildNodes) {
                                XmlElement childElement = child as XmlElement;
                                if (childElement != null && childElement.Name.ToLower() == nodePaths[i].ToLower()) {
                                    if (i == maxIndex)
                                    {
                                        result.Add(childElement);
                                        // The last segment ends the walk, and the first matching
                                        // element is the only one added.
                                        break;
                                    }
                                    else
                                    {
                                        currElement = childElement;
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            if (!found)
                            {
                                break;
                            }
                        }

                        return ((result.Count <= 0) ? string.Empty : result[0].InnerText);
                    }

                    protected override IList<object> SelectList(object parent, string nodePath)
                    {
                        // Matching starts from the current element rather than from the passed
                        // parent.
                        IList<object> result = new ResultList<object>(m_context);
                        if (getOptions().usesXpath() ) {
                            // Uses the same prefix as SelectValue but adds every XPath match, not
                            // just the first.
                            string path = StringTable5.Lookup(-844998556) + nodePath;
                            foreach (object match in getDocumentElement().SelectNodes(path))
                            {
                                result.Add(match);
                            }
                        }
                        else
                        {
                            // Adds every direct child of the current element whose name matches,
                            // in child order.
                            foreach (object child in getDocumentElement().ChildNodes)
                            {
                                XmlElement childElement = child as XmlElement;
                                if (childElement != null && childElement.Name.ToLower() == nodePath.ToLower())
                                {
                                    result.Add(childElement);
                                }
                            }
                        }
                        return result;
                    }

                    protected override IList<object> SelectListByPath(object parent, string[] nodePaths)
                    {
                        XmlElement parentElement = parent as XmlElement;
                        IList<object> result = new ResultList<object>(m_context);

                        if (getOptions().usesXpath())
                        {
                            string path = string.Empty;
                            for (int i = 0; i < nodePaths.Length; i++)
                            {
                                String currNodePath = nodePaths[i];
                                String partialPath = (((i == 0) ? (string.Empty) : StringTable5.Lookup(-844751364))) + currNodePath;
                                path += partialPath;
                            }
                            // In XPath mode the joined expression runs against the current
                            // element, while the other branch starts from the passed parent.
                            foreach (object match in getDocumentElement().SelectNodes(path))
                            {
                                result.Add(match);
                            }
                        }
                        else
                        {
                            int maxIndex = nodePaths.Length - 1;

                            // Breadth-first walk where every matching element at one level becomes
                            // a starting point for the next; for a parent with two a children each
                            // holding one b, the path a, b returns both b elements, the first a's
                            // b first.
                            List<XmlElement> currElements = new List<XmlElement>
                                                                {
                                                                    parentElement
                                                                };

                            for (int i = 0; i < nodePaths.Length; i++)
                            {
                                string currentSearchPath = nodePaths[i].ToLower();
                                var newCurrElements = new List<XmlElement>();

                                foreach (XmlElement currElement in currElements)
                                {
                                    foreach (object child in currElement.ChildNodes)
                                    {
                                        XmlElement childElement = child as XmlElement;
                                        if (childElement != null && childElement.Name.ToLower() == currentSearchPath)
                                        {
                                            if (i == maxIndex)
                                            {
                                                result.Add(childElement);
                                            }
                                            else
                                            {
                                                newCurrElements.Add(childElement);
                                            }
                                        }
                                    }
                                }
                                // On the last segment matches go straight into the result, so the
                                // working set is only replaced for earlier segments; if a level
                                // yields no matches, later levels find nothing and the result
                                // stays empty.
                                if (i < maxIndex)
                                {
                                    currElements.Clear();
                                    currElements = newCurrElements;
                                }
                            }
                        }

                        return result;
                    }
                }
