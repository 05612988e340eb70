/// <summary>
/// Builds a tree of nested nodes, each holding an element, a list of children and bounding boxes.
/// New content lands in the first node along the Child chain that still accepts items. OpenChild
/// creates a child, stores it in Children and stops the current node accepting items, so later
/// AddItem, AddEvent and OpenChild calls are forwarded down that chain. SetElement derives Bounds
/// from the element's items and CombinedBounds from those plus the parent's CombinedBounds.
/// MeasureAgainst walks two trees in step, Describe renders a node recursively, and the member-id
/// overrides expose all of this to dynamic callers.
/// </summary>
internal sealed class TreeNode6 : MemberAccessor
{
    /// <summary>
    /// Created as ElementList3&lt;object&gt;, with entries passed in and the loop bound read
    /// through dynamic member calls by id; entries may be Token3, NodeState2, ChangeEvent or
    /// TreeNode6 values.
    /// </summary>
    public IAttributeMap2 Children;
    /// <summary>
    /// This is the most recently opened child, and together with AcceptsItems it forms the path
    /// along which new content is forwarded.
    /// </summary>
    public TreeNode6 Child;
    /// <summary>
    /// True while this node takes new content itself; OpenChild clears it, and content then goes on
    /// to Child.
    /// </summary>
    public bool AcceptsItems;
    public BoundingBox3 Bounds;
    /// <summary>
    /// When both exist, this is the union of this node's Bounds and the parent's CombinedBounds;
    /// SetElement covers the other cases.
    /// </summary>
    public BoundingBox3 CombinedBounds;
    public TreeNode6 Parent;
    public NodeState2 Element;

    public TreeNode6(NodeState2 element, TreeNode6 parent)
    {
        Initialize(this, element, parent);
    }

    protected static void Initialize(TreeNode6 node, NodeState2 element, TreeNode6 parent)
    {
        // Parent, Children and a null Bounds must be in place before SetElement, which reads
        // Parent.CombinedBounds and unions into Bounds.
        node.Parent = parent;
        node.Children = new ElementList3<object>();
        node.Bounds = null;
        node.SetElement(element);
        node.Child = null;
        node.AcceptsItems = true;
    }

    /// <summary>
    /// True only when value is strictly greater than the token's Top: 10 against Top 5 gives true,
    /// and equal values give false.
    /// </summary>
    public static bool ExceedsMin(double value, Token3 token)
    {
        return value > token.Top;
    }

    public BoundingBox3 Union(BoundingBox3 first, BoundingBox3 second)
    {
        // Takes the smaller Top and Left and the larger Right and Bottom, so (Top 1, Left 2, Right
        // 5, Bottom 6) with (3, 0, 4, 9) gives (1, 0, 5, 9).
        BoundingBox3 box = new BoundingBox3();
        box.Top = System.Math.Min(first.Top, second.Top);
        box.Left = System.Math.Min(first.Left, second.Left);
        box.Right = System.Math.Max(first.Right, second.Right);
        box.Bottom = System.Math.Max(first.Bottom, second.Bottom);
        return box;
    }

    public BoundingBox3 Intersect(BoundingBox3 first, BoundingBox3 second)
    {
        // Works the reverse way from Union, so the same two boxes give (Top 3, Left 2, Right 4,
        // Bottom 6). The result is not checked, so boxes that do not overlap yield a Top greater
        // than Bottom or a Left greater than Right.
        BoundingBox3 box = new BoundingBox3();
        box.Top = System.Math.Max(first.Top, second.Top);
        box.Left = System.Math.Max(first.Left, second.Left);
        box.Right = System.Math.Min(first.Right, second.Right);
        box.Bottom = System.Math.Min(first.Bottom, second.Bottom);
        return box;
    }

    /// <summary>
    /// Every entry of element.Items is cast to BoundedItem, so any other type throws. Bounds is not
    /// reset first, so an earlier value takes part in the union.
    /// </summary>
    public void AccumulateBounds(NodeState2 element)
    {
        int index = 0;
        ElementList3<object> items = element.Items;
        while (index < items.Count)
        {
            BoundedItem item = (BoundedItem)items[index];
            index++;
            // Items with no bounds are skipped, and GetBounds is called again below, so each
            // counted item is asked twice.
            if (item.GetBounds() == null)
            {
                continue;
            }

            if (Bounds == null)
            {
                // The first box found seeds Bounds, and later boxes are merged into it with Union.
                Bounds = item.GetBounds();
            }
            else
            {
                Bounds = Union(Bounds, item.GetBounds());
            }
        }
    }

