/*
 * Keeps a chain of nested nodes in which only the tail takes new items: Dispatch, Attach and
 * AppendNode follow Current down until they reach a node with IsTail set, and AppendNode hangs a
 * fresh ChainNode there, which becomes the new tail. Each node folds bounds from the SceneLayer
 * children of its LayoutNode13 source and combines them with its parent's Bounds. MatchPrefix and
 * BuildText walk Children recursively, and the overridden members expose fields and methods by
 * numeric id to DynamicMemberBase.
 */
using System;

internal sealed class ChainNode : DynamicMemberBase
{
    /// <summary>
    /// Items handed over while this node was the tail, including nested ChainNodes.
    /// </summary>
    public IDynamicObject Children;

    /// <summary>
    /// Child that receives forwarded calls while IsTail is false; null until AppendNode runs.
    /// </summary>
    public ChainNode Current;

    /// <summary>
    /// Set on new nodes; AppendNode clears it and ReleaseTail sets it on Current.
    /// </summary>
    public bool IsTail;

    /// <summary>
    /// Bounds folded from the source's layers; null when none of them report bounds.
    /// </summary>
    public LayoutBox2 LocalBounds;

    /// <summary>
    /// LocalBounds combined with the parent's Bounds, or the parent's Bounds when there is no
    /// source.
    /// </summary>
    public LayoutBox2 Bounds;

    public ChainNode Parent;

    public LayoutNode13 Source;

    public ChainNode(LayoutNode13 source, ChainNode parent)
    {
        Initialize(this, source, parent);
    }

    /// <summary>
    /// Parent is set before SetSource, which reads Parent.Bounds; LocalBounds is cleared
    /// afterwards, so a new node keeps the Bounds from its source but no LocalBounds.
    /// </summary>
    protected static void Initialize(ChainNode node, LayoutNode13 source, ChainNode parent)
    {
        node.Parent = parent;
        node.Children = new DynamicArray<object>();
        node.SetSource(source);
        node.Current = null;
        node.IsTail = true;
        node.LocalBounds = null;
    }

    public static bool IsBeyond(double value, TextToken token)
    {
        return value > token.dmos;
    }

    /// <summary>
    /// Takes the smaller dmos and XMin and the larger dmor and dmot; e.g. dmos 2 and 5 give 2, and
    /// dmor 7 and 9 give 9.
    /// </summary>
    public LayoutBox2 Intersect(LayoutBox2 first, LayoutBox2 second)
    {
        LayoutBox2 result = new LayoutBox2();
        result.dmos = Math.Min(first.dmos, second.dmos);
        result.XMin = Math.Min(first.XMin, second.XMin);
        result.dmor = Math.Max(first.dmor, second.dmor);
        result.dmot = Math.Max(first.dmot, second.dmot);
        return result;
    }

    /// <summary>
    /// The reverse choice of Intersect: dmos 2 and 5 give 5, and dmor 7 and 9 give 7.
    /// </summary>
    public LayoutBox2 Union(LayoutBox2 first, LayoutBox2 second)
    {
        LayoutBox2 result = new LayoutBox2();
        result.dmos = Math.Max(first.dmos, second.dmos);
        result.XMin = Math.Max(first.XMin, second.XMin);
        result.dmor = Math.Min(first.dmor, second.dmor);
        result.dmot = Math.Min(first.dmot, second.dmot);
        return result;
    }

    /// <summary>
    /// Folds into whatever LocalBounds already holds; layers whose ComputeGroupBounds is null are
    /// skipped, and a child that is not a SceneLayer makes the cast throw.
    /// </summary>
    public void AccumulateBounds(LayoutNode13 node)
    {
        int index = 0;
        DynamicArray<object> children = node.Children;
        while (index < children.Count)
        {
            SceneLayer layer = (SceneLayer)children[index];
            index++;
            if (layer.ComputeGroupBounds() != null)
            {
                // The first non-null result is taken as is; later ones are merged with Union.
                if (LocalBounds == null)
                {
                    LocalBounds = layer.ComputeGroupBounds();
                }
                else
                {
                    LocalBounds = Union(LocalBounds, layer.ComputeGroupBounds());
                }
            }
        }
    }

