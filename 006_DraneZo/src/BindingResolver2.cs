/*
 * Resolves a dotted binding reference against the XFA template tree and reads or writes the value
 * bound to it. The reference is split into segments that the recursive FindNode matches
 * depth-first, building a value string from assist elements along the matched path. CurrentNode
 * repeats that search on every call, and most other members start from it. BuildNamePath walks its
 * ancestors to assemble a global-record path, GetBoundPath prefers that path, and GetValue and
 * SetValue pass the chosen path to the XFA object's hidc and hidd. Items lists under the node can
 * translate a value before it is written.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using DraneZo.Forms;

internal sealed class BindingResolver2
{
    private XFA xfa;
    /// <summary>
    /// The reference given to the constructor. Every lookup that is not handed a path explicitly
    /// starts from it.
    /// </summary>
    private string bindingName;

    public BindingResolver2(XFA xfa, string glbRecordReference)
    {
        this.xfa = xfa;
        bindingName = glbRecordReference;
    }

    public XFA GetXfa()
    {
        return xfa;
    }

    public string BindingName()
    {
        return bindingName;
    }

    /// <summary>
    /// Wraps the constructor so that an ArgumentException during construction yields null instead
    /// of propagating.
    /// </summary>
    public static BindingResolver2 Create(XFA xfa, string glbRecordReference)
    {
        try
        {
            return new BindingResolver2(xfa, glbRecordReference);
        }
        catch(ArgumentException)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns null with a null value when the XFA object has no template. Otherwise
    /// XmlConfigStore.SplitPath turns the reference into a segment list for the recursive overload.
    /// </summary>
    internal XmlNode FindNode(string glbRef, out string specifiedValue)
    {
        if(this.GetXfa().Template == null)
        {
            specifiedValue = null;
            return null;
        }
        List<string> list = new List<string>();
        foreach(string part in XmlConfigStore.SplitPath(glbRef))
        {
            list.Add(part);
        }
        return (this.FindNode(this.GetXfa().Template, list, out specifiedValue));
    }

    /// <summary>
    /// Copy of the path without its first segment. The argument is left unchanged, so sibling
    /// branches of the search still see the full path. An empty or one-element path gives an empty
    /// list.
    /// </summary>
    private List<string> SkipFirst(List<string> path)
    {
        List<string> list = new List<string>();
        for(int i = 1; i < path.Count; i++)
        {
            list.Add(path[i]);
        }
        return list;
    }

    /// <summary>
    /// Treats null and the empty string alike.
    /// </summary>
    private bool IsEmptyValue(string specifiedValue)
    {
        if(specifiedValue == string.Empty)
            return true;
        return specifiedValue == null;
    }

    /// <summary>
    /// Joins two value fragments with one space and drops an empty side. ("a","b") gives "a b",
    /// ("","b") gives "b", and two empty sides give null rather than an empty string.
    /// </summary>
    private string CombineValues(string sv, string nodeValue)
    {
        if(this.IsEmptyValue(sv) && this.IsEmptyValue(nodeValue))
        {
            return null;
        }

        if(this.IsEmptyValue(sv))
        {
            return nodeValue;
        }

        if(this.IsEmptyValue(nodeValue))
        {
            return sv;
        }
        return sv + " " + nodeValue;
    }

    /// <summary>
    /// Gives the value contributed by one matched node. Without a first assist child, or with any
    /// other role, the segment text is returned. Role ADBE.GlobalRecord substitutes the assist id
    /// with "$." and "$dataWindow." removed, unless the id contains ".[*]"; for example
    /// "$.order.total" becomes "order.total". Role "_notfound_" yields null, which FindNode
    /// propagates as a null value for the whole path.
    /// </summary>
    private string ResolveAssistValue(XmlNode node, string specifiedValue)
    {
        string result = specifiedValue.Replace(" ", " ");

        XmlNode exclParentNode = node.SelectSingleNode("child::*[local-name() = 'assist'][position() = 1]", this.GetXfa().NamespaceManager);
        if(exclParentNode != null)
        {
            if(exclParentNode.Attributes != null)
            {
                XmlAttribute attr_state = exclParentNode.Attributes["role"];
                if(attr_state != null)
                {
                    if(attr_state.Value == "ADBE.GlobalRecord")
                    {
                        XmlAttribute exclDataRefAttr = exclParentNode.Attributes["id"];
                        if(exclDataRefAttr != null && exclDataRefAttr.Value.IndexOf(".[*]") == -1)
                        {
                            result = exclDataRefAttr.Value.Replace("$.", string.Empty).Replace("$dataWindow.", string.Empty);
                        }
                    }
                    else if(attr_state.Value == "_notfound_")
                    {
                        result = null;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Runs the search on the binding name. If a node is found, a non-null path from BuildNamePath
    /// replaces the value the search produced; otherwise that value is kept, so the result can be
    /// null. If nothing matches, the binding name itself is returned.
    /// </summary>
    internal string GetBoundPath()
    {
        string parentGlbRef = string.Empty;
        XmlNode parentNode = this.FindNode(BindingName(), out parentGlbRef);

        if(null != parentNode)
        {
            string glbRefTerminate = this.BuildNamePath();
            if(null != glbRefTerminate)
            {
                parentGlbRef = glbRefTerminate;
            }

            return parentGlbRef;
        }
        else
        {
            return BindingName();
        }
    }

    internal bool HasNode()
    {
        return this.GetNode() != null;
    }

    /// <summary>
    /// Null when GetBoundPath is null. Otherwise the node comes from the XFA object's hidb, looked
    /// up by the binding name, not by the bound path.
    /// </summary>
    internal XmlNode GetNode()
    {
        if(null == this.GetBoundPath())
        {
            return null;
        }

        return this.GetXfa().hidb(this.BindingName());
    }

    /// <summary>
    /// Parses the dot notation reference to retrieve to the selected node.
    /// </summary>
    /// <param name="node">Temp node to continue the search from - changes with progress each time this is called.</param>
    /// <param name="path">The value received from processing dot notation</param>
    /// <param name="specifiedValue">Specified field value.</param>
    /// <returns>XmlNode - selected node by reference provided. </returns>
    private XmlNode FindNode(XmlNode node, List<string> path, out string specifiedValue)
    {
        // An exhausted path means this node is the target. Its value starts as an empty string, so
        // CombineValues in the caller keeps only the parent's part.
        if(path.Count == 0)
        {
            specifiedValue = string.Empty;
            return node;
        }

        XmlNode resultNode;
        string refValue;

        // set our current string in the list as our current node
        string currentNode = path[0];

        XmlAttribute nodeAttr;
        XmlNode tempNode;
        int specifiedNum = 0;
        // A segment such as "item[2]" is split into the name "item" and the zero-based index 2.
        // Without brackets the index stays 0, so the first matching child is taken.
        int nodeIndex = currentNode.IndexOf('[');
        // Counts matching named children of this node only, and each recursive call has its own
        // counter. An index therefore selects among siblings: [2] takes the third child named item
        // under the current node.
        int counter = -1;

        if(nodeIndex != -1)
        {
            // split it incase we have a specified index eg item[2]
            String[] toks = currentNode.Split('[');
            // set the node to the first part - without any indexes
            currentNode = toks[0];
            // Text between the first '[' and the last character that is not an integer, as in
            // "item[x]", becomes an ArgumentException.
            try
            {
                // convert the specified index into an int
                int retrieved = System.Convert.ToInt32(toks[1].Substring(0, toks[1].Length - 1));
                // set the value of specified to this
                specifiedNum = retrieved;
            }
            catch(Exception)
            {
                throw new ArgumentException("Number must be in sequence [x]");
            }
        }

        // Children are tried in document order, and the first success returns at once. The search
        // is depth-first, so a match deep inside an earlier child wins over a later sibling.
        foreach(XmlNode child in node.ChildNodes)
        {
            // We initially need to set it to null, incase we'll use it comparing further down the road.
            nodeAttr = null;
            // if we have any attributes we need to set our nodeAttr variable.
            if(child.Attributes != null)
            {
                nodeAttr = child.Attributes["name"];
            }

            // If the current node is either a subForm or exclGroup we are more likely to have the nodes name directly.
            if(child.Name == "xfa:subform" || child.Name == "xfa:exclGroup")
            {
                // Only a subform or exclGroup whose name attribute equals the segment name
                // consumes the segment. The element check compares qualified names, so the
                // template must use the xfa prefix.
                if(nodeAttr != null && nodeAttr.Value == currentNode)
                {
                    counter++;

                    // Matches before the requested index are counted and passed over without
                    // descending.
                    if(counter == specifiedNum)
                    {
                        //if the path has only one value left then we are at the node we need.
                        if(path.Count == 1)
                        {
                            // Last segment: this child is the result, and its value comes from its
                            // assist element or the segment text.
                            specifiedValue = this.ResolveAssistValue(child, path[0]);
                            resultNode = child;
                            return resultNode;
                        }
                        //if not then we are closer to the node we need. So descend down into this node.
                        else if(child.Name == "xfa:exclGroup")
                        {
                            // An exclGroup is entered only when exactly one more segment follows,
                            // so deeper references do not match through it.
                            if(path.Count == 2)
                            {
                                //WE are addressing the exclusive group in our query
                                XmlNode retrievedNode = FindNode(child, SkipFirst(path), out refValue);

                                // When the deeper search fails, the loop moves on to the next
                                // sibling instead of returning.
                                if(retrievedNode != null)
                                {
                                    // A null deeper value, such as one from a "_notfound_" assist
                                    // role, makes the whole value null instead of being combined.
                                    if(refValue == null)
                                    {
                                        specifiedValue = null;
                                    }
                                    else
                                    {
                                        specifiedValue = CombineValues(this.ResolveAssistValue(child, path[0]), refValue);
                                    }
                                    resultNode = retrievedNode;
                                    return resultNode;
                                }
                            }
                        }
                        else
                        {
                            // A matched subform consumes the segment, and the search continues
                            // inside it with the remaining segments.
                            XmlNode retrievedNode = FindNode(child, SkipFirst(path), out refValue);
                            if(retrievedNode != null)
                            {
                                if(refValue == null)
                                {
                                    specifiedValue = null;
                                }
                                else
                                {
                                    specifiedValue = CombineValues(this.ResolveAssistValue(child, path[0]), refValue);
                                }
                                resultNode = retrievedNode;
                                return resultNode;
                            }
                        }
                    }
                }
                else if(child.Name == "xfa:subform")
                {
                    // A subform with another name is transparent: the full path is tried inside
                    // it, so a reference may skip wrapping subforms. A non-matching exclGroup is
                    // not searched.
                    XmlNode retrievedNode = FindNode(child, new List<string>(path), out refValue);
                    if(retrievedNode != null)
                    {
                        specifiedValue = refValue;
                        resultNode = retrievedNode;
                        return resultNode;
                    }
                }
            }
            else
                //if it is an occur node then maybe we wont have a name.
                if(child.Name == "xfa:occur")
            {
                //search if they have a name, because then we can continue as normal
                if(nodeAttr == null)
                {
                    //xfa-occur nodes need to have their child sub form nodes evaluated- hence we just call
                    //FindNode again on the node containing the remaining path
                    tempNode = FindNode(child, new List<string>(path), out refValue);
                    if(tempNode != null)
                    {
                        //no point of datasets reference as no name in the node to compare with
                        specifiedValue = refValue;
                        resultNode = tempNode;
                        return resultNode;
                    }
                    else
                    {
                        // When the full path fails inside an unnamed occur, a first segment
                        // starting with "#" is dropped and the rest is tried there.
                        if(path[0].ToString().StartsWith("#"))
                        {
                            tempNode = FindNode(child, SkipFirst(path), out refValue);
                            if(tempNode != null)
                            {
                                specifiedValue = refValue;
                                resultNode = tempNode;
                                return resultNode;
                            }
                        }
                    }
                }
                else
                {
                    // if we have found a name in the occur node, see if it's what we're looking for.
                    if(nodeAttr.Value == currentNode)
                    {
                        // if we're looking for the specific [x] counter.
                        counter++;
                        // Named occur elements share the counter with subform and exclGroup
                        // matches in this loop, so an index counts all three kinds together.
                        if(counter == specifiedNum)
                        {
                            // continue as normal with whatever remains of path along the way.
                            XmlNode retrievedNode = FindNode(child, SkipFirst(path), out refValue);
                            if(retrievedNode != null)
                            {
                                // if we have nodes - store the result as we do above.
                                if(refValue == null)
                                {
                                    specifiedValue = null;
                                }
                                else
                                {
                                    specifiedValue = CombineValues(this.ResolveAssistValue(child, path[0]), refValue);
                                }

                                resultNode = retrievedNode;
                                return resultNode;
                            }
                        }
                    }
                }
            }
            else if(child.NodeType == XmlNodeType.Element)
            {
                // not a subform node or an occurence node, so let's recurse down this route too!
                XmlNode retrievedNode = FindNode(child, new List<string>(path), out refValue);
                if(retrievedNode != null)
                {
                    specifiedValue = refValue;
                    resultNode = retrievedNode;
                    return resultNode;
                }
            }
        }

        // no node found - return null
        specifiedValue = null;
        return null;
    }

    /// <summary>
    /// Repeats the whole template search for the binding name on every call, so callers using it
    /// several times search several times.
    /// </summary>
    public XmlNode CurrentNode()
    {
        string specifiedValue;
        return this.FindNode(BindingName(), out specifiedValue);
    }

    /// <summary>
    /// True when the current node has a subform or subformSet child. This gates the items mapping
    /// in SetValue.
    /// </summary>
    private bool HasSubforms()
    {
        if(this.CurrentNode() != null)
        {
            return this.CurrentNode().SelectSingleNode("child::*[(local-name() = 'subformSet') or (local-name() = 'subform')]", this.GetXfa().NamespaceManager) != null;
        }
        return false;
    }

    /// <summary>
    /// Precondition: the binding must resolve to a node. Returns the first occur, breakBefore,
    /// breakAfter or overflow child.
    /// </summary>
    internal XmlNode GetSubNode()
    {
        return this.CurrentNode().SelectSingleNode("child::*[(local-name() = 'occur') or (local-name() = 'breakBefore') or (local-name() = 'breakAfter') or (local-name() = 'overflow')][position() = 1]", this.GetXfa().NamespaceManager);
    }

    /// <summary>
    /// For a subform, reports the local name of the first child of that sub node, with an extras
    /// element marked use="initial" reported as "leader". An exclGroup reports "xfa:exclGroup". Any
    /// other case, or a missing node, gives an empty string.
    /// </summary>
    internal string GetNodeKind()
    {
        string result = string.Empty;
        if(this.CurrentNode() != null)
        {
            if(this.CurrentNode().Name == "xfa:subform")
            {
                XmlNode node = this.GetSubNode();
                if(node != null && node.FirstChild != null)
                {
                    string str = node.FirstChild.LocalName;
                    if(str == "extras")
                    {
                        if((node.FirstChild.Attributes["use"] != null) && (node.FirstChild.Attributes["use"].Value == "initial"))
                        {
                            str = "leader";
                        }
                    }
                    result = str;
                }
            }
            else if(this.CurrentNode().Name == "xfa:exclGroup")
            {
                result = "xfa:exclGroup";
            }
        }
        return result;
    }

    /// <summary>
    /// An items element counts as preferred unless its save attribute is exactly "0". Returns the
    /// first items child whose state equals isPreferred, or null.
    /// </summary>
    private XmlNode FindItemsNode(bool isPreferred)
    {
        foreach(XmlNode node in this.CurrentNode().SelectNodes("child::*[local-name() = 'items']", this.GetXfa().NamespaceManager))
        {
            bool past = true;
            XmlAttribute save = node.Attributes["save"];
            if(save != null)
            {
                if(save.Value == "0")
                {
                    past = false;
                }
            }
            if(isPreferred == past)
            {
                return node;
            }
        }

        return null;
    }

    /// <summary>
    /// Inner text of each child of the chosen items element, in order. Null when no such element
    /// exists, and empty when it has no children.
    /// </summary>
    private List<string> GetItems(bool isPreferred)
    {
        XmlNode node = this.FindItemsNode(isPreferred);

        if(null == node)
        {
            return null;
        }

        List<string> results = new List<string>();

        foreach(XmlNode res in node.ChildNodes)
        {
            results.Add(res.InnerText);
        }

        return results;
    }

    /// <summary>
    /// Translates a value through two parallel lists: its position in the preferred list picks the
    /// entry at the same position in the save="0" list. Preferred ["1","2"] and other ["One","Two"]
    /// map "2" to "Two". The value is returned unchanged when either list is missing, the value is
    /// absent, or the position is past the end of the second list.
    /// </summary>
    private string MapItemValue(string node_value)
    {
        List<string> pastResults = GetItems(true);
        List<string> presentResults = GetItems(false);

        if(null == pastResults || null == presentResults)
            return node_value;

        for(int i = 0; i < pastResults.Count; i++)
        {
            if(pastResults[i] == node_value)
            {
                if(i < presentResults.Count)
                {
                    return presentResults[i];
                }
            }
        }

        return node_value;
    }

    /// <summary>
    /// A non-empty assist role together with a non-empty dataset entry for the node's name takes
    /// precedence. Otherwise the value is read through hidc at the bound path, falling back to the
    /// binding name when that read gives null.
    /// </summary>
    public string GetValue()
    {
        if(!string.IsNullOrEmpty(this.GetAssistRole()) && !string.IsNullOrEmpty(this.GetDatasetValue()))
        {
            return this.GetDatasetValue();
        }

        string parentNode = this.GetBoundPath();
        String nodeVal = null;
        if(parentNode != null)
        {
            nodeVal = this.GetXfa().hidc(parentNode);
        }

        if(nodeVal == null && !string.IsNullOrEmpty(this.BindingName()))
        {
            nodeVal = this.GetXfa().hidc(this.BindingName());
        }
        return nodeVal;
    }

    /// <summary>
    /// Values go through the items mapping only when the node holds subforms. The bound path is the
    /// write target only if it contains "[*]"; every other case writes under the binding name.
    /// </summary>
    public void SetValue(string node_value)
    {
        string val = node_value;
        if(this.HasSubforms())
        {
            val = this.MapItemValue(node_value);
        }
        if(this.GetBoundPath() != null && this.GetBoundPath().Contains("[*]"))
        {
            string parentNode = this.GetBoundPath();
            this.GetXfa().hidd(parentNode, val);
        }
        else
        {
            // otherwise we just set as normal
            this.GetXfa().hidd(this.BindingName(), val);
        }
    }

    /// <summary>
    /// Climbs from the current node to the ancestor whose parent is the document, which is the
    /// document element. Returns null when the binding does not resolve.
    /// </summary>
    internal XmlNode GetTopmostNode()
    {
        XmlNode fnode = this.CurrentNode();
        if(null != fnode)
        {
            while(fnode.ParentNode.Name != "#document" && null != fnode.ParentNode)
            {
                fnode = fnode.ParentNode;
            }
        }

        return fnode;
    }

    internal XmlNode GetFieldNode(XmlNode node)
    {
        return node.SelectSingleNode("child::*[local-name() = 'assist'][position() = 1]", this.GetXfa().NamespaceManager);
    }

    /// <summary>
    /// Walks from the current node up to the document, collecting ids of first assist children with
    /// role ADBE.GlobalRecord. The innermost id becomes the template, and each outer id replaces
    /// every "[*]" in it. An inner "$.rows[*].amount" under an outer "[3]" yields
    /// "$.rows[3].amount". Returns null when no such assist is found.
    /// </summary>
    internal string BuildNamePath()
    {
        string glbRefTerminate = null;

        XmlNode currNode = this.CurrentNode();

        while(currNode != null && currNode.Name != "#document")
        {
            XmlNode assistNode = this.GetFieldNode(currNode);

            String assistNodeRole = null;
            if(null != assistNode)
            {
                if(assistNode.Attributes["role"] != null &&
                    assistNode.Attributes["role"].Value == "ADBE.GlobalRecord" &&
                    assistNode.Attributes["id"] != null)
                {
                    assistNodeRole = assistNode.Attributes["id"].Value;
                }
            }

            if(null != assistNodeRole)
            {
                if(glbRefTerminate == null)
                {
                    glbRefTerminate = assistNodeRole;
                }
                else
                {
                    glbRefTerminate = glbRefTerminate.Replace("[*]", assistNodeRole);
                }
            }

            currNode = currNode.ParentNode;
        }
        return glbRefTerminate;
    }

    /// <summary>
    /// Finds the first descendant of the current node whose xfa:id equals the argument. An id
    /// containing a single quote returns null, because the id is placed inside a quoted XPath
    /// literal.
    /// </summary>
    internal XmlNode SelectByName(string xfId)
    {
        XmlNode curr_node = this.CurrentNode();
        if(null == curr_node)
        {
            return null;
        }
        if(xfId != null && xfId.IndexOf('\'') != -1)
        {
            return null;
        }
        return curr_node.SelectSingleNode("descendant::*[@xfa:id = '" + xfId + "' ]", this.GetXfa().NamespaceManager);
    }

    /// <summary>
    /// Uses the current node's name attribute as an element name. Returns the inner text of the
    /// first matching element in the Datasets tree, its root included, or null when nothing
    /// matches.
    /// </summary>
    private string GetDatasetValue()
    {
        string nameVal = this.CurrentNode().Attributes["name"].Value;
        XmlNodeList res = this.GetXfa().Datasets.SelectNodes("descendant-or-self::" + nameVal);
        if(res.Count > 0)
        {
            return res[0].InnerText;
        }
        return null;
    }

    /// <summary>
    /// Role of the current node's first assist child, or null when there is no node, no assist
    /// child or no role.
    /// </summary>
    private string GetAssistRole()
    {
        XmlNode curr_node = this.CurrentNode();
        XmlNode assist_node = null;

        if(null != curr_node)
        {
            assist_node = curr_node.SelectSingleNode("child::*[local-name() = 'assist'][position() = 1]", this.GetXfa().NamespaceManager);
        }
        if(null != assist_node)
        {
            //get role attibute of the node
            XmlAttribute attr = assist_node.Attributes["role"];
            if(null != attr)
            {
                return attr.Value;
            }
        }
        return null;
    }

}