    public NodeState2 SetElement(NodeState2 element)
    {
        Element = element;
        if (element != null)
        {
            AccumulateBounds(element);
            // Combining needs both this node's Bounds and the parent's CombinedBounds. Otherwise
            // CombinedBounds falls back to Bounds alone, which is null when no item has bounds,
            // even if the parent has CombinedBounds.
            if (Parent != null && Parent.CombinedBounds != null && Bounds != null)
            {
                CombinedBounds = Union(Bounds, Parent.CombinedBounds);
            }
            else
            {
                CombinedBounds = Bounds;
            }
        }
        else
        {
            // A null element clears Bounds and takes the parent's CombinedBounds, while a root
            // node keeps its previous CombinedBounds.
            Bounds = null;
            if (Parent != null)
            {
                CombinedBounds = Parent.GetCombinedBounds();
            }
        }

        return element;
    }

    public NodeState2 GetElement()
    {
        return Element;
    }

    public TreeNode6 GetParent()
    {
        return Parent;
    }

    public BoundingBox3 GetBounds()
    {
        return Bounds;
    }

    public BoundingBox3 GetCombinedBounds()
    {
        return CombinedBounds;
    }

    public IAttributeMap2 GetChildren()
    {
        return Children;
    }

    public void AddItem(object item)
    {
        // Content stays here while this node is open; otherwise it is forwarded along Child until
        // an open node is reached.
        if (AcceptsItems)
        {
            // The item is passed into Children through a dynamic member call by id, and the
            // converted integer result is discarded.
            ValueConverter2.ToInt32(ValueConverter2.InvokeMember(Children, StringTable5.Lookup(-844424416), 1247875546, new object[] { item }));
            return;
        }

        Child.AddItem(item);
    }

    public void AddEvent(ChangeEvent change)
    {
        if (AcceptsItems)
        {
            // Node is set at every level before forwarding, so it ends up as the node that
            // actually stores the event.
            change.Node = this;
            ValueConverter2.ToInt32(ValueConverter2.InvokeMember(Children, StringTable5.Lookup(-844424416), 1247875546, new object[] { change }));
            return;
        }

        change.Node = Child;
        Child.AddEvent(change);
    }

    public TreeNode6 OpenChild(NodeState2 element)
    {
        if (AcceptsItems)
        {
            // The new child gets this node as its parent, so its CombinedBounds can build on this
            // node's.
            Child = new TreeNode6(element, this);
            ValueConverter2.ToInt32(ValueConverter2.InvokeMember(Children, StringTable5.Lookup(-844424416), 1247875546, new object[] { Child }));
            // From here on, this node forwards all new content to the new child.
            AcceptsItems = false;
            return Child;
        }

        // Nested opens descend to the deepest open node, so each open adds one level at the bottom
        // of the chain.
        return Child.OpenChild(element);
    }

    public void CloseChild()
    {
        // Only a direct child created by this node is reopened. This node's own AcceptsItems stays
        // false, so later content is still forwarded to that child.
        if (Child.GetParent() == this)
        {
            Child.AcceptsItems = true;
        }
    }

