/*
 * Builds a node tree from XML and later matches those nodes against another container. Fill walks
 * an XML node recursively: each attribute, and each element that is empty or holds only text,
 * becomes a StyleRule3 child, and every other element becomes a nested XmlElementNode2. Resolve
 * looks the node up through a chain of fallback query paths. For the later fallbacks it clones
 * each match in place (inserted before the original and flagged) so that repeated items get their
 * own copies. How many copies it makes depends on the item count found by GetMaxNumberOfArrayItems
 * and on the match's SettingsStore4 limit and timeout values.
 */
using System.Collections.Generic;
using System.Xml;

internal partial class XmlElementNode2 : ElementBase8
{
    public XmlElementNode2(string nodeName)
    {
        SetName2(nodeName);
        SetName(StringDecoder2.GetString(1579562171));
    }

    public override ElementBase8 CreateEmpty()
    {
        // An empty copy is a fresh node with the name "new" and no children.
        return new XmlElementNode2("new");
    }

    public virtual void Fill(XmlNode xmlNode)
    {
        // Attributes are added before the child elements, so they come first in the child list.
        AddAttributes(xmlNode);

        foreach (XmlNode child in xmlNode.ChildNodes)
        {
            XmlNode selectNode = child;

            if (selectNode.NamespaceURI == StringDecoder2.GetString(1581164993))
            {
                continue;
            }

            // A node with exactly one text child is treated as a leaf value and falls through to
            // the StyleRule3 branch below, just like a node with no children.
            if (selectNode.HasChildNodes)
            {
                if (selectNode.ChildNodes.Count != 1 || selectNode.ChildNodes[0].NodeType != XmlNodeType.Text)
                {
                    var xmlObj = new XmlElementNode2(selectNode.LocalName);
                    // The child is attached and given its parent before its own Fill runs, so it
                    // is already in the tree while it is being filled.
                    this.GetChildren().Add(xmlObj);
                    xmlObj.SetParent(this);
                    xmlObj.Fill(selectNode);
                    continue;
                }
            }

            var xmlProp = new StyleRule3(selectNode.LocalName);
            this.GetChildren().Add(xmlProp);
            xmlProp.SetParent(this);
            xmlProp.Fill(selectNode);
        }
    }

    protected void AddAttributes(XmlNode xmlNode)
    {
        // Attributes is null for nodes that cannot carry attributes, and then nothing is added.
        if (xmlNode.Attributes != null)
        {
            foreach (XmlAttribute attr in xmlNode.Attributes)
            {
                var propNode = new StyleRule3(attr.Name);
                this.GetChildren().Add(propNode);
                propNode.SetParent(this);
                propNode.SetInnerXml(attr.Value);
            }
        }
    }

    protected static string NormalizeName(string itemText)
    {
        // For example, "a-b[].c" becomes "ab.c".
        string convertedString = itemText.Replace("-", "").Replace("[]", string.Empty);
        return convertedString;
    }

    private ItemCollection24 GetRelatedItems(string itemName, ItemCollection24 nodes)
    {
        ItemCollection24 relatedItems = new ItemCollection24();

        // If any candidate has a DataRefNode child, the result is empty and no matching is done.
        if (IsNodesCanceled(nodes))
            return relatedItems;

        // For example, ".Site.x" becomes ["Site", "x"]: dashes turn into "[]", "cancel" is
        // removed, and the first character is dropped before the split.
        var allSearchedElementParts = itemName.Replace("-", "[]").Replace("cancel", string.Empty).Substring(1)
            .Split('.');


        var itemIndexes = new List<int>(nodes.GetItems().Count);
        var numberParts = 0;
        int maxNumberPartsMatched = 0;
        for (var i = 0; i < nodes.GetItems().Count; i++)
        {
            var node = nodes.GetItems()[i];

            numberParts = 0;

            foreach (var searchedElement in allSearchedElementParts)
            {
                if (node.GetDisplayPath().Contains(searchedElement))
                    numberParts++;
            }

            // This keeps the indexes of every node tied for the highest number of parts found in
            // its display path. A better score clears the earlier ties.
            if (numberParts > maxNumberPartsMatched)
            {
                maxNumberPartsMatched = numberParts;
                itemIndexes.Clear();
                itemIndexes.Add(i);
            }
            else if (numberParts == maxNumberPartsMatched)
            {
                itemIndexes.Add(i);
            }
        }

        foreach (var itemIndex in itemIndexes)
        {
            // Of the best-scoring nodes, only ReportItem instances are returned.
            if (nodes.GetItems()[itemIndex] is ReportItem)
                relatedItems.Add(nodes.GetItems()[itemIndex]);
        }

        return relatedItems;
    }

