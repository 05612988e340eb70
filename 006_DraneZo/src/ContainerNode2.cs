/*
 * Binds an XML element's children into a tree of configuration nodes, then answers lookups and
 * size queries over that tree. The bind walks the XML child list once. Processing instructions
 * become option items, collected into the array that GetChildren2 returns. Elements whose names
 * appear in GetChildNames become child nodes: each is built by the element factory, given this
 * node as parent and bound in turn. A per-instance dictionary remembers each XML node already
 * bound as a child, so later binds of this instance skip it. CopyStateFrom merges another node's
 * children into this one by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

internal abstract class ContainerNode2 : ConfigNode
{
    /// <summary>
    /// Names of XML elements that may become child nodes; the match uses string ==, which is
    /// ordinal and case-sensitive, and an element whose name is not listed is ignored without
    /// error.
    /// </summary>
    internal abstract string[] GetChildNames();

    #region Fields

    /// <summary>
    /// Belongs to each instance, so an XML node bound once is skipped only by later binds of this
    /// instance.
    /// </summary>
    private System.Collections.Concurrent.ConcurrentDictionary<XmlNode, int> boundNodes = new System.Collections.Concurrent.ConcurrentDictionary<XmlNode, int>();
    /// <summary>
    /// Option items from processing instructions; null until the first bind, then replaced as a
    /// whole at the end of each bind, so it holds only the items of the latest bind.
    /// </summary>
    private OptionItemBase[] options;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the service instructions.
    /// </summary>
    /// <value>The service instructions.</value>
    internal OptionItemBase[] GetChildren2()
    {
        return options;
    }

    internal void SetChildren(OptionItemBase[] value)
    {
        options = value;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Binds the specified mapping.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="xmlNode">The configuration xml node.</param>
    internal override void __n4deed728285d7e8fddd012cd(XmlContext context, System.Xml.XmlNode xmlNode)
    {
        base.__n4deed728285d7e8fddd012cd(context, xmlNode);

        ConfigNode child;
        // Fetched once per bind, so a name list that changes during the loop has no effect until
        // the next bind.
        string[] allowedNames = GetChildNames();
        ConfigNode map = this;
        List<OptionItemBase> list = new List<OptionItemBase>();

        foreach (System.Xml.XmlNode node in xmlNode.ChildNodes)
        {
            // Processing instructions are not checked against boundNodes, so binding the same XML
            // again creates and binds fresh option items each time.
            if (node.NodeType == System.Xml.XmlNodeType.ProcessingInstruction)
            {
                var instruction = ElementFactory7.dneg().dnej(node.Name);
                instruction.__n4deed728285d7e8fddd012cd(context, node);
                list.Add(instruction);
            }
            else if (!boundNodes.ContainsKey(node))
            {
                var alowValue = false;

                // Linear scan that stops at the first equal name.
                foreach (string allow in allowedNames)
                {
                    if (allow == node.Name)
                    {
                        alowValue = true;
                        break;
                    }
                }

                if (alowValue)
                {
                    // The child kind comes from the overridable GetChildKind, so a subclass can
                    // change what the factory builds without changing this loop.
                    var elem = ElementFactory7.dneg().dneh(node.Name, GetChildKind());
                    elem.SetParent(map);

                    // The node that is actually added is the one returned by ParentNode, not the
                    // factory element; both receive this node as parent, and AddChild sets it
                    // again.
                    child = elem.ParentNode();
                    child.SetParent(map);

                    AddChild(node.Name, child);
                    // Marked before the recursive bind, so if that bind throws, the XML node stays
                    // marked and later binds of this instance will not retry it.
                    boundNodes[node] = 0;
                    child.__n4deed728285d7e8fddd012cd(context, node);
                }
            }
        }

        // Stored only after the loop, so an exception during binding leaves the previous option
        // array in place.
        SetChildren(list.ToArray());
    }

    protected virtual Flag GetChildKind()
    {
        return Flag.allowNone;
    }

    /// <summary>
    /// Merges by name: a source child with no same-named child here is passed to Add directly,
    /// without the SetParent call that AddChild makes. A matching child copies state from its
    /// counterpart recursively. Children that exist only here are kept.
    /// </summary>
    internal override void CopyStateFrom(ConfigNode parent)
    {
        base.CopyStateFrom(parent);

        foreach (ConfigNode sourceChild in parent.GetChildren().GetItems())
        {
            ConfigNode child = GetChildren().FindById(sourceChild.GetName()) as ConfigNode;
            if (child == null)
            {
                GetChildren().Add(sourceChild);
                continue;
            }

            child.CopyStateFrom(sourceChild);
        }
    }

    /// <summary>
    /// Returns element by key
    /// </summary>
    internal ConfigNode FindChild(string key)
    {
        // Explicit cast, so an item of another type raises InvalidCastException rather than giving
        // null.
        return (ConfigNode)GetChildren().FindById(key);
    }

    public void AddChild(string key, ConfigNode value)
    {
        value.SetParent(this);
        GetChildren().Add(value);
    }

    /// <summary>
    /// Returns resource 
    /// </summary>
    internal ParagraphLayout4 FindRoot()
    {
        // Looks for the options child first; if it is missing, there is nothing to search and the
        // result is null.
        var rManager = GetChildren().FindById(SpreadsheetOptions.GetTypeName()) as SpreadsheetOptions;

        if (rManager == null)
        {
            return null;
        }

        var names = new string[]
        {
            TextElement3.GetTypeName(), DateFormatConverter.GetDefaultName(), NumberFormatter.GetKeyName(), ProviderDescriptor.GetName12(), TextElement2.GetDefaultName(), ShapeRenderer4.GetLabel(), BulletArea.DefaultName(),
                ih.afib(), PlaceholderElement3.GetTitle(), ImageElement5.DefaultFamilyName(), SymbolFontProvider.GetSymbolName()
        };

        // Names are tried in the array's order and the first hit wins; an item found under a name
        // but of another type is skipped and the search goes on.
        foreach (string name in names)
        {
            var res = rManager.GetChildren().FindById(name) as ParagraphLayout4;
            if (res != null)
            {
                return res;
            }
        }

        return null;
    }

    /// <summary>
    /// Measures each child against a running box that only grows, component by component, and
    /// returns that box rather than the last child's result. Example: input 100×50; a child
    /// returning 80×60 gives 100×60; a next child returning 120×40 gives 120×60, which is returned.
    /// With no children, the input comes back unchanged.
    /// </summary>
    internal override SizeF ApplySize(SizeF borderBox)
    {
        SizeF resBorderBox = new SizeF();

        SizeF childBorderBox = borderBox;

        foreach (ConfigNode child in GetChildren().GetItems().Cast<ConfigNode>())
        {
            // Each child is measured against the box as enlarged by the children before it, so the
            // order of children can change later results.
            resBorderBox = child.ApplySize(childBorderBox);

            if (resBorderBox.Width > childBorderBox.Width || resBorderBox.Height > childBorderBox.Height)
            {
                childBorderBox = new SizeF(Math.Max(resBorderBox.Width, childBorderBox.Width),
                    Math.Max(resBorderBox.Height, childBorderBox.Height));
            }
        }

        return childBorderBox;
    }

    #endregion
}
