/*
 * Keeps a node's ordinary children in a doubly linked list, reached through each child's ajwj pair
 * (index 0 previous, index 1 next) and tracked by firstChild and lastChild. Other children are
 * routed elsewhere: type-44 nodes go to a pending map keyed by marker class name, and nodes
 * carrying an ajxe() item go to an entries list. Identity is read from a ParseContext and
 * registered in a shared id dictionary that reports duplicates. The Matches* predicates test a
 * role and namespace against fixed decoded sets, some of them gated by specialContext or by an
 * ancestor of type 45. ChildCursor walks and edits the list, and its allowedOps bits decide when
 * RemoveCurrent and Replace are legal.
 */
using System;
using System.Collections.Generic;
using System.Text;

abstract internal class TreeNodeBase : Node10
{
    /// <summary>
    /// Filled once by the static constructor; ItemAt indexes it directly, so an out-of-range index
    /// throws IndexOutOfRangeException.
    /// </summary>
    private static ResolverNode[] resolvers;
    internal Node10 firstChild;
    /// <summary>
    /// May be null while firstChild is set; AddChild handles that case by walking next links to the
    /// tail.
    /// </summary>
    protected Node10 lastChild;
    private List<INamedItem> entries;
    private Dictionary<EndpointAddress, string> labels;
    /// <summary>
    /// Set only in the constructor and read by the Matches* predicates to include or exclude
    /// certain namespaces.
    /// </summary>
    private bool specialContext = false;
    private Dictionary<string, MarkerClassHandler> pendingItems;
    private string recordId;
    private string recordName;
    /// <summary>
    /// -1 means no order recorded yet; UpdateMinOrder only ever lowers a non-negative value.
    /// </summary>
    private int minOrder = -1;

    static TreeNodeBase()
    {
        resolvers = ColumnResolver.dmly();
    }

    /// <summary>
    /// A TreeNodeBase prototype that is already special makes this node special; otherwise this
    /// node's own type 15, 24 or 25 does. A null prototype or one that is not a TreeNodeBase leaves
    /// the flag false, even for those types.
    /// </summary>
    public TreeNodeBase(Node10 prototype) : base(prototype)
    {
        if (prototype != null)
        {
            if (prototype is TreeNodeBase)
            {
                if (((TreeNodeBase) prototype).IsSpecialContext())
                {
                    specialContext = true;
                }
                else
                {
                    int tagCode = GetObjectType();
                    if (tagCode == 15 || tagCode == 24 || tagCode == 25)
                    {
                        specialContext = true;
                    }
                }
            }
        }
    }
    
    public override Node10 __n1f156c157205a82b42c270eb(Node10 root, bool copyContent)
    {
        TreeNodeBase node = (TreeNodeBase) base.__n1f156c157205a82b42c270eb(root, copyContent);
        // The copy's firstChild is reset, so HasChildren and GetChildCursor report no children on
        // it.
        if (copyContent)
        {
          node.firstChild = null;
        }
        return (Node10) node;
    }
    
    public static ResolverNode ItemAt(int i)
    {
        return resolvers[i];
    }
    
    public override void __n719701aefac49ebdb4abe2dc(string property, IViewportInfo context, IStringTable factory, ParseContext reader)
    {
        ajwl(context);
        reader.__n4c93275a06d5049b657e3f9e(factory);
        // Identity is read whenever markers are disabled, and also when the property equals the
        // decoded name even with markers enabled.
        if (!IsMarkerEnabled() || StringDecoder2.GetString(1580666699).Equals(property))
        {
            ReadIdentity(reader);
        }
    }
    
    internal override ParseContext ApplyFilter(ParseContext reader, RenderHostBase host)
    {
        return __nae3b982c77d919d21e4f6715().fyys().Replace(this, reader);
    }
    
    public override void ReadIdentity(ParseContext reader)
    {
       // Each call overwrites both values, so the last ParseContext read wins.
       recordId = reader.alau(PropertyId.PR_ID).__n0e0ca680fc98242befd8ef07();
       recordName = reader.alau(PropertyId.PR_NAME).__n0e0ca680fc98242befd8ef07();
    }
    
    internal override void RegisterIdentity()
    {
        if (recordId != null)
        {
            RegisterId(recordId);
        }
     }
    