    private bool IsNodesCanceled(ItemCollection24 nodes)
    {
        for (int i = 0; i < nodes.GetItems().Count; i++)
        {
            if (nodes.GetItems()[i].GetChildren().FindById(DataRefNode.ReadTypeName()) is DataRefNode)
            {
                return true;
            }
        }

        return false;
    }

    private bool IsEqual(string name, string itemText)
    {
        name = name.Trim('.').Replace("-", "[]");

        if (name.StartsWith("[]"))
        {
            // When the name starts with "[]", it loses its first four characters.
            name = name.Substring(4);
        }

        // An exact string match returns true; otherwise names count as equal when they match
        // segment by segment.
        if (name.Equals(itemText))
        {
            return true;
        }

        var nameParts = name.Split('.');
        var dotItemTextParts = itemText.Split('.');

        if (nameParts.Length != dotItemTextParts.Length)
        {
            return false;
        }

        // Segments match when their text before the first "[" is equal. For example, "a[1].b[2]"
        // matches "a[].b[]".
        for (int i = 0; i < nameParts.Length; i++)
        {
            var namePart = nameParts[i];
            var itemTextPart = dotItemTextParts[i];

            if (namePart.Substring(0, namePart.IndexOf("[")) != itemTextPart.Substring(0, itemTextPart.IndexOf("[")))
            {
                return false;
            }
        }

        return true;
    }

    private int GetMaxNumberOfArrayItems(Container2 parent, string name)
    {
        // The count is taken only when the owner's first child is an XmlTextElement2. Otherwise
        // the answer is 1.
        if (parent.GetOwner().GetChildren().GetItems().Count > 0 && parent.GetOwner().GetChildren().GetItems()[0] is XmlTextElement2)
        {
            var parentArray = (XmlTextElement2)parent.GetOwner().GetChildren().GetItems()[0];
            var searchedArray = parentArray.Query(name, new NodeFilter());
            if (searchedArray.GetCount() == 0)
            {
                name = string.Format(".Site.{0}", this.GetName4());
                searchedArray = parentArray.Query(name, new NodeFilter());
            }
            // Returns the number of matches, or 1 when there are none, so callers always get at
            // least 1.
            return searchedArray.GetItems().Count != 0 ? searchedArray.GetItems().Count : 1;
        }
        else
        {
            return 1;
        }
    }

