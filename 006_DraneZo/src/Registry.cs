/*
 * Keeps named Targets, each a sorted list of Descriptor4 items, together with a map from Selector2
 * keys (kind, scope and name triples) to lists of target names. Queries filter the selector keys
 * with a per-field wildcard marker, then turn the stored names into registered Targets;
 * BuildAssignments pairs those targets with the name that picked them. The lifecycle is fixed:
 * Register items first, then call Seal once, which binds every target's items against the full
 * name map and freezes the registry. The Segment, Slot and SegmentGroup types carry slot numbers
 * that BindGroups resolves to Targets through the same kind of map.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal partial class Registry
{
    /// <summary>
    /// Optional parent registry; the constructor only accepts null or a QueryRouter, which makes
    /// the cast in GetParent valid.
    /// </summary>
    private Registry m_aSupRuleset;
    /// <summary>
    /// Maps each selector to the names of the targets it refers to. Selector2 overrides GetHashCode
    /// but not Equals, so lookups in this map find an entry only when given the same key instance.
    /// </summary>
    private Dictionary<Registry.Selector2, List<string>> m_aCompMap;
    /// <summary>
    /// Target name to Target; filled by Register and passed whole to each Target.Bind during Seal.
    /// </summary>
    private Dictionary<string, Registry.Target> m_aEltMap;
    /// <summary>
    /// Set once by Seal; after that, Register throws InvalidOperationException.
    /// </summary>
    private bool m_bFrozenForm;

    /// <summary>
    /// a is the parent registry and must be null or a QueryRouter; b is the selector map and must
    /// not be null. Either violation throws before any field is set.
    /// </summary>
    public Registry(Registry a, Dictionary<Registry.Selector2, List<string>> b)
    {
        if (a != null && !(a is QueryRouter))
        {
            throw new Exception(StringDecoder2.GetString(1579524198));
        }
        if (b == null)
        {
            throw new Exception(StringDecoder2.GetString(1579524097));
        }
        m_aSupRuleset = a;
        m_aCompMap = b;
        m_aEltMap = new Dictionary<string, Registry.Target>();
    }

    /// <summary>
    /// Kind codes returned by ParseKind. These are plain mutable statics, not constants, so
    /// ParseKind returns whatever they hold at call time.
    /// </summary>
    public static int KindOne = 1;
    public static int KindTwo = 2;
    public static int KindThree = 3;
    public static int KindFour = 4;
    public static int KindFive = 5;

    /// <summary>
    /// Returns null when the registry was built without a parent.
    /// </summary>
    public QueryRouter GetParent()
    {
        return (QueryRouter)this.m_aSupRuleset;
    }

    /// <summary>
    /// Passes the wildcard marker for all three criteria, so every selector key passes the filter
    /// in FindSelectors and all of them are returned.
    /// </summary>
    public List<Registry.Selector2> GetSelectors()
    {
        return this.FindSelectors(StringDecoder2.GetString(1580707054), StringDecoder2.GetString(1580707054), StringDecoder2.GetString(1580707054));
    }

    /// <summary>
    /// Builds a new list of all registered targets in the key enumeration order of the dictionary;
    /// an empty registry yields an empty list.
    /// </summary>
    public List<Registry.Target> GetTargets()
    {
        List<string> strList = new List<string>(this.m_aEltMap.Keys);
        List<Registry.Target> lists = new List<Registry.Target>(strList.Count);
        foreach (string str in strList)
        {
            lists.Add(this.m_aEltMap[str]);
        }
        return lists;
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unregistered name instead of returning null.
    /// </summary>
    public Registry.Target GetTarget(string a)
    {
        return this.m_aEltMap[a];
    }

    /// <summary>
    /// Items sharing a name are merged into one Target, which keeps them sorted and rejects mixed
    /// or incompatible items through Target.AddItem.
    /// </summary>
    protected virtual void Register(Descriptor4 a)
    {
        if (this.m_bFrozenForm)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579525839));
        }
        // The owner is set before the duplicate check, so an item whose AddItem later throws has
        // still been claimed by this registry.
        a.SetOwner(this);
        string str = a.GetName();
        if (this.m_aEltMap.ContainsKey(str))
        {
            this.m_aEltMap[str].AddItem(a);
            return;
        }
        Registry.Target target = new Registry.Target(str, a);
        this.m_aEltMap.Add(str, target);
    }

    /// <summary>
    /// Idempotent: a second call does nothing. Each target gets the complete map, so
    /// cross-references can point to any registered name, whatever the order of registration.
    /// </summary>
    protected void Seal()
    {
        if (!this.m_bFrozenForm)
        {
            foreach (Registry.Target target in this.m_aEltMap.Values)
            {
                target.Bind(this.m_aEltMap);
            }
            // The flag is set only after every target is bound, so an exception during a Bind
            // leaves the registry unsealed.
            this.m_bFrozenForm = true;
        }
    }

    /// <summary>
    /// Each argument is either the wildcard marker, meaning any value, or an exact value that must
    /// equal the selector's kind, scope or name respectively; all three must pass. For example,
    /// FindSelectors(k, marker, n) returns the selectors with kind k and name n in any scope.
    /// Selector2 never holds the marker itself, because its constructor rejects it.
    /// </summary>
    public List<Registry.Selector2> FindSelectors(string a, string b, string c)
    {
        List<Registry.Selector2> selectors = new List<Registry.Selector2>(this.m_aCompMap.Keys);
        List<Registry.Selector2> lists = new List<Registry.Selector2>();
        ICursor2<Registry.Selector2> cursor = new ListCursor3<Registry.Selector2>(selectors);
        while (cursor.MoveNext())
        {
            Registry.Selector2 selector = cursor.Next();
            // The marker is compared first, so a null criterion is compared against the selector
            // field instead of failing here.
            if (StringDecoder2.GetString(1580707054).Equals(a) || selector.GetKind().Equals(a))
            {
                if (StringDecoder2.GetString(1580707054).Equals(b) || selector.GetScope().Equals(b))
                {
                    if (StringDecoder2.GetString(1580707054).Equals(c) || selector.GetName().Equals(c))
                    {
                        lists.Add(selector);
                    }
                }
            }
        }
        return lists;
    }

    /// <summary>
    /// Maps each selector that passes the filter to its resolved targets. Add cannot see a
    /// duplicate key, because the selectors come from the distinct keys of m_aCompMap.
    /// </summary>
    public Dictionary<Registry.Selector2, List<Registry.Target>> FindSelectorTargets(string a, string b, string c)
    {
        List<Registry.Selector2> selectors = this.FindSelectors(a, b, c);
        Dictionary<Registry.Selector2, List<Registry.Target>> result = new Dictionary<Registry.Selector2, List<Registry.Target>>();
        ICursor2<Registry.Selector2> cursor = new ListCursor3<Registry.Selector2>(selectors);
        while (cursor.MoveNext())
        {
            Registry.Selector2 selector = cursor.Next();
            result.Add(selector, this.GetTargetsFor(selector));
        }
        return result;
    }

    /// <summary>
    /// Resolves the target names stored for a selector, in list order. Names with no registered
    /// target are skipped, so the result can be shorter than the name list, or empty.
    /// </summary>
    public List<Registry.Target> GetTargetsFor(Registry.Selector2 a)
    {
        List<Registry.Target> targets = new List<Registry.Target>();
        // The indexer throws KeyNotFoundException if a is not a key; with no Equals override that
        // means a must be the same instance used as a key.
        List<string> names = this.m_aCompMap[a];
        if (names != null)
        {
            ICursor2<string> cursor = new ListCursor3<string>(names);
            while (cursor.MoveNext())
            {
                string name = cursor.Next();
                Registry.Target target;
                if (this.m_aEltMap.TryGetValue(name, out target) && target != null)
                {
                    targets.Add(target);
                }
            }
        }
        // Returns a fresh copy, so callers can change the result without touching any shared list.
        return new List<Registry.Target>(targets);
    }

    /// <summary>
    /// For each name in a, in order, every selector in b whose name equals it adds one Assignment
    /// per target, keyed by that name. Example: a = {n}, where b holds two selectors named n with 2
    /// and 1 targets, gives 3 assignments, all with key n. A name that appears twice in a produces
    /// its assignments twice.
    /// </summary>
    public Registry.Assignment[] BuildAssignments(string[] a, Dictionary<Registry.Selector2, List<Registry.Target>> b)
    {
        List<Registry.Assignment> assignments = new List<Registry.Assignment>();
        for (int i = 0, j = a.Length; i < j; i++)
        {
            string name = a[i];
            foreach (KeyValuePair<Registry.Selector2, List<Registry.Target>> entry in b)
            {
                if (entry.Key.GetName().Equals(name))
                {
                    List<Registry.Target> targets = entry.Value;
                    // A null target list adds nothing, while the name's other selectors are still
                    // processed.
                    if (targets != null)
                    {
                        ICursor2<Registry.Target> cursor = new ListCursor3<Registry.Target>(targets);
                        while (cursor.MoveNext())
                        {
                            Registry.Target target = cursor.Next();
                            assignments.Add(new Registry.Assignment(target, name));
                        }
                    }
                }
            }
        }
        return assignments.ToArray();
    }

    /// <summary>
    /// Dictionary does not override ToString, so the two map parts print type names, not entries.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(base.ToString());
        stringBuilder.Append('{');
        stringBuilder.Append(StringDecoder2.GetString(1579524130));
        stringBuilder.Append(this.m_aCompMap.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1579524146));
        stringBuilder.Append(this.m_aEltMap.ToString());
        stringBuilder.Append(StringDecoder2.GetString(1580710157));
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Lowercases the input and matches it against five decoded names, returning the matching Kind
    /// value, or -1 for no match. A null argument throws NullReferenceException at ToLower.
    /// </summary>
    public static int ParseKind(string a)
    {
        // ToLower uses the current culture, so the case folding of a match can depend on the
        // locale.
        string str = a.ToLower();
        int num;
        if (StringDecoder2.GetString(1580469498).Equals(str))
        {
            num = Registry.KindOne;
        }
        else if (StringDecoder2.GetString(1580469473).Equals(str))
        {
            num = Registry.KindTwo;
        }
        else if (StringDecoder2.GetString(1579524315).Equals(str))
        {
            num = Registry.KindThree;
        }
        else if (StringDecoder2.GetString(1580375947).Equals(str))
        {
            num = Registry.KindFour;
        }
        else if (StringDecoder2.GetString(1580469467).Equals(str))
        {
            num = Registry.KindFive;
        }
        else
        {
            num = -1;
        }
        return num;
    }

    /// <summary>
    /// Entry point for resolving slot numbers: it walks the groups, each group walks its segments,
    /// and each segment walks its slots, calling Slot.BindTarget on each. A null array or map does
    /// nothing, and null groups are skipped.
    /// </summary>
    public static void BindGroups(Registry.SegmentGroup[] a, Dictionary<string, Registry.Target> b)
    {
        if (a != null && b != null)
        {
            int i = 0;
            int num = a.Length;
            while (i < num)
            {
                Registry.SegmentGroup group = a[i];
                if (group != null)
                {
                    group.BindSegments(b);
                }
                i++;
            }
        }
    }

    /// <summary>
    /// An OffsetSegment with two extra int arrays, exposed as offsets and lengths. The arrays are
    /// stored as given, without copying or length checks.
    /// </summary>
    internal sealed class OffsetPairSegment : Registry.OffsetSegment
    {
        private int[] m_aCutIndex;
        private int[] m_aSepPos;

        /// <summary>
        /// a, b and c go to OffsetSegment (slots, position, positions); d becomes the offsets and e
        /// the lengths.
        /// </summary>
        public OffsetPairSegment(Registry.Slot[] a, int b, int[] c, int[] d, int[] e) : base(a, b, c)
        {
            this.m_aCutIndex = d;
            this.m_aSepPos = e;
        }

        public int[] GetOffsets()
        {
            return this.m_aCutIndex;
        }

        public int[] GetLengths()
        {
            return this.m_aSepPos;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580246873));
            Registry.Slot[] items = GetItems();
            stringBuilder.Append(StringDecoder2.GetString(1579525180) + items?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525327) + GetPositions()?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525336) + this.m_aCutIndex?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525372) + this.m_aSepPos?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1580483123));
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// An IndexedSegment with two extra int arrays, exposed as starts and ends and stored as given.
    /// </summary>
    internal sealed class IndexedPairSegment : Registry.IndexedSegment
    {
        private int[] m_aCutIndex;
        private int[] m_aSepPos;

        public IndexedPairSegment(Registry.Slot[] a, int b, int[] c, int[] d, int[] e) : base(a, b, c)
        {
            this.m_aCutIndex = d;
            this.m_aSepPos = e;
        }

        public int[] GetStarts()
        {
            return this.m_aCutIndex;
        }

        public int[] GetEnds()
        {
            return this.m_aSepPos;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580246873));
            Registry.Slot[] items = GetItems();
            stringBuilder.Append(StringDecoder2.GetString(1579525180) + items?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525971) + GetIndices()?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579526013) + this.m_aCutIndex?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525894) + this.m_aSepPos?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1580483123));
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// A Segment that also holds an int index array, stored by reference.
    /// </summary>
    internal class IndexedSegment : Registry.Segment
    {
        private int[] m_aIndices;

        public IndexedSegment(Registry.Slot[] a, int b, int[] c) : base(a, b)
        {
            this.m_aIndices = c;
        }

        public int[] GetIndices()
        {
            return this.m_aIndices;
        }

        /// <summary>
        /// Returns a new array with a placed before the stored indices, leaving the stored array
        /// unchanged. Example: indices {4, 7} with a = 2 gives {2, 4, 7}. A null index array throws
        /// NullReferenceException.
        /// </summary>
        public int[] WithLeadingIndex(int a)
        {
            int[] result = new int[this.m_aIndices.Length + 1];
            result[0] = a;
            Array.Copy(this.m_aIndices, 0, result, 1, this.m_aIndices.Length);
            return result;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580246873));
            stringBuilder.Append(StringDecoder2.GetString(1579525180) + GetItems().ToString());
            // Unlike the Pair subclasses, this uses no null-conditional operator, so a null slot
            // or index array throws here.
            stringBuilder.Append(StringDecoder2.GetString(1579525971) + this.m_aIndices.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1580483123));
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Base for all segment kinds: a slot array and one integer position. Only the slots take part
    /// in binding.
    /// </summary>
    internal abstract class Segment
    {
        private Registry.Slot[] m_aRootRule;
        private int m_aMinBranch;

        protected Segment(Registry.Slot[] a, int b)
        {
            this.m_aRootRule = a;
            this.m_aMinBranch = b;
        }

        public Registry.Slot[] GetItems()
        {
            return this.m_aRootRule;
        }

        public int GetPosition()
        {
            return this.m_aMinBranch;
        }

        /// <summary>
        /// Binds every non-null slot against the target map. A null slot array is treated as empty.
        /// </summary>
        public void BindItems(Dictionary<string, Registry.Target> a)
        {
            if (this.m_aRootRule != null)
            {
                int i = 0;
                int num = this.m_aRootRule.Length;
                while (i < num)
                {
                    Registry.Slot slot = this.m_aRootRule[i];
                    if (slot != null)
                    {
                        slot.BindTarget(a);
                    }
                    i++;
                }
            }
        }

        public override string ToString()
        {
            return string.Concat(
                StringDecoder2.GetString(1579524591),
                this.m_aRootRule.ToString(),
                StringDecoder2.GetString(1579524600),
                this.m_aMinBranch.ToString(),
                StringDecoder2.GetString(1580483123));
        }
    }

    /// <summary>
    /// Pairs an index with a number. The number selects a Target by name when BindTarget runs;
    /// until then, the target is null.
    /// </summary>
    internal sealed class Slot
    {
        private int m_aIndex;
        private int m_aNumber;
        private Registry.Target m_aTarget;

        public Slot(int a, int b)
        {
            this.m_aIndex = a;
            this.m_aNumber = b;
            this.m_aTarget = null;
        }

        public int GetIndex()
        {
            return this.m_aIndex;
        }

        public int GetNumber()
        {
            return this.m_aNumber;
        }

        public Registry.Target GetTarget()
        {
            return this.m_aTarget;
        }

        public void BindTarget(Dictionary<string, Registry.Target> a)
        {
            if (a != null)
            {
                // The lookup key is a decoded prefix followed by the decimal number, so slot
                // number 5 looks for the prefix followed by "5".
                string key = StringDecoder2.GetString(1580606030) + this.m_aNumber.ToString();
                Registry.Target target;
                // The target is replaced only when a non-null match exists; a missing key keeps
                // whatever was bound before, which is null on first binding.
                if (a.TryGetValue(key, out target) && target != null)
                {
                    this.m_aTarget = target;
                }
            }
        }

        public override string ToString()
        {
            return string.Concat(
                StringDecoder2.GetString(1579524505),
                this.m_aIndex.ToString(),
                StringDecoder2.GetString(1579524512),
                this.m_aNumber.ToString(),
                StringDecoder2.GetString(1580483123));
        }
    }

    internal sealed partial class Target
    {
        /// <summary>
        /// Name of the target. Also used for hashing, for SameNameAs, and, from its third character
        /// on, for the numeric order in CompareOrder.
        /// </summary>
        private readonly string m_aKeyWord;
        /// <summary>
        /// Items kept sorted by CompareOrder while the target is open; no longer consulted by
        /// GetItems after Bind.
        /// </summary>
        private List<Descriptor4> m_aRefListMap;
        /// <summary>
        /// Set once a NamedMatcher is accepted. It excludes PatternElement items and enables the
        /// Apply overloads.
        /// </summary>
        private bool m_bHasLeaf;
        /// <summary>
        /// Set once a PatternElement is accepted. It excludes NamedMatcher items and enables the
        /// Matches overloads.
        /// </summary>
        private bool m_bHasBranch;
        /// <summary>
        /// Set by Bind; after it, AddItem throws and GetItems returns the snapshot in m_aRule.
        /// </summary>
        private bool m_bFrozenDef;
        /// <summary>
        /// Snapshot of the items taken by Bind; its runtime array type is NamedMatcher[] or
        /// PatternElement[], which the casts in Apply and Matches rely on.
        /// </summary>
        private Descriptor4[] m_aRule;

        /// <summary>
        /// Each item of b goes through AddItem, so the same validation and ordering apply as for
        /// items added later; a null list gives an empty target.
        /// </summary>
        public Target(string a, List<Descriptor4> b)
        {
            this.m_aKeyWord = a;
            this.m_aRefListMap = new List<Descriptor4>();
            if (b != null)
            {
                foreach (Descriptor4 item in b)
                {
                    this.AddItem(item);
                }
            }
        }

        /// <summary>
        /// Shared empty result for a bound target that had no items, so GetItems never returns null
        /// after Bind.
        /// </summary>
        private static Descriptor4[] s_aEmptyRule = new Descriptor4[0];

        public string GetName()
        {
            return this.m_aKeyWord;
        }

        /// <summary>
        /// Before Bind, each call builds a new array and returns null when neither flag is set,
        /// which means no item has been accepted yet. After Bind, the same snapshot array is
        /// returned each time.
        /// </summary>
        public Descriptor4[] GetItems()
        {
            if (this.m_bFrozenDef)
            {
                if (this.m_aRule != null)
                {
                    return this.m_aRule;
                }
                return s_aEmptyRule;
            }
            if (this.m_bHasLeaf)
            {
                // ConvertAll followed by ToArray yields an array whose runtime type is
                // NamedMatcher[] (or PatternElement[] below). Bind stores that array, so the later
                // casts of m_aRule to those array types succeed.
                return this.m_aRefListMap.ConvertAll(x => (NamedMatcher)x).ToArray();
            }
            if (this.m_bHasBranch)
            {
                return this.m_aRefListMap.ConvertAll(x => (PatternElement)x).ToArray();
            }
            return null;
        }

        /// <summary>
        /// Inserts the item so the list stays sorted by CompareOrder. When the new item sorts
        /// before the current one, it takes that position and the current item is inserted back
        /// through the cursor. An item that compares equal to an existing one is dropped (a set to
        /// null), and false is returned.
        /// </summary>
        public bool AddItem(Descriptor4 a)
        {
            // b records whether a was placed by the loop or appended, and becomes the return
            // value.
            bool b = false;
            if (this.m_bFrozenDef)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1579525839));
            }
            // Validation runs before the list is walked, so a rejected item never reaches the
            // list.
            this.Validate(a);
            IQueue<Descriptor4> cursor = new ListCursor3<Descriptor4>(this.m_aRefListMap);
            while (cursor.MoveNext())
            {
                Descriptor4 current = cursor.Next();
                int num;
                if ((num = a.CompareOrder(current)) < 0)
                {
                    cursor.Replace(a);
                    cursor.Insert(current);
                    b = true;
                    break;
                }
                else if (num == 0)
                {
                    b = false;
                    a = null;
                    break;
                }
            }
            // Reached when no existing item sorts after a, including when the list is empty, so a
            // is appended at the end; a duplicate was nulled and is skipped.
            if (!b && a != null)
            {
                this.m_aRefListMap.Add(a);
                b = true;
            }
            return b;
        }

        /// <summary>
        /// Rejects null. It also keeps a target homogeneous: NamedMatcher and PatternElement items
        /// cannot be mixed. Every new item must satisfy Matches of the current first item.
        /// </summary>
        private void Validate(Descriptor4 a)
        {
            if (a == null)
            {
                throw new Exception(StringDecoder2.GetString(1579525873));
            }
            // The flags are set as a side effect here, before the compatibility check against the
            // first item.
            if (a is NamedMatcher)
            {
                if (this.m_bHasBranch)
                {
                    throw new Exception(StringDecoder2.GetString(1579525777) + a);
                }
                this.m_bHasLeaf = true;
            }
            if (a is PatternElement)
            {
                if (this.m_bHasLeaf)
                {
                    throw new Exception(StringDecoder2.GetString(1579524447) + a);
                }
                this.m_bHasBranch = true;
            }
            // Only the first item is checked, which is the lowest in sort order; an empty list
            // accepts any item that passes the type checks.
            if (this.m_aRefListMap.Count > 0)
            {
                Descriptor4 first = this.m_aRefListMap[0];
                if (!first.Matches(a))
                {
                    throw new Exception(StringDecoder2.GetString(1579524356) + a + StringDecoder2.GetString(1579524372) + first);
                }
            }
        }

        /// <summary>
        /// Takes the current item array, lets each item resolve its references against the full
        /// map, then stores the array and freezes. Later calls do nothing.
        /// </summary>
        public void Bind(Dictionary<string, Registry.Target> a)
        {
            if (!this.m_bFrozenDef)
            {
                Descriptor4[] items = this.GetItems();
                BindAll(items, a);
                this.m_aRule = items;
                this.m_bFrozenDef = true;
            }
        }

        /// <summary>
        /// Calls BindTargets on each non-null item; a null array, the case with no items, does
        /// nothing.
        /// </summary>
        private static void BindAll(Descriptor4[] a, Dictionary<string, Registry.Target> b)
        {
            if (a != null)
            {
                for (int i = 0, num = a.Length; i < num; i++)
                {
                    Descriptor4 item = a[i];
                    if (item != null)
                    {
                        item.BindTargets(b);
                    }
                }
            }
        }

        public bool HasLeafItem()
        {
            return this.m_bHasLeaf;
        }

        /// <summary>
        /// A target without NamedMatcher items returns the sequence unchanged. Otherwise the scan
        /// uses the array stored by Bind, so this overload relies on Seal having run.
        /// </summary>
        public AnnotatedSequence Apply(AnnotatedSequence a, string b, string c, string d, IStringResolver2 e)
        {
            if (!this.HasLeafItem())
            {
                return a;
            }
            return NamedMatcher.Scan(a, b, c, d, (NamedMatcher[])this.m_aRule, e);
        }

        /// <summary>
        /// Same rule as the overload above, except the input is converted by ToSequence when there
        /// is nothing to apply.
        /// </summary>
        public AnnotatedSequence Apply(SequenceInput a, int b)
        {
            if (!this.HasLeafItem())
            {
                return a.ToSequence();
            }
            return NamedMatcher.Scan(a, (NamedMatcher[])this.m_aRule, b);
        }

        public bool HasBranchItem()
        {
            return this.m_bHasBranch;
        }

        /// <summary>
        /// Returns false for a target without PatternElement items; otherwise it evaluates the
        /// bound PatternElement array from Bind.
        /// </summary>
        public bool Matches(AnnotatedSequence a, string b, string c, string d, int e, int[] f, int[][] g, IStringResolver2 h)
        {
            if (!this.HasBranchItem())
            {
                return false;
            }
            return PatternElement.Evaluate(a, b, c, d, e, (PatternElement[])this.m_aRule, f, g, h);
        }

        public bool Matches(LookupTable6 a, int b)
        {
            if (!this.HasBranchItem())
            {
                return false;
            }
            return PatternElement.Evaluate(a, (PatternElement[])this.m_aRule, b);
        }

        /// <summary>
        /// Hashes by name alone, consistent with SameNameAs.
        /// </summary>
        public override int GetHashCode()
        {
            return this.m_aKeyWord.GetHashCode();
        }

        public bool SameNameAs(object a)
        {
            if (a is Registry.Target)
            {
                Registry.Target other = (Registry.Target)a;
                return this.m_aKeyWord.Equals(other.m_aKeyWord);
            }
            return false;
        }

        /// <summary>
        /// Orders targets by the integer that follows the first two characters of their names. For
        /// example, names ending in 3 and 12 after a two-character prefix compare as 3 &lt; 12, not
        /// as text.
        /// </summary>
        public int CompareOrder(object a)
        {
            if (a is Registry.Target)
            {
                Registry.Target other = (Registry.Target)a;
                // Throws ArgumentOutOfRangeException for a name shorter than two characters, and
                // FormatException when the remainder is not an integer.
                int num = int.Parse(this.m_aKeyWord.Substring(2));
                int num2 = int.Parse(other.m_aKeyWord.Substring(2));
                if (num < num2)
                {
                    return -1;
                }
                if (num > num2)
                {
                    return 1;
                }
                return 0;
            }
            // Any non-Target argument, including null, sorts after this target.
            return -1;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580246873));
            stringBuilder.Append(StringDecoder2.GetString(1579524556) + this.m_aKeyWord);
            stringBuilder.Append(StringDecoder2.GetString(1579524544) + this.m_aRefListMap?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1580483123));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Wraps a single item in a one-element list, or returns null for a null item.
        /// </summary>
        private static List<Descriptor4> ToList(Descriptor4 a)
        {
            if (a == null)
            {
                return null;
            }
            List<Descriptor4> list = new List<Descriptor4>(1);
            list.Add(a);
            return list;
        }
    }

    /// <summary>
    /// A non-null array of segments that are bound together. Null entries are allowed and skipped
    /// during binding.
    /// </summary>
    internal class SegmentGroup
    {
        private Registry.Segment[] m_aSegments;

        public SegmentGroup(Registry.Segment[] a)
        {
            if (a == null)
            {
                throw new Exception(StringDecoder2.GetString(1579524169));
            }
            this.m_aSegments = a;
        }

        public Registry.Segment[] GetSegments()
        {
            return this.m_aSegments;
        }

        /// <summary>
        /// Forwards the map to each non-null segment's BindItems, which binds that segment's slots.
        /// </summary>
        public void BindSegments(Dictionary<string, Registry.Target> a)
        {
            if (this.m_aSegments != null)
            {
                for (int i = 0, num = this.m_aSegments.Length; i < num; i++)
                {
                    Registry.Segment segment = this.m_aSegments[i];
                    if (segment != null)
                    {
                        segment.BindItems(a);
                    }
                }
            }
        }

        public string DescribeSegments()
        {
            return StringDecoder2.GetString(1579524183) + this.m_aSegments?.ToString() + StringDecoder2.GetString(1580483123);
        }
    }

    /// <summary>
    /// A Segment that also holds an int position array, stored by reference.
    /// </summary>
    internal class OffsetSegment : Registry.Segment
    {
        private int[] m_aPositions;

        public OffsetSegment(Registry.Slot[] a, int b, int[] c) : base(a, b)
        {
            this.m_aPositions = c;
        }

        public int[] GetPositions()
        {
            return this.m_aPositions;
        }

        /// <summary>
        /// Returns a new array with a placed before the stored positions. Example: positions {10,
        /// 20} with a = 0 gives {0, 10, 20}. A null position array throws NullReferenceException.
        /// </summary>
        public int[] WithLeadingPosition(int a)
        {
            int[] result = new int[this.m_aPositions.Length + 1];
            result[0] = a;
            Array.Copy(this.m_aPositions, 0, result, 1, this.m_aPositions.Length);
            return result;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580246873));
            Registry.Slot[] items = GetItems();
            stringBuilder.Append(StringDecoder2.GetString(1579525180) + items?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525327) + this.m_aPositions?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1580483123));
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Immutable key of three trimmed strings, which FindSelectors compares field by field.
    /// </summary>
    internal sealed class Selector2
    {
        private readonly string m_aID;
        private readonly string m_aSepGroup;
        private readonly string m_aClass;

        /// <summary>
        /// Each part must be non-empty and differ from the wildcard marker, so a selector can never
        /// be mistaken for a wildcard query. These checks run on the untrimmed strings.
        /// </summary>
        public Selector2(string a, string b, string c)
        {
            if (a == null || a.Length == 0)
            {
                throw new Exception(StringDecoder2.GetString(1579526111));
            }
            if (b == null || b.Length == 0)
            {
                throw new Exception(StringDecoder2.GetString(1579526133));
            }
            if (c == null || c.Length == 0)
            {
                throw new Exception(StringDecoder2.GetString(1579526061));
            }
            if (a.Equals(StringDecoder2.GetString(1580707054)))
            {
                throw new Exception(StringDecoder2.GetString(1579525706));
            }
            if (b.Equals(StringDecoder2.GetString(1580707054)))
            {
                throw new Exception(StringDecoder2.GetString(1579525732));
            }
            if (c.Equals(StringDecoder2.GetString(1580707054)))
            {
                throw new Exception(StringDecoder2.GetString(1579525632));
            }
            // Values are stored trimmed, so FindSelectors criteria have to be trimmed strings to
            // compare equal.
            this.m_aID = a.Trim();
            this.m_aSepGroup = b.Trim();
            this.m_aClass = c.Trim();
        }

        public string GetKind()
        {
            return this.m_aID;
        }

        public string GetScope()
        {
            return this.m_aSepGroup;
        }

        public string GetName()
        {
            return this.m_aClass;
        }

        public override int GetHashCode()
        {
            int a = 0;
            // Starting from 0, the first step gives h(kind). Each later step multiplies by 7, 11
            // or 17 and adds the running value XOR the next field's hash; int arithmetic wraps on
            // overflow, since the code is unchecked by default.
            a = 7 * a + (a ^ this.m_aID.GetHashCode());
            a = 11 * a + (a ^ this.m_aSepGroup.GetHashCode());
            a = 17 * a + (a ^ this.m_aClass.GetHashCode());
            return a;
        }

        /// <summary>
        /// Field-by-field equality. It is a separate method, not an Equals override, so Dictionary
        /// does not use it.
        /// </summary>
        public bool IsEqualTo(object a)
        {
            Registry.Selector2 other = a as Registry.Selector2;
            if (other == null)
            {
                return false;
            }
            if (!other.m_aID.Equals(this.m_aID))
            {
                return false;
            }
            if (!other.m_aSepGroup.Equals(this.m_aSepGroup))
            {
                return false;
            }
            if (!other.m_aClass.Equals(this.m_aClass))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares lexicographically by kind, then scope, then name, using culture-sensitive
        /// string comparison.
        /// </summary>
        public int CompareWith(object a)
        {
            // The direct cast throws InvalidCastException for a non-Selector2 argument; null gets
            // through the cast and returns -1.
            Registry.Selector2 other = (Registry.Selector2)a;
            if (other == null)
            {
                return -1;
            }
            int num = this.m_aID.CompareTo(other.m_aID);
            if (num != 0)
            {
                return num;
            }
            num = this.m_aSepGroup.CompareTo(other.m_aSepGroup);
            if (num != 0)
            {
                return num;
            }
            return this.m_aClass.CompareTo(other.m_aClass);
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder(base.ToString());
            stringBuilder.Append('{');
            stringBuilder.Append(StringDecoder2.GetString(1579525693) + this.m_aID + StringDecoder2.GetString(1580704890));
            stringBuilder.Append(StringDecoder2.GetString(1580709323) + this.m_aSepGroup + StringDecoder2.GetString(1580704890));
            stringBuilder.Append(StringDecoder2.GetString(1580709323) + this.m_aClass + StringDecoder2.GetString(1580704890));
            stringBuilder.Append(StringDecoder2.GetString(1579525684));
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// A ManSegment with two extra IndexSet2 arrays, exposed as aliases and extras and stored as
    /// given.
    /// </summary>
    internal sealed class ManPairSegment : Registry.ManSegment
    {
        private IndexSet2[] m_aPreChar;
        private IndexSet2[] m_aSepChar;

        public ManPairSegment(Registry.Slot[] a, int b, IndexSet2[] c, IndexSet2[] d, IndexSet2[] e) : base(a, b, c)
        {
            this.m_aPreChar = d;
            this.m_aSepChar = e;
        }

        public IndexSet2[] GetAliases()
        {
            return this.m_aPreChar;
        }

        public IndexSet2[] GetExtras()
        {
            return this.m_aSepChar;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580246873));
            Registry.Slot[] items = GetItems();
            stringBuilder.Append(StringDecoder2.GetString(1579525180) + items?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525248) + GetTags()?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525295) + this.m_aPreChar?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525965) + this.m_aSepChar?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1580483123));
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// A Segment that also holds an IndexSet2 array, exposed as tags.
    /// </summary>
    internal class ManSegment : Registry.Segment
    {
        private IndexSet2[] m_aOptChar;

        public ManSegment(Registry.Slot[] a, int b, IndexSet2[] c) : base(a, b)
        {
            this.m_aOptChar = c;
        }

        public IndexSet2[] GetTags()
        {
            return this.m_aOptChar;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580246873));
            Registry.Slot[] items = GetItems();
            stringBuilder.Append(StringDecoder2.GetString(1579525180) + items?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1579525248) + this.m_aOptChar?.ToString());
            stringBuilder.Append(StringDecoder2.GetString(1580483123));
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Result of BuildAssignments: a target paired with the selector name that chose it. The name
    /// is forwarded as the extra string argument of the target's Apply and Matches.
    /// </summary>
    internal sealed class Assignment
    {
        private readonly Registry.Target m_aTarget;
        private string m_aKey;

        public Assignment(Registry.Target a, string b)
        {
            this.m_aTarget = a;
            this.m_aKey = b;
        }

        public Registry.Target GetTarget()
        {
            return this.m_aTarget;
        }

        public string GetKey()
        {
            return this.m_aKey;
        }

        /// <summary>
        /// The stored key becomes the fourth string argument of Target.Apply, after b and c.
        /// </summary>
        public AnnotatedSequence ApplyTo(AnnotatedSequence a, string b, string c, IStringResolver2 d)
        {
            return this.m_aTarget.Apply(a, b, c, this.m_aKey, d);
        }

        /// <summary>
        /// The stored key is inserted after b and c when calling Target.Matches.
        /// </summary>
        public bool Matches(AnnotatedSequence a, string b, string c, int d, int[] e, int[][] f, IStringResolver2 g)
        {
            return this.m_aTarget.Matches(a, b, c, this.m_aKey, d, e, f, g);
        }

        /// <summary>
        /// Hash, equality and ordering follow the target alone, so two assignments of the same
        /// target with different keys hash, compare and test as the same target.
        /// </summary>
        public override int GetHashCode()
        {
            return this.m_aTarget.GetHashCode();
        }

        public bool SameTargetAs(object a)
        {
            Registry.Assignment other = a as Registry.Assignment;
            if (other == null)
            {
                return false;
            }
            return this.m_aTarget.SameNameAs(other.m_aTarget);
        }

        public int CompareTargetWith(object a)
        {
            Registry.Assignment other = a as Registry.Assignment;
            if (other == null)
            {
                return -1;
            }
            return this.m_aTarget.CompareOrder(other.m_aTarget);
        }
    }

    /// <summary>
    /// Also requires the non-null segments to share one runtime type, or a subtype of it.
    /// </summary>
    internal sealed class TypedSegmentGroup : Registry.SegmentGroup
    {
        public TypedSegmentGroup(Registry.Segment[] a) : base(a)
        {
            Registry.Segment first = null;
            // Finds the first non-null entry starting at index 1. If none is found, no type check
            // runs. The base constructor has already rejected a null array, so a.Length is safe.
            for (int i = 1, length = a.Length; first == null && i < length; i++)
            {
                if (a[i] != null)
                {
                    first = a[i];
                }
            }
            if (first != null)
            {
                Type type = first.GetType();
                // Each non-null entry from index 1 on must be an instance of the chosen type. A
                // violation throws, naming the entry's index and the type.
                for (int j = 1, length = a.Length; j < length; j++)
                {
                    Registry.Segment segment = a[j];
                    if (segment != null && !type.IsInstanceOfType(segment))
                    {
                        throw new Exception(StringDecoder2.GetString(1579525931) + j.ToString() + StringDecoder2.GetString(1579525950) + type.Name);
                    }
                }
            }
        }
    }
}
