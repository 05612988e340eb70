/*
 * Collects condition nodes of four kinds and answers range and value queries through the matchers
 * among them. The constructor checks the list, passes each NodeBase2 to AddNode and then calls
 * amej. AddNode keeps one RangeMatcher and one ValueMatcher and accepts flag and group nodes
 * without storing them. The static helpers map between a lowercase kind name and its number from 1
 * to 4, and CreateNode builds the matching node type, whose factories each accept only version 1.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ConditionSet : atd
{
    private RangeMatcher rangeMatcher;

    private ValueMatcher valueMatcher;

    /// <summary>
    /// A null or empty list throws before any node is added, as does any item that is not a
    /// NodeBase2; the base receives null and an empty dictionary.
    /// </summary>
    public ConditionSet(List<zak> nodes) : base(null, new Dictionary<atd.atn, List<string>>(0))
    {
        if (nodes == null || nodes.Count == 0)
        {
            throw new Exception(StringTable5.Lookup(-843594843));
        }
        IValueCell<zak> iterator = new ListIterator<zak>(nodes);
        while (iterator.HasValue())
        {
            object item = iterator.GetValue();
            if (item is NodeBase2)
            {
                AddNode((zak)item);
                continue;
            }
            throw new Exception(StringTable5.Lookup(-843592637));
        }
        // amej runs only after every node has been added.
        amej();
    }

    /// <summary>
    /// When the list holds several nodes of one matcher kind, the last one replaces the earlier
    /// ones. FlagNode and GroupNode are accepted but not kept, and any other type throws
    /// NotSupportedException with the node appended to the message.
    /// </summary>
    protected override void AddNode(zak node)
    {
        if (node is RangeMatcher)
        {
            rangeMatcher = (RangeMatcher)node;
            return;
        }
        if (node is FlagNode)
        {
            return;
        }
        if (node is GroupNode)
        {
            return;
        }
        if (node is ValueMatcher)
        {
            valueMatcher = (ValueMatcher)node;
            return;
        }
        throw new NotSupportedException(string.Concat(StringTable5.Lookup(-843592592), node));
    }

    /// <summary>
    /// Without a stored range matcher the answer is false, and LookupRange below returns -1; the
    /// value pair behaves the same way with the value matcher.
    /// </summary>
    public bool MatchesRange(int key, int value)
    {
        if (rangeMatcher != null)
        {
            return rangeMatcher.Matches(key, value);
        }
        return false;
    }

    public int LookupRange(int key)
    {
        if (rangeMatcher != null)
        {
            return rangeMatcher.Lookup(key);
        }
        return -1;
    }

    public bool MatchesValue(int key, int value)
    {
        if (valueMatcher != null)
        {
            return valueMatcher.Matches(key, value);
        }
        return false;
    }

    public int LookupValue(int key)
    {
        if (valueMatcher != null)
        {
            return valueMatcher.Lookup(key);
        }
        return -1;
    }

    /// <summary>
    /// Lowercases first, so matching ignores case, and a null name throws. The four names map to 1
    /// RangeMatcher, 2 FlagNode, 3 GroupNode and 4 ValueMatcher; an unknown name gives -1.
    /// </summary>
    public static int ParseKind(string name)
    {
        string lower = name.ToLower();
        int kind = ((lower == StringTable5.Lookup(-843592659)) ? 1 : ((lower == StringTable5.Lookup(-843592644)) ? 2 : ((lower == StringTable5.Lookup(-843592490)) ? 3 : ((!(lower == StringTable5.Lookup(-843592478))) ? (-1) : 4))));
        return kind;
    }

    /// <summary>
    /// Reverses ParseKind using the same four strings; any other number, including -1, gets a
    /// separate fallback string.
    /// </summary>
    public static string KindToName(int kind)
    {
        string result = null;
        int selected = kind;
        switch (selected)
        {
            case 1:
                result = StringTable5.Lookup(-843592659);
                break;
            case 2:
                result = StringTable5.Lookup(-843592644);
                break;
            case 3:
                result = StringTable5.Lookup(-843592490);
                break;
            case 4:
                result = StringTable5.Lookup(-843592478);
                break;
            default:
                result = StringTable5.Lookup(-844914972);
                break;
        }
        return result;
    }

    /// <summary>
    /// Uses the same numbers as ParseKind and GetKind. A kind outside 1 to 4 returns null rather
    /// than throwing, while a known kind with a version other than 1 throws from its factory.
    /// </summary>
    public static zak CreateNode(int kind, string name, int first, int second, int version, IntSetBase set, List<object> args)
    {
        zak result = null;
        int selected = kind;
        switch (selected)
        {
            case 1:
                result = RangeMatcher.Create(name, first, second, version, set, args);
                break;
            case 2:
                result = FlagNode.Create(name, first, second, version, set, args);
                break;
            case 3:
                result = GroupNode.Create(name, first, second, version, set, args);
                break;
            case 4:
                result = ValueMatcher.Create(name, first, second, version, set, args);
                break;
        }
        return result;
    }

    private abstract partial class GroupNode : NodeBase2
    {
        /// <summary>
        /// Each family reports the number that ParseKind and CreateNode use for it, here 3.
        /// </summary>
        public override int GetKind()
        {
            return 3;
        }

        internal static NodeBase2 Create(string name, int first, int second, int version, IntSetBase set, List<object> args)
        {
            if (version == 1)
            {
                return new GroupLeaf(name, first, second, version, set, args);
            }
            throw new NotSupportedException();
        }
    }

    private abstract partial class ValueMatcher : NodeBase2
    {
        public override int GetKind()
        {
            return 4;
        }

        internal static NodeBase2 Create(string name, int first, int second, int version, IntSetBase set, List<object> args)
        {
            if (version == 1)
            {
                return new ValueLeaf(name, first, second, version, set, args);
            }
            throw new NotSupportedException();
        }

        public abstract bool Matches(int key, int value);

        public abstract int Lookup(int key);
    }

    internal abstract partial class RangeMatcher : NodeBase2
    {
        public override int GetKind()
        {
            return 1;
        }

        internal static NodeBase2 Create(string name, int first, int second, int version, IntSetBase set, List<object> args)
        {
            if (version == 1)
            {
                return new RangeLeaf(name, first, second, version, set, args);
            }
            throw new NotSupportedException();
        }

        public abstract bool Matches(int key, int value);

        public abstract int Lookup(int key);
    }

    private abstract partial class FlagNode : NodeBase2
    {
        public override int GetKind()
        {
            return 2;
        }

        internal static NodeBase2 Create(string name, int first, int second, int version, IntSetBase set, List<object> args)
        {
            if (version == 1)
            {
                return new FlagLeaf(name, first, second, version, set, args);
            }
            throw new NotSupportedException();
        }
    }

    private sealed partial class FlagLeaf : FlagNode
    {
        /// <summary>
        /// Leaf nodes have no children and count as compatible with any node of their own family.
        /// </summary>
        public override List<object> GetChildren()
        {
            return null;
        }

        public override bool IsCompatible(zak node)
        {
            return node is FlagNode;
        }
    }

    private sealed partial class ValueLeaf : ValueMatcher
    {
        public override List<object> GetChildren()
        {
            return null;
        }

        public override bool IsCompatible(zak node)
        {
            return node is ValueMatcher;
        }

        /// <summary>
        /// Compares the calculator's result for (key, 0) with value; a missing calculator gives
        /// false rather than an exception.
        /// </summary>
        public override bool Matches(int key, int value)
        {
            IIntCalculator calculator = gida();
            return calculator != null && calculator.Combine(key, 0) == value;
        }

        /// <summary>
        /// Returns the calculator's result for (key, 0), or -1 when gida gives no calculator.
        /// </summary>
        public override int Lookup(int key)
        {
            IIntCalculator calculator = gida();
            if (calculator != null)
            {
                return calculator.Combine(key, 0);
            }
            return -1;
        }
    }

    private sealed partial class GroupLeaf : GroupNode
    {
        public override List<object> GetChildren()
        {
            return null;
        }

        public override bool IsCompatible(zak node)
        {
            return node is GroupNode;
        }
    }

    private sealed partial class RangeLeaf : RangeMatcher
    {
        public override List<object> GetChildren()
        {
            return null;
        }

        public override bool IsCompatible(zak node)
        {
            return node is RangeMatcher;
        }

        /// <summary>
        /// Same test as ValueLeaf.Matches, applied to the range matcher.
        /// </summary>
        public override bool Matches(int key, int value)
        {
            IIntCalculator calculator = gida();
            return calculator != null && calculator.Combine(key, 0) == value;
        }

        public override int Lookup(int key)
        {
            IIntCalculator calculator = gida();
            if (calculator != null)
            {
                return calculator.Combine(key, 0);
            }
            return -1;
        }
    }
}
