/*
 * Gives access to the XFA forms package of a PDF document: the template, datasets, config and the
 * whole XDP. A field path such as "form1.name[1]" is resolved by a recursive walk of the template
 * to a field node and a data reference, and the indexer uses that reference to read or write
 * values through the package. Fields bound as "global" are read from the datasets by name instead.
 * Without an "XFA" entry the package stays null, and the node properties and FieldNames return
 * null. The namespace manager is built lazily, once, and binds the "tpl" and "data" prefixes that
 * the XPath queries here use.
 */
namespace DraneZo.InteractiveFeatures.Forms
{
    using SectionStreams;
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Xml;

    public sealed class XFA
    {
        /// <summary>
        /// Null when the document has no XFA entry; most members check this first.
        /// </summary>
        private XfaPackage package;
        private Document document;
        /// <summary>
        /// Cached on first use by GetOrCreateNamespaceManager.
        /// </summary>
        private XmlNamespaceManager namespaceManager;

        /// <summary>
        /// The package is created only when the imethod_47 chain reports an "XFA" entry.
        /// </summary>
        internal XFA(Document document)
        {
            if (document.interface101_0.imethod_1().imethod_47().imethod_47("XFA"))
            {
                this.package = new XfaPackage(document.interface101_0.imethod_1().imethod_47()["XFA"]);
            }
            this.document = document;
        }

