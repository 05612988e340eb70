/*
 * Models a path shape as an ordered list of ShapeGroup items, a fill rule and an optional tracked
 * fill-style reference. Geometry can come from existing groups, from path-data text, or from XML.
 * When the XML carries the data as an attribute, the text is stored as the node's name and parsed
 * into groups only later, by ApplyPendingName. The item-editing methods all act on the last group
 * and create one if the list is empty. Cloning copies the fill rule and name, and the fill target
 * is either shared or duplicated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal sealed partial class PathElement2 : ElementList3<ShapeGroup>, PaintedNode {
    /// <summary>
    /// Adds each group in list order; this constructor does not set fillRule.
    /// </summary>
    internal PathElement2(ResourceRegistry4 registry, List<ShapeGroup> groups) : base(registry) {
        foreach (ShapeGroup group in groups) {
            GetItems().Add(group);
        }
    }

    internal PathElement2(ResourceRegistry4 registry, string pathData) : this(registry) {
        // ParsePathData appends groups parsed from the text to the item list and returns the fill
        // rule to store.
        fillRule = SvgParser.ParsePathData(registry, pathData, GetItems());
    }

    internal PathElement2(XmlNode node, ResourceRegistry4 registry) : this(registry) {
        // An attribute's value is kept as the pending name instead of being parsed now; an element
        // is parsed right away through the XmlNode overload.
        bool isAttribute = node is XmlAttribute;
        if (isAttribute) {
            SetName(node.Value);
        } else {
            ParseGeometry(node, registry, GetItems());
        }
    }

    internal PathElement2(XmlElement element, ResourceRegistry4 registry) : this(registry) {
        // If the data attribute is present its text becomes the pending name; otherwise geometry
        // is parsed from child nodes now. LoadFromXml runs in both cases, after the geometry step.
        bool hasData = element.HasAttribute(StringDecoder2.GetString(1580238454));
        if (hasData) {
            SetName(element.Attributes[StringDecoder2.GetString(1580238454)].Value);
        } else {
            fillRule = ParseGeometry(element, registry, GetItems());
        }
        LoadFromXml(element);
    }

    internal override void ApplyPendingName() {
        // Does nothing when no name is pending. Otherwise it parses the stored text between
        // NotifyStart and NotifyEnd on the context, then clears the name so a later call does not
        // parse the same text again.
        bool noName = Name() == null;
        if (noName) {
        } else {
            context.NotifyStart();
            fillRule = SvgParser.ParsePathData(context, Name(), GetItems());
            context.NotifyEnd();
            SetName(null);
        }
    }

    internal override void Accept(ContentVisitorBase visitor) {
        // The order is enter, emit the fill style, base visit, then leave.
        visitor.OnEnterForm(this);
        OnEmit(visitor);
        base.Accept(visitor);
        visitor.OnLeaveForm(this);
    }

    internal override void OnEmit(ContentVisitorBase visitor) {
        // The fill style is visited before the base emission.
        bool hasFill = fillStyle != null;
        if (hasFill) {
            fillStyle.Accept(visitor);
        }
        base.OnEmit(visitor);
    }

    private FillRule4 ParseGeometry(XmlElement element, ResourceRegistry4 registry, List<ShapeGroup> groups) {
        // Child nodes are selected by an XPath that uses the namespace manager of the current
        // resource stack entry.
        KeyValuePair<int, ConfigEntry2> current = registry.GetCurrentOtherStack();
        XmlNodeList nodes = element.SelectNodes(StringDecoder2.GetString(1581240628), current.Value.GetResources().GetNamespaceManager());
        FillRule4 rule;
        XmlAttribute attribute;
        bool hasGroups = nodes.Count > 0;
        if (hasGroups) {
            // Each matching node becomes a ShapeGroup built with this path as its owner, and the
            // fill rule is EvenOdd.
            foreach (XmlNode node in nodes) {
                new ShapeGroup((XmlElement)node, this);
            }
            rule = FillRule4.EvenOdd;
        } else {
            bool noData = !element.HasAttribute(StringDecoder2.GetString(1580238454));
            if (noData) {
                // With no child groups and no data attribute, one group at (0,0) is added and the
                // fill rule is EvenOdd.
                groups.Add(new ShapeGroup(registry, new PointF(0f, 0f), false));
                rule = FillRule4.EvenOdd;
            } else {
                attribute = element.Attributes[StringDecoder2.GetString(1580238454)];
                bool emptyData = string.IsNullOrEmpty(attribute.Value);
                // A data attribute that is present but empty is rejected with an ArgumentException
                // that names the parent node.
                if (emptyData) {
                    throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), (object)StringDecoder2.GetString(1580238406), (object)element.ParentNode.Name));
                }
                rule = SvgParser.ParsePathData(registry, attribute, groups);
            }
        }
        return rule;
    }

    private FillRule4 ParseGeometry(XmlNode node, ResourceRegistry4 registry, List<ShapeGroup> groups) {
        XmlNodeList nodes;
        FillRule4 rule;
        XmlElement child;
        // Any node that is not an element is cast to XmlAttribute, so other node kinds, such as
        // text, make the cast throw.
        bool notElement = !(node is XmlElement);
        if (notElement) {
            rule = SvgParser.ParsePathData(registry, (XmlAttribute)node, groups);
        } else {
            bool noChildren = !node.HasChildNodes;
            if (noChildren) {
                throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), (object)StringDecoder2.GetString(1580238406), (object)node.ParentNode.Name));
            }
            nodes = ((XmlElement)node).SelectNodes(StringDecoder2.GetString(1581240797), registry.GetCurrentOtherStack().Value.GetResources().GetNamespaceManager());
            // Exactly one matching child is required; zero matches or several raise the same
            // ArgumentException as an element with no children.
            bool invalidCount = nodes.Count == 0 || nodes.Count > 1;
            if (invalidCount) {
                throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), (object)StringDecoder2.GetString(1580238406), (object)node.ParentNode.Name));
            }
            child = (XmlElement)nodes[0];
            // The single child goes through the element overload, and only then does LoadFromXml
            // read that child.
            FillRule4 parsed = ParseGeometry(child, registry, groups);
            LoadFromXml(child);
            rule = parsed;
        }
        return rule;
    }

    public FillRule4 GetFillRule() {
        FillRule4 rule = fillRule;
        return rule;
    }

    public void SetFillRule(FillRule4 rule) {
        fillRule = rule;
    }

    /// <summary>
    /// The assignment goes through the context's ChangeTracker, which gets this node, the field by
    /// reference and a property name, instead of writing fillStyle directly.
    /// </summary>
    public void SetTarget(MatrixWrapper value) {
        ChangeTracker tracker = context.contextHelper;
        tracker.SetReference<MatrixWrapper>(this, ref fillStyle, StringDecoder2.GetString(1580252708), value);
    }

    public List<ShapeGroup> GetPathList() {
        EnsureValid();
        List<ShapeGroup> groups = GetItems();
        return groups;
    }

    public ColorTransformBase ResolveItem(ColorTransformBase item) {
        // On an empty path, each of these four item methods first appends a new group at
        // PointF.Empty and then acts on it.
        ColorTransformBase result = GetLastGroup().AddItem(item);
        return result;
    }

    public ColorTransformBase InsertItemAt(int index, ColorTransformBase item) {
        ColorTransformBase result = GetLastGroup().InsertItem(index, item);
        return result;
    }

    public ColorTransformBase ResolveItemAfter(ColorTransformBase item) {
        ColorTransformBase result = GetLastGroup().RemoveItem(item);
        return result;
    }

    public ColorTransformBase ItemAt(int index) {
        ColorTransformBase result = GetLastGroup().RemoveItemAt(index);
        return result;
    }

    private ShapeGroup GetLastGroup() {
        EnsureValid();
        // With three groups this returns the one at index 2; with none it appends a fresh group,
        // so the list grows from 0 to 1 before the group is returned.
        bool hasGroups = GetItems().Count > 0;
        ShapeGroup group;
        if (hasGroups) {
            group = GetItems()[GetItems().Count - 1];
        } else {
            ShapeGroup created = new ShapeGroup(context, PointF.Empty, false);
            GetItems().Add(created);
            group = created;
        }
        return group;
    }

    public PathElement2 CloneElement() {
        PathElement2 copy = (PathElement2)CreateChild(true, context);
        return copy;
    }

    internal override TreeNode4 Clone(bool deep, ResourceRegistry4 registry) {
        EnsureValid();
        // The copy is built in the target registry. A deep clone uses OnChildRemoved to duplicate
        // the fill target, and a shallow one uses OnChildAdded to point at the same target.
        // AddChild then copies the fill rule and name, and CopyFrom runs last.
        PathElement2 copy = new PathElement2(registry);
        bool isDeep = deep;
        if (isDeep) {
            copy.OnChildRemoved(this);
        } else {
            copy.OnChildAdded(this);
        }
        copy.AddChild(this);
        copy.CopyFrom(this);
        TreeNode4 result = copy;
        return result;
    }

    internal override void OnChildAdded(TreeNode4 node) {
        PathElement2 source = (PathElement2)node;
        // Points at the source's fill target as it is, or at null when the source has no fill
        // style.
        SetTarget(source.fillStyle == null ? null : source.fillStyle.GetTarget());
    }

    internal override void OnChildRemoved(TreeNode4 node) {
        PathElement2 source = (PathElement2)node;
        // Duplicates only when a target exists; otherwise this copy's fill style is left as it
        // was.
        bool hasTarget = source.fillStyle != null && source.fillStyle.GetTarget() != (MatrixWrapper)null;
        if (hasTarget) {
            SetTarget(source.fillStyle.GetTarget().Duplicate());
        }
    }

    internal override void AddChild(TreeNode4 node) {
        // Copies the fill rule and the name, which may still hold unparsed path text.
        fillRule = ((PathElement2)node).fillRule;
        SetName(node.Name());
    }

    internal override void Reset() {
        // The fill style is cleared before the base reset.
        bool hasFill = fillStyle != null;
        if (hasFill) {
            fillStyle.Clear();
        }
        base.Reset();
    }
}