    private void RegisterId(string id)
    {
        // Empty ids and marker-enabled nodes are skipped. The first node with an id stores it in
        // the shared dictionary, and any later node with the same id is reported through the
        // ajws() handler, leaving the stored entry unchanged.
        if (!IsMarkerEnabled() && id.Length > 0)
        {
            Dictionary<string, string> ids = __nae3b982c77d919d21e4f6715().fyyr();

            if (!ids.ContainsKey(id))
                ids.Add(id, id);
            else
                ajws().__n4ffe8b686a24b50096c8d058(this, ajxd(), id, true, ajwk);
        }
    }
    
    private bool IsSpecialContext()
    {
        return specialContext;
    }

    internal override void AddChild(Node10 aNode)
    {
        // Type 44 is checked first, so a marker node that also has an ajxe() item still goes to
        // the pending map, not to entries.
        if (aNode.GetObjectType() == 44)
        {
            RegisterNamed((MarkerClassHandler) aNode);
        }
        else if (aNode.ajxe() != null)
        {
            AddEntry(aNode.ajxe());
        }
        else
        {
            if (firstChild == null)
            {
                firstChild = aNode;
                lastChild = aNode;
            }
            else
            {
                if (lastChild == null)
                {
                    // This walk costs one step per existing child; lastChild is left as it was.
                    Node10 p = firstChild;
                    while (p.ajwj != null && p.ajwj[1] != null)
                    {
                        p = p.ajwj[1];
                    }
                    Node10.ajxg(p, aNode);
                }
                else
                {
                    Node10.ajxg(lastChild, aNode);
                    lastChild = aNode;
                }
            }
        }
    }

    /// <summary>
    /// The argument order is reversed: a becomes a child of b.
    /// </summary>
    protected static void AppendTo(Node10 a, Node10 b)
    {
        b.AddChild(a);
    }

    /// <summary>
    /// The removed node's own links are left intact, which RemoveCurrent relies on to find its
    /// predecessor. For children A, B and C, removing C sets B's next link to null and lastChild to
    /// B.
    /// </summary>
    public override void RemoveChild(Node10 aNode)
    {
        Node10 next = null;
        if (aNode.ajwj != null)
        {
            next = aNode.ajwj[1];
        }

        // first child node must be removed
        if (aNode == firstChild)
        {
            firstChild = next;
            if (firstChild != null)
            {
                firstChild.ajwj[0] = null;
            }
        }
        // non-first child
        else
        {
            // Assumes a non-first child has a previous link.
            Node10 prev = aNode.ajwj[0];
            prev.ajwj[1] = next;
            if (next != null)
            {
                next.ajwj[0] = prev;
            }
        }
        // last child removed, need to update last pointer
        if (aNode == lastChild)
        {
            if (aNode.ajwj != null)
            {
                lastChild = aNode.ajwj[0];
            }
            else
            {
                lastChild = null;
            }
        }
    }

    public TreeNodeBase FindParentNode()
    {
        // Non-TreeNodeBase ancestors are skipped; the result is null when no ancestor qualifies.
        Node10 parent = ajwi;
        while (parent != null && !((parent) is TreeNodeBase))
        {
            parent = parent.ajwi;
        }
        return (TreeNodeBase) parent;
    }

    public virtual bool __na5e4dfea920cc37bc2ef1810()
    {
        return false;
    }

    /// <summary>
    /// Returns null for an empty list, so every caller must check for null before using the cursor.
    /// </summary>
    public override Node10.NodeEnumerator GetChildCursor()
    {
        bool hasChildren = HasChildren();
        if (hasChildren)
        {
            return new TreeNodeBase.ChildCursor(this);
        }
        else
        {
            return null;
        }
    }
    
    public bool HasChildren()
    {
        return (firstChild != null);
    }
    