    /// <summary>
    /// Pairs this node's children with the other node's by index and returns a value built from
    /// Token3 Bottom values. For example, take two matching tokens (Top 0, Bottom 10) and (Top 5,
    /// Bottom 15). The second sets result to 10 because 10 &gt; 5, and then lastBottom becomes 15.
    /// </summary>
    public double MeasureAgainst(TreeNode6 other)
    {
        double result = 0.0;
        double lastBottom = 0.0;
        int index = 0;
        IAttributeMap2 children = Children;
        while (index < (int)ValueConverter2.GetMember(children, StringTable5.Lookup(-844736312), 520590566, isInstanceMethod: true))
        {
            object value = children[index];
            // The walk stops as soon as the other node runs out of children or the two entries at
            // this index differ in runtime type.
            if ((int)ValueConverter2.GetMember(other.GetChildren(), StringTable5.Lookup(-844736312), 520590566, isInstanceMethod: true) <= index || !ValueConverter2.AreEqual(ReflectionHelper2.GetObjectType<object>(value), ReflectionHelper2.GetObjectType<object>(other.GetChildren()[index])))
            {
                break;
            }

            if (value is Token3)
            {
                Token3 token = (Token3)value;
                // Before the comparison, if the previous matching token's Bottom is greater than
                // this token's Top, that Bottom becomes the result.
                if (ExceedsMin(lastBottom, token))
                {
                    result = lastBottom;
                }

                Token3 otherToken = (Token3)other.GetChildren()[index];
                // A differing token ends the walk with the result so far, which is 10 in the
                // example, not the last Bottom.
                if (!token.IsSameAs(otherToken))
                {
                    break;
                }

                lastBottom = token.Bottom;
            }

            if (value is TreeNode6)
            {
                TreeNode6 node = (TreeNode6)value;
                TreeNode6 otherNode = (TreeNode6)other.GetChildren()[index];
                // The first nested node pair ends the walk: its own result is returned directly,
                // and later children are not examined.
                return node.MeasureAgainst(otherNode);
            }

            index++;
        }

        // When every child matched, the last matched Bottom is returned instead, which is 15 in
        // the example; an empty node gives 0.
        if (index == (int)ValueConverter2.GetMember(Children, StringTable5.Lookup(-844736312), 520590566, isInstanceMethod: true))
        {
            return lastBottom;
        }

        return result;
    }