    public virtual ItemCollection24 Resolve(Container2 entity, string name, bool multipleItems)
    {
        var xmlItemName = NormalizeName(string.IsNullOrEmpty(name) ? GetPath() : name);
        var searchedEntities = entity.Query(xmlItemName, new NodeFilter());
        // A match on the first path (the given name, or this node's path, after normalizing) is
        // returned as-is with no cloning, at the end of the method.
        if (searchedEntities == null || searchedEntities.GetCount() == 0)
        {
            xmlItemName = string.Format(".Site.{0}[].{1}", NormalizeName(GetParent().GetPath()), this.GetName4());
            searchedEntities = entity.Query(string.Format(".Site.{0}[].{1}", NormalizeName(GetParent().GetPath()), this.GetName4()),
                new NodeFilter());
            if (searchedEntities == null || searchedEntities.GetCount() == 0)
            {
                xmlItemName = string.Format(".Site.{0}", this.GetName4());
                searchedEntities = entity.Query(xmlItemName, new NodeFilter());

                // If all three query paths fail, the result is null. If the last fallback finds
                // several nodes, GetRelatedItems narrows them down.
                if (searchedEntities == null || searchedEntities.GetCount() == 0)
                    return null;
                else if (searchedEntities.GetCount() > 1)
                    searchedEntities = GetRelatedItems(xmlItemName, searchedEntities);
            }

            var count = GetMaxNumberOfArrayItems(entity, xmlItemName);

            var newNodes = new ItemCollection24();

            foreach (var node in searchedEntities.GetItems())
            {
                // Flagged nodes are clones made by CloneInto, so a query that finds them again
                // does not copy them twice.
                if (node.IsFlagged())
                    continue;

                var entityObject = node.GetParent();

                if (node is ActionDescriptor
                    || node is PropertyKindDescriptor)
                {
                    CloneInto(node, entityObject, newNodes);
                }
                else
                {
                    var entityProperty = node;

                    // For a ReportItem, the settings are read from its parent rather than from the
                    // node itself.
                    if (node is ReportItem)
                        entityProperty = entityObject;

                    var settings = entityProperty.GetChildren().FindById(StringDecoder2.GetString(1580922229)) as SettingsStore4;

                    if (settings != null)
                    {
                        // Any set limit is raised to at least the timeout, and the timeout is set
                        // to 1. Because the limit is not -1 afterwards, such nodes go on to the
                        // else branch below.
                        if (settings.GetLimit() != -1)
                        {
                            settings.SetLimit(settings.GetTimeout() > settings.GetLimit()
                                ? settings.GetTimeout()
                                : settings.GetLimit());
                            settings.SetTimeout(1);
                        }

                        // A node with timeout 1 and no limit (-1) is cloned at most once, and only
                        // if its display path matches the searched name by IsEqual.
                        if (settings.GetTimeout() == 1 && settings.GetLimit() == -1)
                        {
                            if (IsEqual(xmlItemName, node.GetDisplayPath()))
                            {
                                var newNode = CloneInto(node, entityObject, newNodes);

                                if (!(node is ReportItem))
                                    (newNode.GetChildren().FindById(StringDecoder2.GetString(1580922229)) as SettingsStore4).SetLimit(1);
                            }
                        }
                        else
                        {
                            // With count 3 and a set limit, this makes two clones (count minus 1).
                            // With a limit of -1, it makes one clone and then breaks.
                            while (count > 1 || settings.GetLimit() == -1)
                            {
                                if (count > 1)
                                {
                                    count--;
                                }

                                var newNode = CloneInto(node, entityObject, newNodes);

                                if (!(node is ReportItem))
                                    (newNode.GetChildren().FindById(StringDecoder2.GetString(1580922229)) as SettingsStore4).SetLimit(1);

                                if (settings.GetLimit() == -1)
                                    break;
                            }
                        }
                    }
                }
            }

            return newNodes;
        }

        return searchedEntities;
    }

    protected static ElementBase8 CloneInto(ElementBase8 parentNode, ElementBase8 previousParent, ItemCollection24 newNodes)
    {
        // The clone is flagged so later passes skip it. It is placed just before the original
        // among the old parent's children, and it is also added to newNodes.
        var clonedNode = (ElementBase8)parentNode.Clone();

        clonedNode.SetParent(previousParent);

        newNodes.Add(clonedNode);

        clonedNode.SetFlagged(true);

        previousParent.GetChildren().InsertBefore(clonedNode, parentNode);

        return clonedNode;
    }

    protected sealed partial class NodeFilter : TreeNode3.INodeFilter
    {
    }
}