    public LayoutNode13 SetSource(LayoutNode13 source)
    {
        Source = source;
        if (source != null)
        {
            AccumulateBounds(source);
            // The parent's Bounds is used only when this node and its parent both have bounds;
            // otherwise Bounds is LocalBounds, possibly null.
            if (Parent != null && Parent.Bounds != null && LocalBounds != null)
            {
                Bounds = Intersect(LocalBounds, Parent.Bounds);
            }
            else
            {
                Bounds = LocalBounds;
            }
        }
        else
        {
            // With no parent either, Bounds keeps its previous value.
            LocalBounds = null;
            if (Parent != null)
            {
                Bounds = Parent.GetBounds();
            }
        }
        return source;
    }

    public LayoutNode13 GetSource()
    {
        return Source;
    }

    public ChainNode GetParent()
    {
        return Parent;
    }

    public LayoutBox2 GetLocalBounds()
    {
        return LocalBounds;
    }

    public LayoutBox2 GetBounds()
    {
        return Bounds;
    }

    public IDynamicObject GetChildren()
    {
        return Children;
    }

    /// <summary>
    /// Only the tail keeps the value; other nodes recurse through Current.
    /// </summary>
    public void Dispatch(object value)
    {
        if (IsTail)
        {
            StringOps.ahgp(StringOps.ahgk(Children, StringDecoder2.GetString(1580917443), 1247875546, new object[1] { value }));
            return;
        }
        Current.Dispatch(value);
    }

    /// <summary>
    /// Each level sets glyph.Style before forwarding, so Style ends as the tail node that takes the
    /// glyph.
    /// </summary>
    public void Attach(Glyph2 glyph)
    {
        if (IsTail)
        {
            glyph.Style = this;
            StringOps.ahgp(StringOps.ahgk(Children, StringDecoder2.GetString(1580917443), 1247875546, new object[1] { glyph }));
        }
        else
        {
            glyph.Style = Current;
            Current.Attach(glyph);
        }
    }

    /// <summary>
    /// On the tail, the new child gets this node as parent and IsTail is cleared so later calls go
    /// to it; otherwise the request travels down to the tail.
    /// </summary>
    public ChainNode AppendNode(LayoutNode13 source)
    {
        if (IsTail)
        {
            Current = new ChainNode(source, this);
            StringOps.ahgp(StringOps.ahgk(Children, StringDecoder2.GetString(1580917443), 1247875546, new object[1] { Current }));
            IsTail = false;
            return Current;
        }
        return Current.AppendNode(source);
    }

    /// <summary>
    /// Only this node's own child is marked; this node stays non-tail, so forwarded calls still
    /// reach Current, which now keeps them. Current must be set.
    /// </summary>
    public void ReleaseTail()
    {
        if (Current.GetParent() == this)
        {
            Current.IsTail = true;
        }
    }

    /// <summary>
    /// Returns a coordinate from the matched tokens: the last dmot when every child matched,
    /// otherwise the previous dmot last seen above a token's dmos. Example: equal tokens with
    /// (dmos, dmot) (0,5), (3,8), (10,12) give 12; if the third differs, 5, recorded when 3 lay
    /// below 5. An empty node gives 0.
    /// </summary>
    public double MatchPrefix(ChainNode other)
    {
        double result = 0.0;
        double last = 0.0;
        int matched = 0;
        int index = 0;
        IDynamicObject children = Children;
        while (index < (int)StringOps.ahgh(children, StringDecoder2.GetString(1580726757), 520590566, true))
        {
            object item = children[index];
            int position = index++;
            // Stops when the position is past the other node's child count or the StringOps.ahhc
            // test on the two items' resolved runtime types fails.
            if ((int)StringOps.ahgh(other.GetChildren(), StringDecoder2.GetString(1580726757), 520590566, true) < position || !StringOps.ahhc(TypeHelper.ResolveRuntimeType<object>(item), TypeHelper.ResolveRuntimeType<object>(other.GetChildren()[position])))
            {
                break;
            }
            if (item is TextToken)
            {
                TextToken token = (TextToken)item;
                // Recorded before the equivalence check, so the overlap counts even if this token
                // then fails to match.
                if (IsBeyond(last, token))
                {
                    result = last;
                }
                if (!token.IsEquivalentTo((TextToken)other.GetChildren()[position]))
                {
                    break;
                }
                last = token.dmot;
            }
            // The first nested chain at a shared position decides the result; children after it
            // are not compared.
            if (item is ChainNode)
            {
                ChainNode node = (ChainNode)item;
                ChainNode otherNode = (ChainNode)other.GetChildren()[position];
                return node.MatchPrefix(otherNode);
            }
            matched++;
        }
        if (matched == (int)StringOps.ahgh(Children, StringDecoder2.GetString(1580726757), 520590566, true))
        {
            return last;
        }
        return result;
    }