    public string Describe()
    {
        // Output begins with one fixed table string and ends with another, and each part in
        // between is passed through ObjectFormatter.Format.
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable5.Lookup(-843739542));
        if (GetElement() != null)
        {
            stringBuilder.Append(StringTable5.Lookup(-843739528));
            // The element's own description is wrapped in fixed fragments before it is formatted.
            stringBuilder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-844713568), GetElement().Describe()), StringTable5.Lookup(-844753847))));
            stringBuilder.Append(StringTable5.Lookup(-843739625));
        }

        int index = 0;
        IAttributeMap2 children = Children;
        while (index < (int)ValueConverter2.GetMember(children, StringTable5.Lookup(-844736312), 520590566, isInstanceMethod: true))
        {
            object item = children[index];
            index++;
            // Children of any type other than these four add nothing to the text.
            if (item is Token3)
            {
                stringBuilder.Append(ObjectFormatter.Format(((Token3)item).Describe()));
            }
            else if (item is NodeState2)
            {
                stringBuilder.Append(ObjectFormatter.Format(((NodeState2)item).Describe()));
            }
            else if (item is ChangeEvent)
            {
                stringBuilder.Append(ObjectFormatter.Format(DescribeLeaf((ChangeEvent)item)));
            }
            else if (item is TreeNode6)
            {
                // Nested nodes are described recursively, so the whole subtree appears inside this
                // node's text.
                stringBuilder.Append(ObjectFormatter.Format(((TreeNode6)item).Describe()));
            }
        }

        stringBuilder.Append(StringTable5.Lookup(-843739611));
        return stringBuilder.ToString();
    }

    public string DescribeLeaf(ChangeEvent change)
    {
        double x = 0.0;
        double y = 0.0;
        // A zero direction counts as non-negative, so DirectionY 0 picks Bottom and DirectionX -1
        // picks Left.
        if (change.DirectionY >= 0.0)
        {
            y = change.Bottom;
        }
        else
        {
            y = change.Top;
        }

        if (change.DirectionX >= 0.0)
        {
            x = change.Right;
        }
        else
        {
            x = change.Left;
        }

        // The chosen x and y, the text and both directions are joined with one separator between
        // fixed opening and closing strings.
        return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843739599), TextScriptClassifier.FormatNumber(x)), StringTable5.Lookup(-844871914)), TextScriptClassifier.FormatNumber(y)), StringTable5.Lookup(-844871914)), change.Text), StringTable5.Lookup(-844871914)), TextScriptClassifier.FormatNumber(change.DirectionX)), StringTable5.Lookup(-844871914)), TextScriptClassifier.FormatNumber(change.DirectionY)), StringTable5.Lookup(-843739456));
    }

    public override object SetField(string memberName, int memberId, object value, bool isInstanceMethod)
    {
        switch (memberId)
        {
            case 63190583:
                Children = (IAttributeMap2)value;
                return value;
            case 748395248:
                // This id goes through SetElement, which recomputes Bounds and CombinedBounds. The
                // id below assigns Element directly and leaves both boxes unchanged.
                SetElement((NodeState2)value);
                return value;
            case 944905160:
                AcceptsItems = ValueConverter2.ToBoolean(value);
                return value;
            case 1103261392:
                Element = (NodeState2)value;
                return value;
            case 1836975402:
                Parent = (TreeNode6)value;
                return value;
            case 1398544401:
                CombinedBounds = (BoundingBox3)value;
                return value;
            case 1834019647:
                Bounds = (BoundingBox3)value;
                return value;
            case 1113214830:
                Child = (TreeNode6)value;
                return value;
            default:
                return base.SetField(memberName, memberId, value, isInstanceMethod);
        }
    }

    public override object GetField(string memberName, int memberId, bool useCallByRef, bool isInstanceMethod, bool isFunction)
    {
        switch (memberId)
        {
            case 63190583:
                return Children;
            case 132041511:
                // Method ids return a PropertyAccessor bound to this node and that id; the call
                // itself runs through InvokeMethod.
                return new PropertyAccessor(this, StringTable5.Lookup(-843739410), 132041511);
            case 311404128:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739323), 311404128);
            case 312076563:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739380), 312076563);
            case 337445660:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739575), 337445660);
            case 535480769:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739425), 535480769);
            case 571636042:
                return GetParent();
            case 743855737:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739365), 743855737);
            case 748395248:
                return GetElement();
            case 834244593:
                return GetCombinedBounds();
            case 893467423:
                return GetBounds();
            case 918963578:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739483), 918963578);
            case 944905160:
                return AcceptsItems;
            case 974075528:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739310), 974075528);
            case 2015666963:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739398), 2015666963);
            case 1537251059:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739510), 1537251059);
            case 1843321499:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739466), 1843321499);
            case 1001473654:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739276), 1001473654);
            case 1521725421:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739348), 1521725421);
            case 1979296106:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739331), 1979296106);
            case 983511805:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739179), 983511805);
            case 1329050831:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739163), 1329050831);
            case 1103261392:
                return Element;
            case 1836975402:
                return Parent;
            case 1398544401:
                return CombinedBounds;
            case 1834019647:
                return Bounds;
            case 1113214830:
                return Child;
            case 1568010839:
                return GetChildren();
            default:
                return base.GetField(memberName, memberId, useCallByRef, isInstanceMethod, isFunction);
        }
    }

    public override object InvokeMethod(string memberName, int memberId, object[] rest)
    {
        switch (memberId)
        {
            case 132041511:
                return MeasureAgainst((TreeNode6)rest[0]);
            case 311404128:
                return GetChildren();
            case 312076563:
                return GetParent();
            case 337445660:
                return Describe();
            case 535480769:
                return DescribeLeaf((ChangeEvent)rest[0]);
            case 743855737:
                return GetElement();
            case 918963578:
                AddEvent((ChangeEvent)rest[0]);
                // Methods without a result break out of the switch and return null.
                break;
            case 974075528:
                return GetCombinedBounds();
            case 2015666963:
                CloseChild();
                break;
            case 1537251059:
                return OpenChild((NodeState2)rest[0]);
            case 1843321499:
                AddItem(rest[0]);
                break;
            case 1001473654:
                return GetBounds();
            case 1521725421:
                return SetElement((NodeState2)rest[0]);
            case 1979296106:
                AccumulateBounds((NodeState2)rest[0]);
                break;
            case 983511805:
                return Intersect((BoundingBox3)rest[0], (BoundingBox3)rest[1]);
            case 1329050831:
                return Union((BoundingBox3)rest[0], (BoundingBox3)rest[1]);
            default:
                return base.InvokeMethod(memberName, memberId, rest);
        }

        return null;
    }

    public override void ListProperties(ElementList3<string> _params)
    {
        _params.Add(StringTable5.Lookup(-844737006));
        _params.Add(StringTable5.Lookup(-844709790));
        _params.Add(StringTable5.Lookup(-843739147));
        _params.Add(StringTable5.Lookup(-843739253));
        _params.Add(StringTable5.Lookup(-843739225));
        _params.Add(StringTable5.Lookup(-843739214));
        _params.Add(StringTable5.Lookup(-845004428));
        _params.Add(StringTable5.Lookup(-843741110));
        _params.Add(StringTable5.Lookup(-843741088));
        _params.Add(StringTable5.Lookup(-845080060));
        _params.Add(StringTable5.Lookup(-845035902));
        _params.Add(StringTable5.Lookup(-843598334));
        // This type's twelve names come first, followed by the base class's names.
        base.ListProperties(_params);
    }
}
