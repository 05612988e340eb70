/*
 * Builds a block anchored at a PathRecorder's origin and fills it by walking a tree of items.
 * Qualifying tokens become SegmentNode entries in Objects, NodeState2 items go to Markers,
 * ChangeEvent items go to Notes, and nested TreeNode6 nodes are walked recursively. The
 * constructor delegates to Initialize, which must create the Objects, Markers and Notes lists
 * before CollectObjects runs, because the walk adds straight into them. The class also answers
 * numeric-key lookups through SetField, GetField, GetNumberField and InvokeMethod, handling its
 * own keys and passing any other key to the base class.
 */
using System;

internal sealed class BlockNode : Dimensions3
{
    public static int InitialCapacity = 90;

    public static int InitialLimit = 90;

    public PageCache Source;

    public ElementList3<object> Listeners;

    public bool IsEnabled;

    public LayoutSegment Tracker;

    public ElementList3<object> Queue;

    public ElementList3<object> Markers;

    public ElementList3<object> Overlays;

    public ElementList3<object> Notes;

    public bool IsReady;

    public bool IsComplete;

    public ColorSpec State;

    public RangeNode3 Header;

    public RangeNode3 Range;

    public bool IsLocked2;

    public bool IsSilent2;

    public ElementList3<object> Objects;

    public int Depth;

    public BlockNode(PathRecorder a, int b, PageCache c)
        : base(default(BaseArgs))
    {
        Initialize(this, a, b, c);
    }

    /// <summary>
    /// Sets every edge and the Weight/Offset pair from the recorder's origin, so the block starts
    /// as a zero-size box at that point: for origin (12, 30), Left and Right become 12 and Top and
    /// Bottom become 30. Range starts with Left at 0, so it spans horizontally from 0 to OriginX.
    /// </summary>
    protected static void Initialize(BlockNode a, PathRecorder b, int c, PageCache d)
    {
        // Defaults are applied first so that the assignments below take precedence over them.
        ApplyDefaults(a);
        a.Tracker = new LayoutSegment(a);
        a.Depth = c;
        a.Weight = b.OriginX;
        a.Offset = b.OriginY;
        a.SetTop(b.OriginY);
        a.SetBottom(b.OriginY);
        a.SetLeft(b.OriginX);
        a.SetRight(b.OriginX);
        a.Source = d;
        a.Queue = new ElementList3<object>();
        a.Overlays = new ElementList3<object>();
        a.Header = new RangeNode3();
        a.Range = new RangeNode3();
        a.Range.Left = 0.0;
        a.Range.Bottom = b.OriginY;
        a.Range.Right = b.OriginX;
        a.Range.Top = b.OriginY;
        a.Objects = new ElementList3<object>();
        a.Markers = new ElementList3<object>();
        a.Notes = new ElementList3<object>();
        // Runs only after Objects, Markers and Notes exist, since the walk adds to them; Listeners
        // is created afterwards and the walk never touches it.
        a.CollectObjects(b.GetItems(), b);
        a.Listeners = new ElementList3<object>();
        a.IsReady = false;
        a.State = null;
        a.IsEnabled = true;
        a.IsComplete = false;
    }

    /// <summary>
    /// True only when the range lies strictly before the origin on both axes. With origin (10, 20),
    /// Right 9 and Bottom 19 pass, while Right 10 fails because equality is excluded.
    /// </summary>
    public static bool IsInRange(RangeNode3 a, PathRecorder b)
    {
        if (!(a.Right < b.OriginX) || !(a.Bottom < b.OriginY))
        {
            return false;
        }

        return true;
    }

    public ElementList3<object> GetObjects()
    {
        BlockNode a = this;
        return a.Objects;
    }

    /// <summary>
    /// Returns the value it stores so that InvokeMethod can hand it back as the call result.
    /// </summary>
    public bool SetLocked(bool a)
    {
        IsLocked2 = a;
        return a;
    }

    public bool IsLocked()
    {
        BlockNode a = this;
        return a.IsLocked2;
    }