        /// <summary>
        /// Returns the match attribute of the field template's tpl:bind child, or null when the
        /// field, the bind or the attribute is missing.
        /// </summary>
        private string GetBindMatch(string fieldName)
        {
            XmlNode fieldTemplate = this.GetFieldTemplate(fieldName);
            XmlNode node2 = null;
            if (fieldTemplate != null)
            {
                node2 = fieldTemplate.SelectSingleNode("tpl:bind", this.NamespaceManager);
            }
            if (node2 != null)
            {
                XmlAttribute attribute = node2.Attributes["match"];
                if (attribute != null)
                {
                    return attribute.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a globally bound field from the first node anywhere under the Datasets node
        /// (package.method_18) whose name equals the template's name attribute, or returns "" when
        /// there is none. Only the indexer calls this, after GetBindMatch has found "global", so
        /// the template node exists.
        /// </summary>
        private string GetGlobalValue(string fieldName)
        {
            XmlNode fieldTemplate = this.GetFieldTemplate(fieldName);
            string str = fieldTemplate.Attributes["name"].Value;
            XmlNodeList list = this.package.method_18().SelectNodes("//" + str);
            if (list.Count > 0)
            {
                return list[0].InnerText;
            }
            return "";
        }

        /// <summary>
        /// Returns a new list without the first element; an empty or one-item source gives an empty
        /// list.
        /// </summary>
        private ArrayList SkipFirst(ArrayList source)
        {
            ArrayList list = new ArrayList();
            for (int i = 1; i < source.Count; i++)
            {
                list.Add(source[i]);
            }
            return list;
        }

        /// <summary>
        /// Works out the data path for one template node. By default it is name with each "."
        /// escaped as "\.", so "a.b" becomes "a\.b".
        /// </summary>
        private string GetDataReference(XmlNode node, string name)
        {
            string str = name.Replace(".", @"\" + ".");
            XmlNode bind = node.SelectSingleNode("tpl:bind", this.NamespaceManager);
            if ((bind != null) && (bind.Attributes != null))
            {
                XmlAttribute attribute = bind.Attributes["match"];
                if (attribute != null)
                {
                    // A dataRef bind replaces the default with the ref value minus "$." and "[*]",
                    // so "$.order.item[*]" becomes "order.item". A ref containing "$record" keeps
                    // the default.
                    if (attribute.Value == "dataRef")
                    {
                        XmlAttribute attribute2 = bind.Attributes["ref"];
                        if ((attribute2 != null) && (attribute2.Value.IndexOf("$record") == -1))
                        {
                            str = attribute2.Value.Replace("$.", "").Replace("[*]", "");
                        }
                    }
                    else if (attribute.Value == "none")
                    {
                        // A "none" binding yields null, meaning the field has no data path.
                        str = null;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Splits fieldName into the segments from XfaPackage.smethod_3 and walks the template from
        /// its root. With no template, both the node and dataReference are null.
        /// </summary>
        internal XmlNode FindFieldNode(string fieldName, out string dataReference)
        {
            if (this.Template == null)
            {
                dataReference = null;
                return null;
            }
            ArrayList path = new ArrayList();
            foreach (string str in XfaPackage.smethod_3(fieldName))
            {
                path.Add(str);
            }
            return this.SearchTemplate(this.Template, path, out dataReference);
        }

        public XmlNode GetFieldTemplate(string fieldName)
        {
            string str;
            return this.FindFieldNode(fieldName, out str);
        }

        private bool IsNullOrEmpty(string value)
        {
            if (!(value == "") && (value != null))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins two segments with "." and drops an empty side: ("a", "") gives "a", ("a", "b")
        /// gives "a.b", and two empty sides give null.
        /// </summary>
        private string CombinePath(string first, string second)
        {
            if (this.IsNullOrEmpty(first) && this.IsNullOrEmpty(second))
            {
                return null;
            }
            if (this.IsNullOrEmpty(first))
            {
                return second;
            }
            if (this.IsNullOrEmpty(second))
            {
                return first;
            }
            return (first + "." + second);
        }

        /// <summary>
        /// Recursively matches path against template's children and returns the matched node with
        /// its data reference, or null with a null reference. Example: for "form1.name[1]", a
        /// subform named form1 consumes the first segment, the second field named name inside it
        /// matches, and the reference is "form1.name[1]" when neither node has a bind.
        /// </summary>
        private XmlNode SearchTemplate(XmlNode template, ArrayList path, out string dataReference)
        {
            // An empty path means the current node is the match, with an empty reference.
            if (path.Count == 0)
            {
                dataReference = "";
                return template;
            }
            string str = path[0] as string;
            int num = 0;
            // "name[2]" gives the name "name" and occurrence 2; without brackets the occurrence is
            // 0. A non-numeric index raises ArgumentException.
            int index = str.IndexOf('[');
            // Counts the children at this level whose name matches, so the nth match is chosen;
            // fields and named subforms share this counter.
            int num3 = -1;
            if (index != -1)
            {
                string[] strArray = str.Split(new char[] { '[' });
                str = strArray[0];
                try
                {
                    num = Convert.ToInt32(strArray[1].Substring(0, strArray[1].Length - 1));
                }
                catch (Exception)
                {
                    throw new ArgumentException("Error in field path");
                }
            }
            IEnumerator enumerator = template.ChildNodes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                XmlNode current = (XmlNode) enumerator.Current;
                XmlAttribute attribute = null;
                if (current.Attributes != null)
                {
                    attribute = current.Attributes["name"];
                }
                if ((current.Name == "field") || (current.Name == "exclGroup"))
                {
                    if (((attribute != null) && (attribute.Value == str)) && (++num3 == num))
                    {
                        // The last segment ends the search here. With segments left, only an
                        // exclGroup with exactly one segment remaining is searched into.
                        if (path.Count == 1)
                        {
                            dataReference = this.GetDataReference(current, path[0] as string);
                            return current;
                        }
                        XmlNode node3;
                        if (((current.Name == "exclGroup") && (path.Count == 2)) && ((node3 = this.SearchTemplate(current, this.SkipFirst(path), out dataReference)) != null))
                        {
                            if (dataReference == null)
                            {
                                dataReference = null;
                            }
                            else
                            {
                                dataReference = this.CombinePath(this.GetDataReference(current, path[0] as string), dataReference);
                            }
                            return node3;
                        }
                    }
                }
                else if ((current.Name == "subform") || (current.Name == "exclGroup"))
                {
                    XmlNode node4;
                    if (attribute == null)
                    {
                        // An unnamed subform is transparent, so the same path is tried inside it;
                        // Clone keeps the recursive call from sharing the caller's list.
                        XmlNode node = this.SearchTemplate(current, path.Clone() as ArrayList, out dataReference);
                        if (node != null)
                        {
                            return node;
                        }
                        // If that fails, a segment starting with "#" may also be skipped at this
                        // subform.
                        if (!path[0].ToString().StartsWith("#") || ((node = this.SearchTemplate(current, this.SkipFirst(path), out dataReference)) == null))
                        {
                            continue;
                        }
                        return node;
                    }
                    if (attribute.Value != str)
                    {
                        continue;
                    }
                    if (++num3 != num)
                    {
                        continue;
                    }
                    // A matching named subform consumes one segment, and the search continues
                    // inside it. A failed inner search moves on to the next sibling.
                    if ((node4 = this.SearchTemplate(current, this.SkipFirst(path), out dataReference)) == null)
                    {
                        continue;
                    }
                    if (dataReference == null)
                    {
                        dataReference = null;
                    }
                    else
                    {
                        // The parent's reference is prefixed so that the result is a full dotted
                        // path.
                        dataReference = this.CombinePath(this.GetDataReference(current, path[0] as string), dataReference);
                    }
                    return node4;
                }
                else if (current.NodeType == XmlNodeType.Element)
                {
                    // Any other element is searched with the whole path, so wrappers that are
                    // neither fields nor subforms do not consume a segment.
                    XmlNode node5 = this.SearchTemplate(current, path.Clone() as ArrayList, out dataReference);
                    if (node5 != null)
                    {
                        return node5;
                    }
                }
            }
            dataReference = null;
            return null;
        }

        /// <summary>
        /// Returns every field element in the template, using a namespace manager that binds only
        /// "tpl"; returns null without a template.
        /// </summary>
        public XmlNodeList GetFieldTemplates()
        {
            if (this.Template == null)
            {
                return null;
            }
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(this.Template.OwnerDocument.NameTable);
            nsmgr.AddNamespace("tpl", this.Template.NamespaceURI);
            return this.Template.SelectNodes("//tpl:field", nsmgr);
        }

        /// <summary>
        /// Built once and cached. "tpl" takes the template's namespace, and "data" takes the
        /// datasets namespace or, when there are no datasets, the fixed XFA data URI. A template is
        /// required, because its NamespaceURI is read unconditionally.
        /// </summary>
        internal XmlNamespaceManager GetOrCreateNamespaceManager()
        {
            if (this.namespaceManager == null)
            {
                this.namespaceManager = new XmlNamespaceManager(this.XDP.NameTable);
                this.namespaceManager.AddNamespace("tpl", this.Template.NamespaceURI);
                if (this.Datasets != null)
                {
                    this.namespaceManager.AddNamespace("data", this.Datasets.NamespaceURI);
                }
                else
                {
                    this.namespaceManager.AddNamespace("data", "http://www.xfa.org/schema/xfa-data/1.0/");
                }
            }
            return this.namespaceManager;
        }

        /// <summary>
        /// Sets access="readOnly" on node and adds the attribute if it is absent; a null node is
        /// ignored.
        /// </summary>
        internal static void MarkReadOnly(XmlNode node)
        {
            if (node != null)
            {
                XmlAttribute attribute = node.Attributes["access"];
                if (attribute == null)
                {
                    attribute = node.OwnerDocument.CreateAttribute("access");
                    node.Attributes.Append(attribute);
                }
                attribute.Value = "readOnly";
            }
        }

        internal XmlNode GetDatasetNode(string name)
        {
            return this.package.method_22(name);
        }

        /// <summary>
        /// Returns fieldName unchanged when the template has no such field; otherwise returns its
        /// data reference, which is null for a "none" binding.
        /// </summary>
        internal string ResolveFieldName(string fieldName)
        {
            string dataReference = "";
            XmlNode node = this.FindFieldNode(fieldName, out dataReference);
            if (node == null)
            {
                return fieldName;
            }
            return dataReference;
        }

        /// <summary>
        /// Calls the package only when one exists and does nothing otherwise.
        /// </summary>
        internal void RefreshPackage()
        {
            if (this.package != null)
            {
                this.package.method_11();
            }
        }

        /// <summary>
        /// Calls the package only when one exists and does nothing otherwise.
        /// </summary>
        internal void CommitPackage()
        {
            if (this.package != null)
            {
                this.package.method_12();
            }
        }

        /// <summary>
        /// Reads x and y of the first pageSet/pageArea/contentArea in points, leaving 0 for a
        /// missing node or attribute.
        /// </summary>
        internal Point GetContentOrigin(Page page)
        {
            double x = 0.0;
            double y = 0.0;
            XmlNode node = this.Template.SelectSingleNode("//tpl:pageSet/tpl:pageArea/tpl:contentArea", this.NamespaceManager);
            if (node != null)
            {
                if (node.Attributes["x"] != null)
                {
                    x = new UnitValue(page, node.Attributes["x"].Value).ToPoints();
                }
                if (node.Attributes["y"] != null)
                {
                    y = new UnitValue(page, node.Attributes["y"].Value).ToPoints();
                }
            }
            return new Point(x, y);
        }

        /// <summary>
        /// A "global" binding is read from the datasets by name. Otherwise the resolved reference
        /// indexes the package, and a null reference returns null.
        /// </summary>
        public string this[string path]
        {
            get
            {
                string str = this.GetBindMatch(path);
                if (str == "global")
                {
                    return this.GetGlobalValue(path);
                }
                string str2 = this.ResolveFieldName(path);
                if (str2 == null)
                {
                    return null;
                }
                return this.package[str2];
            }
            set
            {
                Field field;
                // The value is stored in the package when the reference is not null. For a static
                // form, the Field returned by Form.method_6 is also updated, but only when its
                // value differs.
                string str = this.ResolveFieldName(path);
                if (str != null)
                {
                    this.package[str] = value;
                }
                if (((this.document.Form.Type == FormType.Static) && 
                        (((field = this.document.Form.method_6(path) as Field) != null) && (field.Value != value))))
                {
                    field.Value = value;
                }
            }
        }

        public XmlNode Template
        {
            get
            {
                if (this.package != null)
                {
                    return this.package.method_15();
                }
                return null;
            }
        }

        public XmlNode Datasets
        {
            get
            {
                if (this.package != null)
                {
                    return this.package.method_18();
                }
                return null;
            }
        }

        public XmlNode Config
        {
            get
            {
                if (this.package != null)
                {
                    return this.package.method_14();
                }
                return null;
            }
        }

        public XmlDocument XDP
        {
            get
            {
                if (this.package != null)
                {
                    return this.package.method_19();
                }
                return null;
            }
        }

        /// <summary>
        /// True when a data node exists for the field's resolved name.
        /// </summary>
        internal bool FieldExists(string fieldName)
        {
            return !(this.GetFieldDataNode(fieldName) == null);
        }

        /// <summary>
        /// The null check and the lookup both use the resolved name.
        /// </summary>
        internal XmlNode GetFieldDataNode(string fieldName)
        {
            string str = this.ResolveFieldName(fieldName);
            if (str == null)
            {
                return null;
            }
            // A field missing from the template reaches method_21 under its own name, because
            // ResolveFieldName returns the input in that case.
            return this.package.method_21(str);
        }

        public string[] FieldNames
        {
            get
            {
                if (this.package == null)
                {
                    return null;
                }
                return this.package.method_17();
            }
        }

        public XmlNamespaceManager NamespaceManager
        {
            get
            {
                return this.GetOrCreateNamespaceManager();
            }
        }

        /// <summary>
        /// Parses an XFA measurement such as "12.5mm" or "2in" and converts it to points.
        /// </summary>
        internal class UnitValue
        {
            private double value;
            private Page page;
            private string unit;

            internal UnitValue(Page page, string text)
            {
                this.page = page;
                // Takes the first number together with its letter suffix, so "12.5mm" gives 12.5
                // and "mm". Without a match, value stays 0 and unit stays null, so ToPoints
                // returns 0.
                Match match = new Regex(@"(\d+(\.\d*)?|\.\d+)([a-zA-Z]*)").Match(text);
                if (match.Captures.Count > 0)
                {
                    // Invariant culture keeps "." as the decimal separator whatever the thread
                    // locale. A unit with no number, such as "mm", does not match.
                    this.value = Convert.ToDouble(match.Groups[1].Value, CultureInfo.InvariantCulture);
                    this.unit = match.Groups[3].Value;
                }
            }

            [System.Runtime.CompilerServices.SpecialName]
            internal double ToPoints()
            {
                // Points per inch default to 72 unless the page chain yields a value through
                // imethod_41.
                double num = 1.0;
                double num2 = 72.0;
                if (this.page.interface31_0.imethod_45().imethod_14() != null)
                {
                    num2 = this.page.interface31_0.imethod_45().imethod_14().imethod_41();
                }
                // At 72 per inch, "10mm" gives 10 × 72 / 25.4 ≈ 28.35 and "2in" gives 144. Any
                // other unit, including an empty one or "pt", uses a factor of 1.
                if (this.unit == "mm")
                {
                    num = num2 / 25.4;
                }
                else if (this.unit == "in")
                {
                    num = num2;
                }
                return (this.value * num);
            }
        }

        /// <summary>
        /// Reads a field's tpl:caption child: its reserve size in points and the text of its
        /// tpl:value. These keep the defaults 0 and "" when absent.
        /// </summary>
        internal class CaptionInfo
        {
            private double reserve;
            private string caption = "";

            internal CaptionInfo(Page page, XmlNode fieldNode)
            {
                XmlNode node = fieldNode.SelectSingleNode("tpl:caption", page.document_0.Form.XFA.NamespaceManager);
                if (node != null)
                {
                    if (node.Attributes["reserve"] != null)
                    {
                        this.reserve = new UnitValue(page, node.Attributes["reserve"].Value).ToPoints();
                    }
                    XmlNode node2 = node.SelectSingleNode("tpl:value", page.document_0.Form.XFA.NamespaceManager);
                    if (node2 != null)
                    {
                        this.caption = node2.InnerText;
                    }
                }
            }

            [System.Runtime.CompilerServices.SpecialName]
            internal double GetReserveValue()
            {
                return this.reserve;
            }

            [System.Runtime.CompilerServices.SpecialName]
            internal string GetCaptionText()
            {
                return this.caption;
            }
        }
    }
}
