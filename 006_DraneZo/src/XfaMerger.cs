/*
 * Merges the XFA form data of a source Document into the destination `_doc`. If the source has no
 * XFA, ImportXfa does nothing. If the destination has none, it takes the source XDP whole.
 * Otherwise it copies the source's top-level template form nodes into a wrapper node, which is
 * created on first need. It then copies the dataset values. Both steps are bracketed by
 * saveTemplate/restoreTemplate. `_dstFormFields` is filled when the wrapper is built and is read
 * by processDatas, so the template pass must run first for data indexes to continue after the
 * existing ones. AddCalculationEvent then regroups the form dictionary's field array under one new
 * indirect parent object.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using System.Linq;
using DraneZo;

internal sealed class XfaMerger {
    #region Fields

    private DraneZo.Document _doc;
    /// <summary>
    /// Null until the first template node is copied; HasWrapperNode and AddCalculationEvent depend
    /// on it.
    /// </summary>
    private XmlNode _destDatasTemplateNode;
    // key -- field name, value -- last index.
    private Dictionary<string, int> _dstFormFields = new Dictionary<string, int>();

    #endregion

    #region Constructors

    public XfaMerger(Document doc) {
        _doc = doc;
    }
    #endregion

    #region Properties

    public bool HasWrapperNode() {
        return _destDatasTemplateNode != null;
    }
    #endregion

    #region Public Methods

    public void ImportXfa(Document souceDoc, ResourceMap<string, string> aliases) {
        if (!souceDoc.Form.HasXfa) {
            return;
        }

        if (!_doc.Form.HasXfa) {
            _doc.Form.AssignXfa(souceDoc.Form.XFA.XDP);
            return;
        }


        // The two merge passes run in this order: process may create the wrapper and count the
        // existing data fields that processDatas then numbers after.
        _doc.Form.XFA.saveTemplate();

        process(souceDoc.Form.XFA.Template, aliases);
        processDatas(souceDoc.Form.XFA.Datasets, aliases);

        _doc.Form.XFA.restoreTemplate();
    }

    public void AddCalculationEvent() {
        // Does nothing unless an import actually built the wrapper node.
        if (_doc.Form.XFA == null || !HasWrapperNode()) {
            return;
        }
        INodeContainer owner = _doc.coreDocument.GetRootObject();
        INamedNodeCollection formDictionary = _doc.coreDocument.GetRootObject().AsDictionary()[StringTable5.Lookup(-845039252)].AsDictionary();
        IItemList3 fields = formDictionary[StringTable5.Lookup(-844168454)].AsArray();
        // An empty field array is left untouched.
        if (fields.Count() > 0) {
            formDictionary.Remove(StringTable5.Lookup(-844168454));
            // The old array is replaced by a fresh one whose single element is the new indirect
            // wrapper object, numbered with the owner's next object number and generation 0.
            IItemList3 newFields = new PdfArray2(owner);
            formDictionary.Set(StringTable5.Lookup(-844168454), (PdfObject)newFields);
            INamedNodeCollection wrapperDictionary = new PdfDictionary(owner);
            ITextRange wrapperName = new PdfString(owner, StringTable5.Lookup(-844419293), ElementKind7.Literal);
            wrapperDictionary.Set(StringTable5.Lookup(-844883867), (PdfObject)wrapperName);
            wrapperDictionary.Set(StringTable5.Lookup(-845035597), (PdfObject)fields);
            IFlowNode wrapperNode = PdfObjectFactory.CreateIndirect(owner, owner.GetStyle().NextObjectNumber(), 0, (PdfObject)wrapperDictionary);
            newFields.Append((PdfObject)wrapperNode);
            // Each original field gets an entry pointing back to the wrapper, so the fields and
            // the wrapper refer to each other.
            foreach (PdfObject field in fields) {
                field.AsDictionary().Set(StringTable5.Lookup(-845035902), (PdfObject)wrapperNode);
            }
        }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Creates the attribute if absent; otherwise overwrites its value.
    /// </summary>
    private void assignAttribute(XmlNode node, string attrName, string value) {
        XmlAttribute attr = node.Attributes[attrName];
        if (attr == null) {
            attr = node.OwnerDocument.CreateAttribute(attrName);
            node.Attributes.Append(attr);
        }
        attr.InnerText = value;
    }

    /// <summary>
    /// A missing attribute yields an empty string, not null.
    /// </summary>
    private string getAttribute(XmlNode node, string attrName) {
        string val = string.Empty;
        XmlAttribute attr = node.Attributes[attrName];
        if (attr != null) {
            val = attr.InnerText;
        }
        return val;
    }

    /// <summary>
    /// Restructures the destination template. A new element is added beside the selected template
    /// node, a selected child is moved out of that node, and then the template node itself moves
    /// under the new element. The first dataset child's first child is also wrapped in a new
    /// element. The wrapper's existing children are counted by name into `_dstFormFields`; for
    /// children a, a, b this gives a=2 and b=1.
    /// </summary>
    private XmlNode createDatasTemplateNode() {
        XmlNode datasTemplateNode = null;
        XmlNode xfaTemplateNode = _doc.Form.XFA.Template.SelectSingleNode(StringTable5.Lookup(-844419207), _doc.Form.XFA.GetNamespaceManager());
        XmlNode templateParentNode = xfaTemplateNode.ParentNode;
        XmlElement datasetNode = _doc.Form.XFA.XDP.CreateElement(StringTable5.Lookup(-844176692), _doc.Form.XFA.Template.NamespaceURI);
        datasTemplateNode = datasetNode;
        assignAttribute(datasTemplateNode, StringTable5.Lookup(-844749392), StringTable5.Lookup(-844714505));

        assignAttribute(datasTemplateNode, StringTable5.Lookup(-844423126), StringTable5.Lookup(-844989654));

        templateParentNode.AppendChild(datasTemplateNode);

        XmlNode pagesetNode = xfaTemplateNode.SelectSingleNode(StringTable5.Lookup(-844419307), _doc.Form.XFA.GetNamespaceManager());
        xfaTemplateNode.RemoveChild(pagesetNode);
        datasTemplateNode.AppendChild(pagesetNode);
        templateParentNode.RemoveChild(xfaTemplateNode);
        datasTemplateNode.AppendChild(xfaTemplateNode);
        XmlNode destDataTemplateNode = _doc.Form.XFA.Datasets.ChildNodes.Item(0);
        XmlNode destFormNode = destDataTemplateNode.ChildNodes.Item(0);
        XmlNode formDataNode = _doc.Form.XFA.XDP.CreateElement(StringTable5.Lookup(-844714505), string.Empty);
        // If the dataset node has no child, the new wrapper element is still appended, only empty.
        if (destFormNode != null) {
            destDataTemplateNode.RemoveChild(destFormNode);                
            formDataNode.AppendChild(destFormNode);
        }
        destDataTemplateNode.AppendChild(formDataNode);
        // load all available fields from data xfa
        foreach (XmlNode child in formDataNode) {
            int count = 0;
            if (_dstFormFields.ContainsKey(child.Name)) {
                count = _dstFormFields[child.Name];
            }
            _dstFormFields[child.Name] = count + 1;
        }
        return datasTemplateNode;
    }

    private XmlNode getDestDatasTemplateNode() {
        if (_destDatasTemplateNode == null) {
            _destDatasTemplateNode = createDatasTemplateNode();               
        }
        return _destDatasTemplateNode;
    }

    private bool isFormFieldNode(XmlNode node) {
        if (node.Name == StringTable5.Lookup(-844176692) ||
            node.Name == StringTable5.Lookup(-844176840)) {
            return true;
        }
        return false;
    }

    private void copyChildNodes(XmlNode srcNodes, XmlNode destNode) {
        XmlNode srcNode = null;
        XmlNode tmpDestNode = null;
        foreach (XmlNode node in srcNodes.ChildNodes) {
            srcNode = node;
            tmpDestNode = copyNode(srcNode, destNode.OwnerDocument, destNode.NamespaceURI);
            if (tmpDestNode != null) {
                destNode.AppendChild(tmpDestNode);
            }
        }
    }

    /// <summary>
    /// Only comments, text and elements are copied. Any other node type returns null and
    /// copyChildNodes skips it. Elements take the destination namespace passed in, while attributes
    /// keep their own namespace URI.
    /// </summary>
    private XmlNode copyNode(XmlNode srcNode, XmlDocument destDoc, string ns) {
        XmlNode destNode = null;
        if (srcNode.NodeType == XmlNodeType.Comment) {
            destNode = destDoc.CreateComment(((XmlComment)srcNode).Data);
        } else if (srcNode.NodeType == XmlNodeType.Text) {
            destNode = destDoc.CreateTextNode(((XmlText)srcNode).Value);
        } else if (srcNode.NodeType == XmlNodeType.Element) {
            destNode = destDoc.CreateElement(srcNode.Name, ns);
            foreach (XmlAttribute attr in srcNode.Attributes) {
                XmlAttribute destAttr = destDoc.CreateAttribute(attr.Name, attr.NamespaceURI);
                destAttr.InnerText = attr.InnerText;
                destNode.Attributes.Append(destAttr);
            }
            copyChildNodes(srcNode, destNode);
        }
        return destNode;
    }

    /// <summary>
    /// Makes the name attribute unique among the nodes matched by the XPath. A repeated name gets a
    /// separator plus the first free counter, so three nodes named f become f, then f with 1, then
    /// f with 2. Nodes without the attribute are ignored. The loop relies on the ResourceMap
    /// indexer giving null for an unknown name.
    /// </summary>
    private void fixDuplicatedNames(XmlNode root, string xpath, XmlNamespaceManager ns) {
        string newName = null;
        string curName = null;
        XmlNode node = null;
        XmlNodeList nodes = root.SelectNodes(xpath, ns);
        ResourceMap<string, XmlNode> currNames = new ResourceMap<string, XmlNode>();
        foreach (XmlNode nNode in nodes) {
            node = nNode;
            XmlAttribute nameAttr = node.Attributes[StringTable5.Lookup(-844728622)];
            if (nameAttr == null) {
                continue;
            }
            curName = nameAttr.InnerText;
            newName = curName;
            int i = 0;
            while (currNames[newName] != null) {
                i++;
                newName = curName + StringTable5.Lookup(-844751033) + i.ToString();
            }
            if (newName != curName) {
                nameAttr.InnerText = newName;
            }
            curName = newName;
            currNames[curName] = node;
        }
    }

    /// <summary>
    /// Recursively copies data values into the destination XFA by path. Text nodes write their text
    /// at the current path. One element name is transparent: its children are copied at the same
    /// path with the same counters. Other elements get a per-source index for alias lookup and a
    /// destination index from `ignotedFields`.
    /// </summary>
    private void copyFields(XmlNode srcFields, string xfaPath, Dictionary<string, int> ignotedFields, ResourceMap<string, string> aliases) {
        XmlNode srcNode = null;
        string name;
        Dictionary<string, int> localFields = new Dictionary<string, int>();
        if (ignotedFields == null) {
            ignotedFields = new Dictionary<string, int>();
        }
        foreach (XmlNode node in srcFields) {
            srcNode = node;
            if (srcNode.NodeType == XmlNodeType.Text) {
                _doc.Form.XFA[xfaPath] = srcNode.InnerText;
                continue;
            }
            if (srcNode.NodeType == XmlNodeType.Element) {                    
                name = srcNode.Name;
                if (name == StringTable5.Lookup(-844356451)) {
                    copyFields(srcNode, xfaPath, ignotedFields, aliases);
                    continue;
                }
                int index = 0;
                if (localFields.ContainsKey(name)) {
                    index = localFields[name];
                }
                localFields[name] = index + 1;
                // Alias keys use the source name with its source index in brackets, so renaming
                // applies only at the levels where aliases are passed.
                if (aliases != null) {
                    if (aliases[name + StringTable5.Lookup(-844752421) + index.ToString() + StringTable5.Lookup(-844753667)] != null) {
                        name = aliases[name + StringTable5.Lookup(-844752421) + index.ToString() + StringTable5.Lookup(-844753667)];
                    }
                }
                index = 0;
                // At the top level `ignotedFields` is `_dstFormFields`. If the destination already
                // holds two entries named a, the first source a is written at index 2.
                if (ignotedFields.ContainsKey(name)) {
                    index = ignotedFields[name];
                }
                ignotedFields[name] = index + 1;
                string path = xfaPath;
                if (MathHelper.IsNullOrEmpty(path)) {
                    path = string.Empty; 
                } else {
                    path = xfaPath + StringTable5.Lookup(-844757322);
                }
                // Nested levels get null counters and aliases, so their numbering restarts for
                // each parent and no renaming happens below the top level.
                copyFields(srcNode, path + name + StringTable5.Lookup(-844752421) + index.ToString() + StringTable5.Lookup(-844753667), null, null);
            }
        }
    }

    
    private void processDatas(XmlNode srcDatas, ResourceMap<string, string> aliases) {
        copyFields(srcDatas, StringTable5.Lookup(-844419293), _dstFormFields, aliases);
    }
    
    /// <summary>
    /// Copies each top-level source template node of either form-field kind into the wrapper. The
    /// node's name attribute is used as a tag, and repeats are counted so the alias key matches the
    /// scheme copyFields uses. A node without the attribute gets an empty tag.
    /// </summary>
    private void process(XmlNode srcXfaTemplate, ResourceMap<string, string> aliases) {
        string tag = null;
        XmlNode el = null;
        string value = null;
        Dictionary<string, int> subformFields = new Dictionary<string, int>(); 
        foreach (XmlNode node  in srcXfaTemplate.ChildNodes) {
            el = node;
            if (!isFormFieldNode(el)) {
                continue;
            }
            string name = getAttribute(el, StringTable5.Lookup(-844749392));
            tag = name;
            int index = 0;
            if (subformFields.ContainsKey(tag)) {
                index = subformFields[tag];
            }
            subformFields[tag] = index + 1;
            string curName = tag + StringTable5.Lookup(-844752421) + index.ToString() + StringTable5.Lookup(-844753667);
            if (aliases != null) {
                if (aliases[curName] != null) {
                    tag = aliases[curName];
                }
            }                
            value = tag;
            XmlNode destNode = copyNode(el, _doc.Form.XFA.XDP, _doc.Form.XFA.Template.NamespaceURI);
            assignAttribute(destNode, StringTable5.Lookup(-844749392), value);
            // If the copied node lacks the child selected by this XPath, a new element with two
            // fixed attributes is appended.
            if (
                destNode.SelectSingleNode(StringTable5.Lookup(-844419275), _doc.Form.XFA.GetNamespaceManager()) ==
                null) {
                XmlNode generalNode = _doc.Form.XFA.XDP.CreateElement(StringTable5.Lookup(-844423533), _doc.Form.XFA.Template.NamespaceURI);
                assignAttribute(generalNode, StringTable5.Lookup(-844722508), StringTable5.Lookup(-844424324));
                assignAttribute(generalNode, StringTable5.Lookup(-844423365), StringTable5.Lookup(-844736497));
                destNode.AppendChild(generalNode);
            }
            getDestDatasTemplateNode().AppendChild(destNode);
            // Runs after every appended node and across the whole destination template, so names
            // that collide with existing or earlier merged nodes are renamed at once.
            fixDuplicatedNames(_doc.Form.XFA.Template, StringTable5.Lookup(-844419126), _doc.Form.XFA.GetNamespaceManager());
            fixDuplicatedNames(_doc.Form.XFA.Template, StringTable5.Lookup(-844295272), _doc.Form.XFA.GetNamespaceManager());
        }
    }
    #endregion
}