    /// <summary>
    /// Renders an opening fragment, the source's description when set, each child by type with
    /// nested chains recursed and other types skipped, then a closing fragment, each piece passed
    /// through TextEscaper.DescribeValue.
    /// </summary>
    public string BuildText()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringDecoder2.GetString(1579422098));
        if (GetSource() != null)
        {
            stringBuilder.Append(StringDecoder2.GetString(1579422140));
            stringBuilder.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1580667734), GetSource().Describe()), StringDecoder2.GetString(1580706464))));
            stringBuilder.Append(StringDecoder2.GetString(1579421775));
        }
        int index = 0;
        IDynamicObject children = Children;
        while (index < (int)StringOps.ahgh(children, StringDecoder2.GetString(1580726757), 520590566, true))
        {
            object item = children[index];
            index++;
            switch (item)
            {
                case TextToken token:
                    stringBuilder.Append(TextEscaper.DescribeValue(token.BuildSummary()));
                    break;
                case LayoutNode13 node:
                    stringBuilder.Append(TextEscaper.DescribeValue(node.Describe()));
                    break;
                case Glyph2 glyph:
                    stringBuilder.Append(TextEscaper.DescribeValue(FormatSegment(glyph)));
                    break;
                case ChainNode chainNode:
                    stringBuilder.Append(TextEscaper.DescribeValue(chainNode.BuildText()));
                    break;
            }
        }
        stringBuilder.Append(StringDecoder2.GetString(1579421785));
        return stringBuilder.ToString();
    }

    /// <summary>
    /// ScaleY of zero or more takes dmot for y, negative takes dmos; ScaleX likewise picks dmor or
    /// XMin. E.g. ScaleX -1 and ScaleY 2 give x = XMin and y = dmot.
    /// </summary>
    public string FormatSegment(Glyph2 glyph)
    {
        double x = 0.0;
        double y = 0.0;
        if (glyph.ScaleY >= 0.0)
        {
            y = glyph.dmot;
        }
        else
        {
            y = glyph.dmos;
        }
        if (glyph.ScaleX >= 0.0)
        {
            x = glyph.dmor;
        }
        else
        {
            x = glyph.XMin;
        }
        // Joins x, y, Text, ScaleX and ScaleY with one separator fragment between each pair,
        // inside opening and closing fragments.
        return StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579421797), TextUtilities.DoubleToText(x)), StringDecoder2.GetString(1580589739)), TextUtilities.DoubleToText(y)), StringDecoder2.GetString(1580589739)), glyph.Text), StringDecoder2.GetString(1580589739)), TextUtilities.DoubleToText(glyph.ScaleX)), StringDecoder2.GetString(1580589739)), TextUtilities.DoubleToText(glyph.ScaleY)), StringDecoder2.GetString(1579421812));
    }

    /// <summary>
    /// Dynamic setter: stores value into the field for memberId and returns it; unknown ids go to
    /// the base, and a value of the wrong type makes the cast throw.
    /// </summary>
    public override object __nded4f19be9a3bc56d01cb514(string memberName, int memberId, object value, bool flag)
    {
        switch (memberId)
        {
            default:
                return base.__nded4f19be9a3bc56d01cb514(memberName, memberId, value, flag);
            // This id sets Source without the bounds recomputation that id 748395248 runs through
            // SetSource.
            case 1103261392:
                Source = (LayoutNode13)value;
                return value;
            case 1836975402:
                Parent = (ChainNode)value;
                return value;
            case 1398544401:
                Bounds = (LayoutBox2)value;
                return value;
            case 1834019647:
                LocalBounds = (LayoutBox2)value;
                return value;
            case 944905160:
                IsTail = StringOps.ahhg(value);
                return value;
            case 1113214830:
                Current = (ChainNode)value;
                return value;
            case 63190583:
                Children = (IDynamicObject)value;
                return value;
            case 748395248:
                SetSource((LayoutNode13)value);
                return value;
        }
    }

    /// <summary>
    /// Dynamic getter: field ids return current values, method ids a TargetMethodBinding carrying
    /// the same id, which Invoke dispatches on.
    /// </summary>
    public override object GetFlags(string memberName, int memberId, bool IsArray, bool IsPublic, bool IsArrayInternal)
    {
        switch (memberId)
        {
            case 63190583:
                return Children;
            case 132041511:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421718), 132041511);
            case 311404128:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421945), 311404128);
            case 312076563:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421872), 312076563);
            case 337445660:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422093), 337445660);
            case 535480769:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421703), 535480769);
            case 571636042:
                return GetParent();
            case 918963578:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421913), 918963578);
            case 974075528:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421834), 974075528);
            case 743855737:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422531), 743855737);
            case 944905160:
                return IsTail;
            case 834244593:
                return GetBounds();
            case 893467423:
                return GetLocalBounds();
            case 748395248:
                return GetSource();
            case 2015666963:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421730), 2015666963);
            case 1537251059:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421746), 1537251059);
            case 1843321499:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421934), 1843321499);
            case 1001473654:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421864), 1001473654);
            case 1521725421:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422544), 1521725421);
            case 1979296106:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422561), 1979296106);
            case 983511805:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422473), 983511805);
            case 1329050831:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422489), 1329050831);
            case 1103261392:
                return Source;
            case 1836975402:
                return Parent;
            case 1398544401:
                return Bounds;
            case 1834019647:
                return LocalBounds;
            case 1113214830:
                return Current;
            case 1568010839:
                return GetChildren();
            default:
                return base.GetFlags(memberName, memberId, IsArray, IsPublic, IsArrayInternal);
        }
    }

    /// <summary>
    /// Arguments are cast from CallArgs in order; methods with no result return null, and unknown
    /// ids go to the base.
    /// </summary>
    public override object Invoke(string CallName, int callId, object[] CallArgs)
    {
        switch (callId)
        {
            case 132041511:
                return MatchPrefix((ChainNode)CallArgs[0]);
            case 311404128:
                return GetChildren();
            case 337445660:
                return BuildText();
            case 312076563:
                return GetParent();
            case 535480769:
                return FormatSegment((Glyph2)CallArgs[0]);
            case 918963578:
                Attach((Glyph2)CallArgs[0]);
                return null;
            case 974075528:
                return GetBounds();
            case 743855737:
                return GetSource();
            case 2015666963:
                ReleaseTail();
                return null;
            case 1537251059:
                return AppendNode((LayoutNode13)CallArgs[0]);
            case 1843321499:
                Dispatch(CallArgs[0]);
                return null;
            case 1001473654:
                return GetLocalBounds();
            case 1521725421:
                return SetSource((LayoutNode13)CallArgs[0]);
            case 1979296106:
                AccumulateBounds((LayoutNode13)CallArgs[0]);
                return null;
            case 983511805:
                return Union((LayoutBox2)CallArgs[0], (LayoutBox2)CallArgs[1]);
            case 1329050831:
                return Intersect((LayoutBox2)CallArgs[0], (LayoutBox2)CallArgs[1]);
            default:
                return base.Invoke(CallName, callId, CallArgs);
        }
    }

    /// <summary>
    /// Adds twelve decoded member names before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> fields)
    {
        fields.Add(StringDecoder2.GetString(1580726051));
        fields.Add(StringDecoder2.GetString(1580690723));
        fields.Add(StringDecoder2.GetString(1579422505));
        fields.Add(StringDecoder2.GetString(1579422515));
        fields.Add(StringDecoder2.GetString(1579422687));
        fields.Add(StringDecoder2.GetString(1579422698));
        fields.Add(StringDecoder2.GetString(1580462044));
        fields.Add(StringDecoder2.GetString(1579422706));
        fields.Add(StringDecoder2.GetString(1579422612));
        fields.Add(StringDecoder2.GetString(1580238755));
        fields.Add(StringDecoder2.GetString(1580231945));
        fields.Add(StringDecoder2.GetString(1579579511));
        base.SetHandler(fields);
    }
}