    /// <summary>
    /// Returns a cursor whose next Next() yields childNode. For children A, B and C with childNode
    /// C, the loop advances over A and B, stops because B's next link is C, and returns. If
    /// childNode is not a child, the result is null.
    /// </summary>
    public override Node10.NodeEnumerator GetCursorFrom(Node10 childNode)
    {
        Node10.NodeEnumerator it = GetChildCursor();
        if (it != null)
        {
            if (firstChild == childNode)
            {
                return it;
            }
        
            while (it.MoveNext() && it.Advance().ajwj[1] != childNode)
                ;
        
            if (it.MoveNext())
            {
                return it;
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    private void OnNodeRemoved(Node10 node)
    {
    }
    
    protected void RegisterNamed(MarkerClassHandler aArtifactNode)
    {
        // The scan removes every ChildBuilder it meets until it reaches a TreeNodeBase or a
        // ChildBuilder whose dinw() is true. It then reports through the handler and returns
        // without storing the marker, so builders before that point stay removed.
        string id = aArtifactNode.GetMarkerClassName();
        if (firstChild != null)
        {
            Node10.NodeEnumerator it = GetChildCursor();
            
            while (it.MoveNext())
            {
                Node10 node = it.Next();
                
                if (node is TreeNodeBase || (node is ChildBuilder && ((ChildBuilder) node).dinw()))
                {
                    ajws().__ndd4af56f6a392008e2e25c8e(this, ajxd(), id, ajwk);
                    return;
                }
                else if (node is ChildBuilder)
                {
                    // Allowed because the preceding Next set allowedOps; the cursor steps back so
                    // the loop does not skip the following child.
                    it.RemoveCurrent();
                    OnNodeRemoved(node);
                }
            }
        }
        
        if (pendingItems == null)
            pendingItems = new Dictionary<string, MarkerClassHandler>();
        // On a duplicate marker class name, the first handler is kept and the new one is reported.
        if (!pendingItems.ContainsKey(id))
            pendingItems.Add(id, aArtifactNode);
        else
            ajws().__nd85f76990803b9664a280be9(this, ajxd(), id, ajwk);
    }

    public bool HasPending()
    {
        bool result = (pendingItems != null && pendingItems.Count != 0);
        return result;
    }
    
    public Dictionary<string, MarkerClassHandler> GetPending()
    {
        return pendingItems;
    }
    
    /// <summary>
    /// The ajxd() prefix is built only when __n3fabb84777053298af0acb1f() is non-null. A record id
    /// ends the description early. Otherwise child text is quoted: a 40-character text, or one of
    /// exactly 32, becomes its first 32 characters plus a decoded suffix. With neither id nor text
    /// the result is null, even when a prefix was built.
    /// </summary>
    protected override string BuildDescription()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (__n3fabb84777053298af0acb1f() != null)
        {
            sb.Append(ajxd());
            sb.Append(StringDecoder2.GetString(1580704150));
        }
        
        if (HasRecordId())
        {
            sb.Append(StringDecoder2.GetString(1579520575)).Append(__n4f2bc02c655fedff825c84d9());
            return sb.ToString();
        }
        
        string text = __n7f48acfade1760f181189f9b();
        if (text != null)
        {
            sb.Append('\"');
            if (text.Length < 32)
                sb.Append(text);
            else
            {
                sb.Append(StringSlicer.Slice(text, 0, 32));
                sb.Append(StringDecoder2.GetString(1581071795));
            }
            sb.Append('\"');
            return sb.ToString();
        }
        
        return null;
    }
    
    /// <summary>
    /// When ajwm() is non-null, the base text is used. Otherwise non-null child texts are joined
    /// with a decoded separator: children yielding "a", null and "b" give "a", separator, "b". The
    /// result is null when there are no children or nothing was collected.
    /// </summary>
    internal override string __n7f48acfade1760f181189f9b()
    {
        if (ajwm() != null)
            return base.__n7f48acfade1760f181189f9b();
        
         Node10.NodeEnumerator it = GetChildCursor();
        
        if (it == null)
            return null;
        
        StringBuilder text = new StringBuilder();
        while (it.MoveNext())
        {
            string t = it.Next().__n7f48acfade1760f181189f9b();
            if (t != null)
            {
                if (text.Length > 0)
                    text.Append(StringDecoder2.GetString(1580704150));
                text.Append(t);
            }
        }
        
        if (text.Length <= 0)
            return null;
        return text.ToString();
    }
    
    protected bool MatchesPrimaryKind(string role, string ns)
    {
        // Every predicate first requires the role to equal the decoded name that GetKindName
        // returns.
        if (StringDecoder2.GetString(1580666737).Equals(role))
        {
            // One namespace here is also listed in MatchesTertiaryKind, where it is gated by
            // specialContext; here it matches without that gate.
            if (StringDecoder2.GetString(1580696413).Equals(ns)
                || StringDecoder2.GetString(1580663181).Equals(ns)
                || (StringDecoder2.GetString(1580695159).Equals(ns)
                    || StringDecoder2.GetString(1580672117).Equals(ns)
                    || StringDecoder2.GetString(1580672003).Equals(ns)
                    || StringDecoder2.GetString(1580695505).Equals(ns))
                    || MatchesTertiaryKind(role, ns))
            {
                return true;
            }
        }

        return false;
    }
    
    protected bool MatchesSecondaryKind(string role, string ns)
    {
        if (StringDecoder2.GetString(1580666737).Equals(role))
        {
            if (StringDecoder2.GetString(1580680820).Equals(ns)
                || StringDecoder2.GetString(1580693753).Equals(ns)
                || StringDecoder2.GetString(1580671076).Equals(ns)
                || StringDecoder2.GetString(1580656496).Equals(ns)
                || StringDecoder2.GetString(1580698015).Equals(ns)
            
                || StringDecoder2.GetString(1579517364).Equals(ns)
                || StringDecoder2.GetString(1580719473).Equals(ns)
                || StringDecoder2.GetString(1580671572).Equals(ns)

                || StringDecoder2.GetString(1580671607).Equals(ns)
                || StringDecoder2.GetString(1580656573).Equals(ns)
                || StringDecoder2.GetString(1580671521).Equals(ns)
                || (StringDecoder2.GetString(1580655855).Equals(ns)
                    && (GetObjectType() == 45 || DepthOfKind(45) > 0))
                || (StringDecoder2.GetString(1580671839).Equals(ns)
                    && !specialContext))
            {
                return true;
            }
            return MatchesTertiaryKind(role, ns);
        }
        
        return false;
    }
    
    protected bool MatchesAnyKind(string role, string ns)
    {
        // Short-circuits, so the secondary sets are consulted only when the primary test fails.
        if (!MatchesPrimaryKind(role, ns))
        {
            return MatchesSecondaryKind(role, ns);
        }
        
        return true;
    }

    protected bool MatchesTertiaryKind(string role, string ns)
    {
        if (StringDecoder2.GetString(1580666737).Equals(role))
        {
            if (StringDecoder2.GetString(1580655810).Equals(ns)
                || StringDecoder2.GetString(1580655766).Equals(ns))
            {
                return true;
            }
        
            if (StringDecoder2.GetString(1580693739).Equals(ns))
            {
                return true;
            }
            if (!specialContext && StringDecoder2.GetString(1580695505).Equals(ns))
            {
                return true;
            }
            if (StringDecoder2.GetString(1580716761).Equals(ns))
            {
                return true;
            }
            if (StringDecoder2.GetString(1580656605).Equals(ns))
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Counts ajwp() steps from this node, not including the node itself: a matching parent gives
    /// 1, a matching grandparent gives 2, and no match gives -1.
    /// </summary>
    protected int DepthOfKind(int tag)
    {
        System.Int32 parentLevel = 1;
        Node10 parentNode = ajwp();
        while (parentNode != null)
        {
            if (parentNode.GetObjectType() == tag)
            {
                return parentLevel;
            }
        
            parentLevel++;
            parentNode = parentNode.ajwp();
        }
        return -1;
    }

    public void ClearFirstChild()
    {
        firstChild = null;
    }

    public virtual string __n4f2bc02c655fedff825c84d9()
    {
        return recordId;
    }

    public virtual void SetRecordId(string headerText)
    {
        recordId = headerText;
    }

     public virtual string GetRecordName()
    {
        return recordName;
    }

    public bool HasRecordId()
    {
        bool result = (recordId != null && recordId.Length > 0);
        return result;
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580666737);
    }

    public override string GetAltName()
    {
        return StringDecoder2.GetString(1580666665);
    }

    public override bool IsDefaultPlacement()
    {
        // The role always passes, because it is this node's own kind name. The result is true only
        // for namespaces in the primary list that are not also in the tertiary list.
        string role = GetKindName();
        string ns = __n3fabb84777053298af0acb1f();
        return !MatchesTertiaryKind(role, ns) && MatchesPrimaryKind(role, ns);
    }

    public void UpdateMinOrder(int num)
    {
        // Negative values are ignored. Starting at -1 with the parent at 5, UpdateMinOrder(3) sets
        // both to 3; a later UpdateMinOrder(4) changes nothing.
        if (num >= 0 && (minOrder < 0 || num < minOrder))
        {
            minOrder = num;
            if (ajwi != null)
            {
                // The parent from ajwi must be a TreeNodeBase, or the cast throws
                // InvalidCastException.
                TreeNodeBase au = (TreeNodeBase) ajwi;
                int anum = au.GetMinOrder();
                if (anum < 0 || num < anum)
                {
                    au.UpdateMinOrder(num);
                }
            }
        }
    }

    public int GetMinOrder()
    {
        return minOrder;
    }

    public int FindMinOrder()
    {
        // Climbs through ajwp() rather than ajwi, returning the nearest recorded order of this
        // node or a TreeNodeBase ancestor, or -1 when none is recorded.
        for (Node10 parent = this; parent != null; parent = (Node10) parent.ajwp())
        {
            if (parent is TreeNodeBase)
            {
                int num = ((TreeNodeBase) parent).GetMinOrder();
                if (num >= 0)
                {
                    return num;
                }
            }
        } return -1;
    }

    private void AddEntry(INamedItem mcr)
    {
        // Null is rejected before the list is created, so HasEntries stays false for a node that
        // was only given nulls.
        if (mcr == null)
        {
            throw new NullReferenceException(StringDecoder2.GetString(1579520561));
        }
        if (entries == null)
        {
            entries = new List<INamedItem>();
        }
        entries.Add(mcr);
    }

    public List<INamedItem> GetEntries()
    {
        if (entries == null)
        {
            // The empty list returned here is not stored, so adding to it does not change the
            // node.
            return new List<INamedItem>();
        }

        return entries;
    }

    public bool HasEntries()
    {
        return entries != null;
    }

    public void AddLabel(EndpointAddress alt, string text)
    {
        if (alt == null)
        {
            throw new NullReferenceException(StringDecoder2.GetString(1579520741));
        }
        if (labels == null)
        {
            labels = new Dictionary<EndpointAddress, string>();
        }
        // Dictionary.Add throws ArgumentException when the same address is added twice.
        labels.Add(alt, text);
    }

    public Dictionary<EndpointAddress, string> GetLabels()
    {
        if (labels == null)
        {
            return new Dictionary<EndpointAddress, string>();
        }
        return labels;
    }

    public override string ToString()
    {
        return base.ToString() + StringDecoder2.GetString(1579520666) + recordId + StringDecoder2.GetString(1580709332);
    }
    
    /// <summary>
    /// In steps, each Next adds one and each Previous removes one. At steps 0, current is the first
    /// child and has not been returned yet.
    /// </summary>
    internal sealed class ChildCursor : Node10.NodeEnumerator, IQueue<Node10>
    {
        public TreeNodeBase Owner()
        {
            return parent;
        }
        private Node10 current; // the current child
        private TreeNodeBase parent; // the parent
        private int steps; // the number of steps that this enumeration is from the parent
        /// <summary>
        /// Indicates whether RemoveCurrent() and/or Replace() can be called.
        /// </summary>
        private int allowedOps; // the operations which are allowed currently or 0 if neither are allowed
        internal ChildCursor(TreeNodeBase parent)
        {
            this.parent = parent;
            current = parent.firstChild;
            steps = 0;
            allowedOps = 0;
        }
        /// <summary>
        /// The first call returns the first child without moving, and later calls follow the next
        /// link. It throws past the end, so MoveNext should be checked first.
        /// </summary>
        public Node10 Next()
        {
            if (current != null)
            {
                if (steps != 0) // All iterators other than the first need to follow the link to the next node.
                {
                    if (current.ajwj != null && current.ajwj[1] != null)
                    {
                        current = current.ajwj[1];
                    }
                    else
                    {
                        throw new System.Exception(StringDecoder2.GetString(1579520969));
                    }
                }
                steps++;
                allowedOps |= 3; // We may call either RemoveCurrent() or Replace()
                return current;
            }
            else
            {
                throw new System.Exception(StringDecoder2.GetString(1579520969)); // We are past the end of the parent's children!
            }
        }
        public Node10 Previous()
        {
            // Throws at the front of the list instead of returning null.
            if (current.ajwj != null && current.ajwj[0] != null)
            {
                steps--;
                current = current.ajwj[0];
                allowedOps |= 3; // We may call either RemoveCurrent() or Replace()
                return current;
            }
            else
            {
                throw new System.Exception(StringDecoder2.GetString(1579520969));
            }
        }
        public void Replace(Node10 nd)
        {
            if ((allowedOps & 1) == 1)
            {
                // Splices nd into current's position and updates firstChild or lastChild as
                // needed. current itself still refers to the replaced node, whose links are
                // unchanged.
                Node10 replacementNode = nd;
                if (current == parent.firstChild)
                {
                    parent.firstChild = replacementNode;
                }
                else
                {
                    Node10.ajxg(current.ajwj[0], replacementNode); // Make the previous element in the linked list point to this
                }

                if (current.ajwj != null && current.ajwj[1] != null) // If we're not at the end of the list...
                {
                    Node10.ajxg(replacementNode, current.ajwj[1]); // .. set our next pointer to the next element in the list.
                }

                if (current == parent.lastChild) // We are the last child
                {
                    parent.lastChild = replacementNode;
                }
            }
            else
            {
                throw new System.InvalidOperationException();
            }
        }
        public void Insert(Node10 nd)
        {
            Node10 insertedNode = nd;
            // At steps -1, nd becomes the new first child and current. Otherwise it is linked
            // after current without moving the cursor: with A and B and current A, the list
            // becomes A, nd, B.
            if (steps == -1)
            {
                if (current != null)
                {
                    Node10.ajxg(insertedNode, current); // Link inserted node to first node after it
                }

                parent.firstChild = insertedNode; // Link parent to the inserted node.
                steps = 0;
                current = insertedNode;
                if (parent.lastChild == null) // Was an empty list until now
                {
                    parent.lastChild = insertedNode;
                }
            }
            else
            {
                if (current.ajwj != null && current.ajwj[1] != null)
                {
                    Node10.ajxg(nd, current.ajwj[1]);
                }

                Node10.ajxg(current, nd);

                if (current == parent.lastChild)
                {
                    parent.lastChild = insertedNode;
                }
            }

            allowedOps &= 0; // Disallow both remove and replace for now.
        }
        public bool MoveNext()
        {
            if (current != null)
            {
                // Before the first Next, the current child has not been returned yet.
                if (steps == 0)
                {
                    return true;
                }
                // After the first step it reports true only while a next link exists.
                return (current.ajwj != null && current.ajwj[1] != null);
            }
            // An empty list reports false; MoveNext never moves the cursor.
            return false;
        }
        public bool HasPrevious()
        {
            // Any nonzero step count counts as having a previous child, without checking links.
            if (steps != 0)
            {
                return true;
            }

            if (current.ajwj != null)
            {
                return (current.ajwj[0] != null);
            }
            return false;
        }
        public int GetPosition()
        {
            // After the first Next, steps is 1, so this returns 2 and __neaf8a3d98811a94c5cf63ee0
            // returns 0.
            return (steps + 1);
        }

        public int __neaf8a3d98811a94c5cf63ee0()
        {
            return (steps - 1);
        }
        
        public void RemoveCurrent()
        {
            // Move current back one place so that the next child is not skipped
            if ((allowedOps & 2) == 2)
            {
                
                // RemoveChild leaves current's links intact, so its predecessor is still
                // reachable. For children A, B and C with current B at steps 2, removal moves
                // current to A at steps 1, and the next Next returns C.
                parent.RemoveChild(current);
            
                if (steps == 0)
                {
                    current = parent.firstChild;
                }
                else if (current.ajwj != null && current.ajwj[0] != null)
                {
                    current = current.ajwj[0];
                    steps--;
                }
                else
                {
                    // With no predecessor, the cursor restarts at the new first child at steps 0,
                    // so the next Next returns it without moving.
                    current = parent.firstChild;
                    steps = 0;
                }

                allowedOps &= 0; // Disallow RemoveCurrent & Replace after we've removed something
            }
            else
            {
                throw new System.InvalidOperationException();
            }
        }
        public Node10 SeekLast()
        {
            // Moves to the tail, adding one to steps per link followed. It returns null for an
            // empty list and does not enable RemoveCurrent or Replace.
            while (current != null && (current.ajwj != null && current.ajwj[1] != null))
            {
                current = current.ajwj[1];
                steps++;
            }
            return current;
        }
        public Node10 Reset()
        {
            // Sets steps to 0, so the following Next returns the first child again.
            current = parent.firstChild;
            steps = 0;
            return current;
        }
        /// <summary>
        /// Advance and Retreat are plain aliases for Next and Previous.
        /// </summary>
        public Node10 Advance()
        {
            return Next();
        }

        public Node10 Retreat()
        {
            return Previous();
        }
    }
}