    public bool SetSilent(bool a)
    {
        IsSilent2 = a;
        return a;
    }

    public bool IsSilent()
    {
        BlockNode a = this;
        return a.IsSilent2;
    }

    public int GetDepth()
    {
        BlockNode a = this;
        return a.Depth;
    }

    /// <summary>
    /// True only for tokens longer than 20 characters whose every character equals the looked-up
    /// value. A token of 20 characters or fewer is always rejected, even if uniform, and the first
    /// mismatch stops the scan.
    /// </summary>
    public bool AllSameKind(Token3 a)
    {
        if (a.GetLength() > 20)
        {
            for (int i = 0; i < a.GetLength(); i++)
            {
                if (a.GetCharAt(i) != StringTable5.Lookup(-844751033))
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Copies the anchors and edges of the box into a new note. Left and Right are taken from the
    /// box's own left and right edges.
    /// </summary>
    public void AddCopy(BoundingBox3 a, LayoutSegment b, BoundedItem c)
    {
        ChangeEvent changeEvent = new ChangeEvent((ByteBuffer5)null, (string)null, true, c);
        changeEvent.Source = a.Source;
        changeEvent.LeftAnchor = a.LeftAnchor;
        changeEvent.TopAnchor = a.TopAnchor;
        changeEvent.BottomAnchor = a.BottomAnchor;
        changeEvent.RightAnchor = a.RightAnchor;
        changeEvent.Top = a.Top;
        changeEvent.Bottom = a.Bottom;
        changeEvent.Left = a.Left;
        changeEvent.Right = a.Right;
        // The copy goes to Notes, the same list that CollectObjects fills with ChangeEvent items
        // found in the tree.
        Notes.Add(changeEvent);
    }

    public void AddObject(SegmentNode a)
    {
        BlockNode block = this;
        block.Objects.Add(a);
    }

    /// <summary>
    /// b is a position in Objects, and Insert shifts later entries up by one.
    /// </summary>
    public void InsertObject(SegmentNode a, int b)
    {
        BlockNode block = this;
        block.Objects.Insert(b, a);
    }

    public void RegisterListener(object a)
    {
        BlockNode block = this;
        block.Listeners.Add(a);
    }

    /// <summary>
    /// Walks a's children by index up to a count read through ValueConverter2 and sorts each child
    /// by its runtime type; children of any other type are skipped. The tests run in the order
    /// shown and the first match wins, so a Token3 is never tested as a TreeNode6.
    /// </summary>
    public void CollectObjects(TreeNode6 a, PathRecorder b)
    {
        IAttributeMap2 children = a.GetChildren();
        for (int i = 0; i < (int)ValueConverter2.GetNumber((object)children, StringTable5.Lookup(-844736312), 520590566, true); i++)
        {
            object obj = children[i];
            if (obj is Token3)
            {
                // A token is kept only if a looked-up flag on it is false, it is not a long
                // uniform run, and, viewed as a RangeNode3, it lies before the recorder's origin.
                // The checks short-circuit left to right.
                if (!ValueConverter2.ToBoolean(ValueConverter2.GetValue(obj, StringTable5.Lookup(-843737587), 1504773667, true)) && !AllSameKind((Token3)obj) && IsInRange((RangeNode3)obj, b))
                {
                    Objects.Add(new SegmentNode((Token3)obj, (ChangeEvent)null));
                }
            }
            else if (obj is NodeState2)
            {
                Markers.Add(obj);
            }
            else if (obj is ChangeEvent)
            {
                Notes.Add(obj);
            }
            else if (obj is TreeNode6)
            {
                // Nested nodes are flattened: their qualifying children land in this block's
                // lists, checked against the same recorder b, so tree depth is not preserved.
                CollectObjects((TreeNode6)obj, b);
            }
        }
    }

    /// <summary>
    /// The settings flag forces true. Otherwise the block overflows when Range.Bottom lies more
    /// than five base sizes past its own bottom. With BaseSize 10, Range.Bottom 100 and GetBottom()
    /// 40, the gap of 60 exceeds 50 and the result is true; a gap of exactly 50 gives false.
    /// </summary>
    public bool ExceedsRange()
    {
        BlockNode block = this;
        if (block.Source.Settings.AlwaysOverflow)
        {
            return true;
        }
        return block.Range.Bottom - block.GetBottom() > 5.0 * ExtentGroup.BaseSize;
    }

    /// <summary>
    /// Handles only the Depth key. The double is truncated to int (2.9 stores 2), while the
    /// untruncated value is returned; SetField also accepts the same key.
    /// </summary>
    public override double SetNumberField(string a, int b, double c, bool d)
    {
        if (b == 561678025)
        {
            Depth = (int)c;
            return c;
        }

        return base.SetNumberField(a, b, c, d);
    }

    /// <summary>
    /// Dispatches on the numeric key b and returns the incoming value c. List-valued keys are
    /// unwrapped from an IAttributeMap2, and a value of the wrong runtime type makes the cast
    /// throw. Unknown keys go to the base class.
    /// </summary>
    public override object SetField(string a, int b, object c, bool d)
    {
        switch (b)
        {
            case 35220806:
                Header = (RangeNode3)c;
                return c;
            case 137317855:
                Listeners = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                return c;
            case 137569845:
                Overlays = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                return c;
            case 222330501:
                Source = (PageCache)c;
                return c;
            case 223158986:
                Tracker = (LayoutSegment)c;
                return c;
            case 305396528:
                IsReady = ValueConverter2.ToBoolean(c);
                return c;
            // Two keys reach each of the silent and locked flags. This key and 1786004422 go
            // through SetSilent and SetLocked, while 1695797088 and 488840166 write the backing
            // fields directly, and the stored result is the same either way.
            case 430457728:
                SetSilent(ValueConverter2.ToBoolean(c));
                return c;
            case 475897319:
                Queue = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                return c;
            case 488741626:
                Range = (RangeNode3)c;
                return c;
            case 561678025:
                Depth = ValueConverter2.ToInt32(c);
                return c;
            case 2060351139:
                Objects = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                return c;
            case 1695797088:
                IsSilent2 = ValueConverter2.ToBoolean(c);
                return c;
            case 488840166:
                IsLocked2 = ValueConverter2.ToBoolean(c);
                return c;
            case 1842566773:
                State = (ColorSpec)c;
                return c;
            case 1527758011:
                IsComplete = ValueConverter2.ToBoolean(c);
                return c;
            case 1786004422:
                SetLocked(ValueConverter2.ToBoolean(c));
                return c;
            case 858178776:
                Notes = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                return c;
            case 1350859534:
                Markers = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                return c;
            case 2135855289:
                IsEnabled = ValueConverter2.ToBoolean(c);
                return c;
            default:
                return base.SetField(a, b, c, d);
        }
    }

    /// <summary>
    /// Field keys return current values, with booleans and Depth boxed. Each key that InvokeMethod
    /// handles instead returns a new PropertyAccessor bound to this block, carrying that key and a
    /// looked-up name. Keys 480335491 and 1443822313 are read-only views through GetObjects and
    /// GetDepth, with no SetField counterpart.
    /// </summary>
    public override object GetField(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
            case 35220806:
                return Header;
            case 137317855:
                return Listeners;
            case 137569845:
                return Overlays;
            case 142925430:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731876), 142925430);
            case 170898249:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731936), 170898249);
            case 222330501:
                return Source;
            case 223158986:
                return Tracker;
            case 229462461:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731905), 229462461);
            case 305396528:
                return IsReady;
            case 430457728:
                return IsSilent();
            case 475897319:
                return Queue;
            case 480335491:
                return GetObjects();
            case 488741626:
                return Range;
            case 488840166:
                return IsLocked2;
            case 561678025:
                return Depth;
            case 850958123:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731897), 850958123);
            case 858178776:
                return Notes;
            case 904558192:
                return new PropertyAccessor(this, StringTable5.Lookup(-843734114), 904558192);
            case 1835893662:
                return new PropertyAccessor(this, StringTable5.Lookup(-843734104), 1835893662);
            case 1756383582:
                return new PropertyAccessor(this, StringTable5.Lookup(-843740523), 1756383582);
            case 1158234871:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731853), 1158234871);
            case 1696193790:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731954), 1696193790);
            case 1184262834:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731951), 1184262834);
            case 1886299101:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731762), 1886299101);
            case 2061216489:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731748), 2061216489);
            case 1577396826:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731734), 1577396826);
            case 2060351139:
                return Objects;
            case 1695797088:
                return IsSilent2;
            case 1842566773:
                return State;
            case 1527758011:
                return IsComplete;
            case 1786004422:
                return IsLocked();
            case 1443822313:
                return GetDepth();
            case 1350859534:
                return Markers;
            case 2135855289:
                return IsEnabled;
            default:
                return base.GetField(a, b, c, d, e);
        }
    }

    /// <summary>
    /// Both the Depth field key and the GetDepth key return the same integer as a double.
    /// </summary>
    public override double GetNumberField(string a, int b, bool c, bool d)
    {
        switch (b)
        {
            case 561678025:
                return Depth;
            case 1443822313:
                return GetDepth();
            default:
                return base.GetNumberField(a, b, c, d);
        }
    }

    /// <summary>
    /// Arguments are read from c by position and then cast or converted, so an array that is too
    /// short throws IndexOutOfRangeException. Void members break out of the switch and the call
    /// returns null; members with results return them boxed.
    /// </summary>
    public override object InvokeMethod(string a, int b, object[] c)
    {
        switch (b)
        {
            case 142925430:
                InsertObject((SegmentNode)c[0], ValueConverter2.ToInt32(c[1]));
                break;
            case 170898249:
                return IsSilent();
            case 229462461:
                return SetSilent(ValueConverter2.ToBoolean(c[0]));
            case 850958123:
                RegisterListener(c[0]);
                break;
            case 904558192:
                return ExceedsRange();
            case 1158234871:
                AddCopy((BoundingBox3)c[0], (LayoutSegment)c[1], (BoundedItem)c[2]);
                break;
            case 1835893662:
                CollectObjects((TreeNode6)c[0], (PathRecorder)c[1]);
                break;
            case 1756383582:
                AddObject((SegmentNode)c[0]);
                break;
            case 1696193790:
                return AllSameKind((Token3)c[0]);
            case 1184262834:
                return GetDepth();
            case 1886299101:
                return IsLocked();
            case 2061216489:
                return SetLocked(ValueConverter2.ToBoolean(c[0]));
            case 1577396826:
                return GetObjects();
            default:
                return base.InvokeMethod(a, b, c);
        }

        return null;
    }

    /// <summary>
    /// Adds 21 looked-up property names ahead of the names listed by the base class.
    /// </summary>
    public override void ListProperties(ElementList3<string> a)
    {
        a.Add(StringTable5.Lookup(-844951495));
        a.Add(StringTable5.Lookup(-843731834));
        a.Add(StringTable5.Lookup(-843731818));
        a.Add(StringTable5.Lookup(-843731815));
        a.Add(StringTable5.Lookup(-843731797));
        a.Add(StringTable5.Lookup(-843731780));
        a.Add(StringTable5.Lookup(-845046378));
        a.Add(StringTable5.Lookup(-843731638));
        a.Add(StringTable5.Lookup(-843731621));
        a.Add(StringTable5.Lookup(-843731596));
        a.Add(StringTable5.Lookup(-843731705));
        a.Add(StringTable5.Lookup(-844929189));
        a.Add(StringTable5.Lookup(-844465053));
        a.Add(StringTable5.Lookup(-844363873));
        a.Add(StringTable5.Lookup(-843731703));
        a.Add(StringTable5.Lookup(-843731683));
        a.Add(StringTable5.Lookup(-844173422));
        a.Add(StringTable5.Lookup(-843731672));
        a.Add(StringTable5.Lookup(-844729333));
        a.Add(StringTable5.Lookup(-843731517));
        a.Add(StringTable5.Lookup(-843734073));
        base.ListProperties(a);
    }
}
