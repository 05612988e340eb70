/*
 * Holds an axis-aligned box inherited from LayoutBox2 (XMin/XMax, YMin/YMax, centres,
 * Width/Height) and compares it with other boxes. It also keeps two adjacency lists (Children,
 * Neighbors) and a CounterSet. Static helpers measure the overlap of two numeric ranges. The
 * instance methods apply the same min-minus-max arithmetic to the Y fields (the Width, Start and
 * End methods) or to the X fields (the Height, Top and Bottom methods). LinkHorizontally and
 * LinkVertically record two-way links and increment counters on both nodes. The overridden
 * GetFlags, GetObjectWithFlag, GetDoubleWithFlag, GetNumberWithFlags and Invoke methods route an
 * integer key to a field or method, and pass unknown keys on to the base class.
 */
using System;

internal class IntervalNode : LayoutBox2
{
    /// <summary>
    /// Shared by every instance: AreNearlyEqual passes it to PixelMath.AreApproximatelyEqual, so
    /// changing it changes the result of all six HasSame comparisons at once. The static
    /// constructor sets it to 0.032.
    /// </summary>
    public static double Epsilon;
    public object PrimaryValue;
    
    /// <summary>
    /// Counterpart of PrimaryValue with its own key, handled the same way by the same four
    /// accessors.
    /// </summary>
    public object SecondaryValue;
    
    /// <summary>
    /// Assigned only through GetObjectWithFlag, with a direct cast, and returned by GetFlags; no
    /// method in this class reads it otherwise.
    /// </summary>
    public ChartNode Chart;
    
    /// <summary>
    /// Typed as object, but FindCoveringChildren casts every element to IntervalNode, so any other
    /// element type throws InvalidCastException there. Filled by AddChild and, in both directions,
    /// by LinkHorizontally.
    /// </summary>
    public DynamicArray<object> Children;
    
    /// <summary>
    /// Filled by AddNeighbor and, in both directions, by LinkVertically; this class never reads its
    /// elements itself.
    /// </summary>
    public DynamicArray<object> Neighbors;
    
    /// <summary>
    /// Per-node counters (Eta, Theta, Zeta, Alpha, Beta) that the two Link methods increment on
    /// both nodes involved.
    /// </summary>
    public CounterSet Counters;
    
    /// <summary>
    /// Integer threshold, 1 after construction. OverlapsOuterSpan, OverlapsInnerSpan and
    /// IsSeparatedFrom all require a result strictly greater than it, so an overlap exactly equal
    /// to Tolerance counts as false.
    /// </summary>
    public int Tolerance;
    
    static IntervalNode()
    {
        Epsilon = 0.032;
    }
    
    /// <summary>
    /// The base receives a default Handle3. InitializeNode then sets Tolerance, resets the base
    /// fields and creates the collections.
    /// </summary>
    public IntervalNode() : 
            base(default(Handle3))
    {
        IntervalNode _ = this;
        InitializeNode(_);
    }
    
    /// <summary>
    /// Creates the collections last, so AddChild, AddNeighbor and the Link methods can be used as
    /// soon as the constructor returns.
    /// </summary>
    protected static void InitializeNode(IntervalNode a)
    {
        a.Tolerance = 1;
        LayoutBox2.ResetFields(a);
        a.InitializeCollections();
    }
    
    /// <summary>
    /// Treats [a,b] and [c,d] as ranges and returns true when min(b,d) − max(a,c) is strictly
    /// positive. Example: 0..10 and 5..20 gives 10 − 5 = 5, so true. Ranges that only touch, such
    /// as 0..10 and 10..20, give 0 and return false.
    /// </summary>
    public static bool OverlapsRange(double a, double b, double c, double d)
    {
        double e = ((double)(b));
        double f = ((double)(d));
        double g = Math.Min(((double)(e)), ((double)(f)));
        double h = ((double)(a));
        double i = ((double)(c));
        double j = Math.Max(((double)(h)), ((double)(i)));
        double k = ((double)(g)) - ((double)(j));
        bool l = ((double)(k)) > 0;
        return l;
    }
    
    /// <summary>
    /// Divides OverlapAmount(a,b,c,d) by the smaller of (a − b) and (c − d) and scales by 100, so a
    /// and c act as the upper ends and b and d as the lower ends. Example: a=10, b=0, c=15, d=5
    /// gives overlap min(10,15) − max(0,5) = 5, lengths 10 and 10, result 50. A zero length gives a
    /// double infinity or NaN, not an exception.
    /// </summary>
    public static double OverlapPercent(double a, double b, double c, double d)
    {
        double e = ((double)(a));
        double f = ((double)(b));
        double g = ((double)(c));
        double h = ((double)(d));
        double i = ((double)(OverlapAmount(((double)(e)), ((double)(f)), ((double)(g)), ((double)(h)))));
        double j = ((double)(a));
        double k = ((double)(b));
        double l = ((double)(((double)(j)) - ((double)(k))));
        double m = ((double)(c));
        double n = ((double)(d));
        double o = ((double)(((double)(m)) - ((double)(n))));
        double p = Math.Min(((double)(l)), ((double)(o)));
        double q = ((double)(i)) / ((double)(p));
        double r = ((double)(q)) * ((double)100);
        return r;
    }
    
    /// <summary>
    /// Computes min(a,c) − max(b,d), so its argument order differs from OverlapsRange: here the
    /// first and third arguments are the ends. A negative result is the size of the gap between the
    /// ranges. Example: 10,0,15,5 gives 10 − 5 = 5.
    /// </summary>
    public static double OverlapAmount(double a, double b, double c, double d)
    {
        double e = ((double)(a));
        double f = ((double)(c));
        double g = Math.Min(((double)(e)), ((double)(f)));
        double h = ((double)(b));
        double i = ((double)(d));
        double j = Math.Max(((double)(h)), ((double)(i)));
        double k = ((double)(g)) - ((double)(j));
        return k;
    }
    
    /// <summary>
    /// Comparison used by every HasSame method; the shared Epsilon goes in as an OptionalValue
    /// whose second argument is true.
    /// </summary>
    public static bool AreNearlyEqual(double a, double b)
    {
        double c = ((double)(a));
        double d = ((double)(b));
        bool _ = PixelMath.AreApproximatelyEqual(((double)(c)), ((double)(d)), new OptionalValue<double>(Epsilon, true));
        return _;
    }
    
    /// <summary>
    /// Virtual, and FindCoveringChildren reads the list through it, so an override changes which
    /// nodes are searched.
    /// </summary>
    public virtual DynamicArray<object> GetChildren()
    {
        IntervalNode a = this;
        DynamicArray<object> b = a.Children;
        return b;
    }
    
    /// <summary>
    /// Empty here; Invoke can call it by key, and subclasses may override it.
    /// </summary>
    public virtual void Reset()
    {
    }
    
    /// <summary>
    /// Replaces the whole list and returns the same argument. GetObjectWithFlag and Invoke also
    /// call it when resolving a dynamic object.
    /// </summary>
    public virtual DynamicArray<object> SetChildren(DynamicArray<object> a)
    {
        DynamicArray<object> a1 = a;
        Children = a1;
        return a1;
    }
    
    public virtual DynamicArray<object> GetNeighbors()
    {
        IntervalNode a = this;
        DynamicArray<object> b = a.Neighbors;
        return b;
    }
    
    /// <summary>
    /// Collects the children whose Y range contains [a,b] inclusively: YMin &lt;= a and YMax &gt;=
    /// b. Example: a child with YMin 0 and YMax 10 matches a=2, b=8, but not a=−1. The result keeps
    /// child order and is empty when there are no children. The index is advanced before the test,
    /// so every child is visited once.
    /// </summary>
    public virtual DynamicArray<object> FindCoveringChildren(double a, double b)
    {
        DynamicArray<object> c = new DynamicArray<object>();
        int d = 0;
        DynamicArray<object> e = GetChildren();
        while (d < e.Count)
        {
            IntervalNode f = ((IntervalNode)(e[d]));
            d++;
            double g = ((double)(f.YMin));
            double h = ((double)(a));
            double i = ((double)(f.YMax));
            double j = ((double)(b));
            if (((double)(g)) <= ((double)(h)) && ((double)(i)) >= ((double)(j)))
            {
                c.Add(f);
            }
        }
        return c;
    }
    
    /// <summary>
    /// Returns true only when this box's CenterX is strictly above a.XMax and strictly below
    /// a.XMin, and its CenterY is strictly below a.YMin and strictly above a.YMax. The Y tests run
    /// only after both X tests pass.
    /// </summary>
    public virtual bool OverlapsInterval(LayoutBox2 a)
    {
        IntervalNode a1 = this;
        LayoutBox2 a2 = a;
        double a3 = ((double)(a1.CenterX()));
        double a4 = ((double)(a2.XMax));
        if ((((a3 > a4)) && (((double)(this.CenterX())) < ((double)(a.XMin)))))
        {
            double a5 = ((double)(this.CenterY()));
            double a6 = ((double)(a.YMin));
            if ((((a5 < a6)) && (((double)(this.CenterY())) > ((double)(a.YMax)))))
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// One-way link: only this node's Children grows. The index returned by Add is discarded, and
    /// duplicates are not checked.
    /// </summary>
    public virtual void AddChild(IntervalNode a)
    {
        IntervalNode a1 = this;
        DynamicArray<object> a2 = a1.Children;
        IntervalNode a3 = a;
        int a4 = a2.Add(((object)(a3)));
    }
    
    /// <summary>
    /// One-way and unchecked, like AddChild; LinkVertically calls it in both directions.
    /// </summary>
    public virtual void AddNeighbor(IntervalNode a)
    {
        IntervalNode a1 = this;
        DynamicArray<object> a2 = a1.Neighbors;
        IntervalNode a3 = a;
        int a4 = a2.Add(((object)(a3)));
    }
    
    /// <summary>
    /// The first call creates RankComparer.Instance and stores it; later calls reuse it. That
    /// comparer is passed to ForEach over Children.
    /// </summary>
    public virtual void AcceptLeftVisitor()
    {
        DynamicArray<object> a = Children;
        RankComparer a1;
        if (RankComparer.Instance == null)
        {
            RankComparer _ = new RankComparer();
            RankComparer __ = _;
            RankComparer.Instance = __;
            a1 = _;
        }
        else
        {
            a1 = RankComparer.Instance;
        }
        a.ForEach(a1);
    }
    
    /// <summary>
    /// Same lazy sharing as AcceptLeftVisitor, but with OrderComparer.Instance.
    /// </summary>
    public virtual void AcceptRightVisitor()
    {
        DynamicArray<object> a = Children;
        OrderComparer a1;
        if (OrderComparer.Instance == null)
        {
            OrderComparer _ = new OrderComparer();
            OrderComparer __ = _;
            OrderComparer.Instance = __;
            a1 = _;
        }
        else
        {
            a1 = OrderComparer.Instance;
        }
        a.ForEach(a1);
    }
    
    /// <summary>
    /// Virtual accessor. LinkVertically uses it for the other node's Zeta counter, so an override
    /// on that node changes which CounterSet is updated.
    /// </summary>
    public virtual CounterSet GetCountIndex()
    {
        IntervalNode a = this;
        CounterSet b = a.Counters;
        return b;
    }
    
    /// <summary>
    /// X-axis test: min(XMin, b) − max(XMax, a) must exceed Tolerance. Example: XMin 20, XMax 5, a
    /// 8, b 30 gives 20 − 8 = 12, which is above the default 1, so true. When the catch runs, the
    /// exception is stored in ExceptionTrace.CurrentException and wrapped. A wrapped error that is
    /// a string yields false; any other error is rethrown with throw, which keeps the original
    /// stack.
    /// </summary>
    public virtual bool OverlapsOuterSpan(double a, double b)
    {
        try
        {
            double a1 = ((double)(XMin));
            double a2 = ((double)(b));
            double a3 = ((double)(Math.Min(((double)(a1)), ((double)(a2)))));
            double a4 = ((double)(XMax));
            double a5 = ((double)(a));
            double a6 = ((double)(a3)) - ((double)(Math.Max(((double)(a4)), ((double)(a5)))));
            int a7 = ((int)(Tolerance));
            bool a8 = ((double)(a6)) > ((double)(a7));
            if (a8)
            {
                bool a9 = true;
                return a9;
            }
        }
        catch (Exception a10)
        {
            ExceptionTrace.CurrentException = a10;
            object ex1 = WrappedException.Wrap(a10).GetWrappedError();
            if ((ex1 is string))
            {
                return false;
            }
            else
            {
                throw;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Same as OverlapsOuterSpan but on YMin/YMax: min(YMin, b) − max(YMax, a) &gt; Tolerance, with
    /// the same catch handling.
    /// </summary>
    public virtual bool OverlapsInnerSpan(double a, double b)
    {
        try
        {
            double a1 = ((double)(YMin));
            double a2 = ((double)(b));
            double a3 = ((double)(Math.Min(((double)(a1)), ((double)(a2)))));
            double a4 = ((double)(YMax));
            double a5 = ((double)(a));
            double a6 = ((double)(a3)) - ((double)(Math.Max(((double)(a4)), ((double)(a5)))));
            int a7 = ((int)(Tolerance));
            bool a8 = ((double)(a6)) > ((double)(a7));
            if (a8)
            {
                bool a9 = true;
                return a9;
            }
        }
        catch (Exception a10)
        {
            ExceptionTrace.CurrentException = a10;
            object ex1 = WrappedException.Wrap(a10).GetWrappedError();
            if ((ex1 is string))
            {
                return false;
            }
            else
            {
                throw;
            }
        }
        return false;
    }
    
    /// <summary>
    /// True when OverlapWidth is strictly positive. Unlike OverlapsInnerSpan, it does not use
    /// Tolerance.
    /// </summary>
    public virtual bool OverlapsNode(IntervalNode a)
    {
        IntervalNode a1 = this;
        IntervalNode a2 = a;
        double a3 = ((double)(a1.OverlapWidth(a2)));
        int a4 = ((int)(0));
        bool a5 = ((double)(a3)) > ((double)(a4));
        if (a5)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// OverlapWidth divided by the smaller of the two Height() values, times 100. Example: an
    /// overlap of 5 with a smaller Height of 10 gives 50. A zero height gives infinity or NaN.
    /// </summary>
    public virtual double OverlapPercentage(LayoutBox2 a)
    {
        IntervalNode a1 = this;
        LayoutBox2 a2 = a;
        double a3 = ((double)(a1.OverlapWidth(a2)));
        double a4 = ((double)(this.Height()));
        double a5 = ((double)(a.Height()));
        double a6 = ((double)(a3)) / ((double)(((double)(Math.Min(((double)(a4)), ((double)(a5)))))));
        double a7 = ((double)(a6)) * ((double)100);
        return a7;
    }
    
    /// <summary>
    /// Computes min(YMin, a.YMin) − max(YMax, a.YMax) on the Y fields. Example: YMin 10, YMax 0
    /// against YMin 15, YMax 5 gives 10 − 5 = 5. OverlapsNode and OverlapPercentage build on it.
    /// </summary>
    public virtual double OverlapWidth(LayoutBox2 a)
    {
        IntervalNode a1 = this;
        LayoutBox2 a2 = a;
        double a3 = ((double)(a1.YMin));
        double a4 = ((double)(a2.YMin));
        double a5 = Math.Min(((double)(a3)), ((double)(a4)));
        double a6 = ((double)(a1.YMax));
        double a7 = ((double)(a2.YMax));
        double a8 = ((double)(a5)) - ((double)(Math.Max(((double)(a6)), ((double)(a7)))));
        return a8;
    }
    
    /// <summary>
    /// Same formula as OverlapWidth, but it takes an IntervalNode; Invoke reaches it under its own
    /// key.
    /// </summary>
    public virtual double NodeOverlapWidth(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(a1.YMin));
        double a3 = ((double)(a.YMin));
        double a4 = Math.Min(((double)(a2)), ((double)(a3)));
        double a5 = ((double)(a1.YMax));
        double a6 = ((double)(a.YMax));
        double a7 = ((double)(a4)) - ((double)(Math.Max(((double)(a5)), ((double)(a6)))));
        return a7;
    }
    
    /// <summary>
    /// Covers both boxes on Y: max(YMax) − min(YMin). Example: YMax 10 and 15 with YMin 0 and 5
    /// gives 15 − 0 = 15.
    /// </summary>
    public virtual double CombinedSpanEnd(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(a1.YMax));
        double a3 = ((double)(a.YMax));
        double a4 = Math.Max(((double)(a2)), ((double)(a3)));
        double a5 = ((double)(a1.YMin));
        double a6 = ((double)(a.YMin));
        double a7 = ((double)(a4)) - ((double)(Math.Min(((double)(a5)), ((double)(a6)))));
        return a7;
    }
    
    /// <summary>
    /// Returns the distance between a and b whatever their order, without reading the instance.
    /// Example: 3 and 8, or 8 and 3, both give 5.
    /// </summary>
    public virtual double Spread(double a, double b)
    {
        double a1 = ((double)(((double)(a))));
        double a2 = ((double)(b));
        double a3 = ((double)(Math.Max(((double)(a1)), ((double)(a2)))));
        double a4 = ((double)(a));
        double a5 = ((double)(b));
        double a6 = ((double)(a3)) - ((double)(Math.Min(((double)(a4)), ((double)(a5)))));
        return a6;
    }
    
    /// <summary>
    /// Returns b only when a &gt; b. Equal values return a, and if either value is NaN the
    /// comparison is false, so a is returned.
    /// </summary>
    public virtual double SmallerOf(double a, double b)
    {
        double a1 = ((double)(a));
        double a2 = ((double)(b));
        bool a3 = ((double)(a1)) > ((double)(a2));
        if (a3)
        {
            double a4 = ((double)(b));
            return a4;
        }
        return a;
    }
    
    /// <summary>
    /// Returns a only when a &gt; b. Equal values return b, and if either value is NaN, b is
    /// returned.
    /// </summary>
    public virtual double LargerOf(double a, double b)
    {
        double a1 = ((double)(a));
        double a2 = ((double)(b));
        bool a3 = ((double)(a1)) > ((double)(a2));
        if (a3)
        {
            double a4 = ((double)(a));
            return a4;
        }
        return b;
    }
    
    /// <summary>
    /// A null argument gives false rather than an exception. Otherwise the X-axis OverlapHeight
    /// must be strictly greater than Tolerance.
    /// </summary>
    public virtual bool IsSeparatedFrom(IntervalNode a)
    {
        IntervalNode a1 = a;
        if (a1 == null)
        {
            return false;
        }
        IntervalNode a2 = this;
        IntervalNode a3 = a;
        double a4 = ((double)(a2.OverlapHeight(a3)));
        double a5 = ((double)(Tolerance));
        bool a6 = ((double)(a4)) > ((double)(a5));
        if (a6)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// X-axis counterpart of OverlapWidth: min(XMin, a.XMin) − max(XMax, a.XMax).
    /// </summary>
    public virtual double OverlapHeight(LayoutBox2 a)
    {
        IntervalNode a1 = this;
        LayoutBox2 a2 = a;
        double a3 = ((double)(a1.XMin));
        double a4 = ((double)(a2.XMin));
        double a5 = ((double)(Math.Min(((double)(a3)), ((double)(a4)))));
        double a6 = ((double)(a1.XMax));
        double a7 = ((double)(a2.XMax));
        double a8 = ((double)(a5)) - ((double)(Math.Max(((double)(a6)), ((double)(a7)))));
        return a8;
    }
    
    /// <summary>
    /// Covers both boxes on X: max(XMax) − min(XMin). Example: XMax 4 and 9 with XMin 1 and 2 gives
    /// 9 − 1 = 8.
    /// </summary>
    public virtual double CombinedHeight(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(a1.XMax));
        double a3 = ((double)(a.XMax));
        double a4 = Math.Max(((double)(a2)), ((double)(a3)));
        double a5 = ((double)(a1.XMin));
        double a6 = ((double)(a.XMin));
        double a7 = ((double)(a4)) - ((double)(Math.Min(((double)(a5)), ((double)(a6)))));
        return a7;
    }
    
    /// <summary>
    /// OverlapHeight divided by the smaller Width(), times 100. A zero width gives infinity or NaN
    /// rather than throwing.
    /// </summary>
    public virtual double OverlapHeightPercent(LayoutBox2 a)
    {
        IntervalNode a1 = this;
        LayoutBox2 a2 = a;
        double a3 = ((double)(a1.OverlapHeight(a2)));
        double a4 = ((double)(this.Width()));
        double a5 = ((double)(a.Width()));
        double a6 = ((double)(a3)) / ((double)(((double)(Math.Min(((double)(a4)), ((double)(a5)))))));
        double a7 = ((double)(a6)) * ((double)100);
        return a7;
    }
    
    /// <summary>
    /// Compares XMax within Epsilon. HasSameBottom below compares XMin.
    /// </summary>
    public virtual bool HasSameTop(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(a1.XMax));
        double a3 = ((double)(a.XMax));
        bool a4 = AreNearlyEqual(((double)(a2)), ((double)(a3)));
        return a4;
    }
    
    public virtual bool HasSameBottom(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(a1.XMin));
        double a3 = ((double)(a.XMin));
        bool a4 = AreNearlyEqual(((double)(a2)), ((double)(a3)));
        return a4;
    }
    
    /// <summary>
    /// Compares CenterX within Epsilon.
    /// </summary>
    public virtual bool HasSameMidpoint(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(this.CenterX()));
        double a3 = ((double)(a.CenterX()));
        bool a4 = AreNearlyEqual(((double)(a2)), ((double)(a3)));
        return a4;
    }
    
    /// <summary>
    /// Compares CenterY within Epsilon. LinkVertically uses it to decide whether Zeta is
    /// incremented.
    /// </summary>
    public virtual bool HasSameWidth(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(this.CenterY()));
        double a3 = ((double)(a.CenterY()));
        bool a4 = AreNearlyEqual(((double)(a2)), ((double)(a3)));
        return a4;
    }
    
    /// <summary>
    /// Compares YMin within Epsilon. LinkVertically uses it for the Alpha counters.
    /// </summary>
    public virtual bool HasSameStart(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(a1.YMin));
        double a3 = ((double)(a.YMin));
        bool a4 = AreNearlyEqual(((double)(a2)), ((double)(a3)));
        return a4;
    }
    
    /// <summary>
    /// Compares YMax within Epsilon. LinkVertically uses it for the Beta counters.
    /// </summary>
    public virtual bool HasSameEnd(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(a1.YMax));
        double a3 = ((double)(a.YMax));
        bool a4 = AreNearlyEqual(((double)(a2)), ((double)(a3)));
        return a4;
    }
    
    /// <summary>
    /// Strict comparison of XMax with no Epsilon, so nearly equal values still return true when
    /// this one is smaller.
    /// </summary>
    public virtual bool IsBelowOther(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(a1.XMax));
        double a3 = ((double)(a.XMax));
        bool a4 = ((double)(a2)) < ((double)(a3));
        return a4;
    }
    
    /// <summary>
    /// Strict comparison of YMin: equal values return false.
    /// </summary>
    public virtual bool IsAfterStart(IntervalNode a)
    {
        IntervalNode a1 = this;
        double a2 = ((double)(a1.YMin));
        double a3 = ((double)(a.YMin));
        bool a4 = ((double)(a2)) > ((double)(a3));
        return a4;
    }
    
    /// <summary>
    /// Increments Eta on both CounterSets, then adds each node to the other's Children. There is no
    /// duplicate check, so repeated calls repeat both the counts and the entries. Passing this node
    /// itself increments Eta twice on the same set and adds the node to itself twice.
    /// </summary>
    public virtual void LinkHorizontally(IntervalNode a)
    {
        IntervalNode a1 = this;
        CounterSet a2 = a1.Counters;
        IntervalNode a3 = this;
        int a4 = a2.SetEta(((int)(((int)(a3.Counters.GetEta())) + ((int)1))));
        CounterSet a5 = a.Counters;
        int a6 = a5.SetEta(((int)(((int)(a5.GetEta())) + ((int)1))));
        AddChild(a);
        a.AddChild(this);
    }
    
    /// <summary>
    /// Always increments Theta on both nodes and links them through Neighbors in both directions.
    /// Three checks then run independently: CenterY equal adds to Zeta, YMin equal adds to Alpha,
    /// and YMax equal adds to Beta. Example: two boxes with the same YMin but different YMax and
    /// CenterY gain Theta and Alpha only.
    /// </summary>
    public virtual void LinkVertically(IntervalNode a)
    {
        IntervalNode a1 = this;
        CounterSet a2 = a1.Counters;
        IntervalNode a3 = this;
        int a4 = a2.SetTheta(((int)(((int)(a3.Counters.GetTheta())) + ((int)1))));
        CounterSet a5 = a.Counters;
        int a6 = a5.SetTheta(((int)(((int)(a5.GetTheta())) + ((int)1))));
        AddNeighbor(a);
        a.AddNeighbor(this);
        bool a9 = HasSameWidth(a);
        if (a9)
        {
            // Reads and writes the same set through two variables; the value written is the old
            // Zeta plus 1.
            CounterSet a10 = Counters;
            CounterSet a11 = Counters;
            int a12 = a11.GetZeta();
            int a13 = a10.SetZeta(((int)(((int)(a12)) + ((int)1))));
            // The other node's set comes from virtual GetCountIndex here, while Alpha and Beta
            // below read its Counters field directly.
            CounterSet a14 = a.GetCountIndex();
            CounterSet a15 = a.GetCountIndex();
            int a16 = a15.GetZeta();
            int a17 = a14.SetZeta(((int)(((int)(a16)) + ((int)1))));
        }
        bool a18 = HasSameStart(a);
        if (a18)
        {
            CounterSet a19 = Counters;
            CounterSet a20 = Counters;
            int a21 = a20.GetAlpha();
            int a22 = a19.SetAlpha(((int)(((int)(a21)) + ((int)1))));
            CounterSet a23 = a.Counters;
            CounterSet a24 = a.Counters;
            int a25 = a24.GetAlpha();
            int a26 = a23.SetAlpha(((int)(((int)(a25)) + ((int)1))));
        }
        bool a27 = HasSameEnd(a);
        if (a27)
        {
            CounterSet a28 = Counters;
            CounterSet a29 = Counters;
            int a30 = a29.GetBeta();
            int a31 = a28.SetBeta(((int)(((int)(a30)) + ((int)1))));
            CounterSet a32 = a.Counters;
            CounterSet a33 = a.Counters;
            int a34 = a33.GetBeta();
            int a35 = a32.SetBeta(((int)(((int)(a34)) + ((int)1))));
        }
    }
    
    /// <summary>
    /// Creates new empty lists and counters, so calling it again, for example through Invoke, drops
    /// every existing link and count. Tolerance and Chart are left as they are.
    /// </summary>
    public virtual void InitializeCollections()
    {
        Counters = new CounterSet();
        Children = new DynamicArray<object>();
        Neighbors = new DynamicArray<object>();
        PrimaryValue = null;
        SecondaryValue = null;
    }
    
    /// <summary>
    /// Key 2969517 sets Tolerance by casting the double, which truncates toward zero (2.9 becomes
    /// 2). The other two keys store the double boxed in PrimaryValue or SecondaryValue. Every
    /// handled case returns c unchanged; unknown keys go to the base.
    /// </summary>
    public override double GetDoubleWithFlag(string a, int b, double c, bool d)
    {
        switch (b)
        {
            case 2969517:
            {
                Tolerance = ((int)(((double)(c))));
                double a1 = ((double)(c));
                return a1;
            }
            case 907362569:
            {
                PrimaryValue = ((double)(c));
                double a2 = ((double)(c));
                return a2;
            }
            case 592150687:
            {
                SecondaryValue = ((double)(c));
                double a3 = ((double)(c));
                return a3;
            }
            default:
            {
                double a4 = base.GetDoubleWithFlag(a, b, ((double)(c)), d);
                return a4;
            }
        }
    }
    
    public override object GetObjectWithFlag(string a, int b, object c, bool d)
    {
        switch (b)
        {
            case 2969517:
            {
                // Unlike GetDoubleWithFlag, this path converts through StringOps.ToInt32 instead
                // of a cast.
                Tolerance = StringOps.ToInt32(c);
                return c;
            }
            case 1292943970:
            {
                // Direct cast: a value of another type throws InvalidCastException.
                Counters = ((CounterSet)(c));
                return c;
            }
            case 1220862532:
            {
                // The value must implement IDynamicObject; it is resolved to a DynamicArray before
                // being stored.
                Neighbors = ((DynamicArray<object>)(DynamicArray<object>.ResolveObject<object>(((IDynamicObject)(c)))));
                return c;
            }
            case 1220862531:
            {
                Children = ((DynamicArray<object>)(DynamicArray<object>.ResolveObject<object>(((IDynamicObject)(c)))));
                return c;
            }
            case 1931114083:
            {
                // This key goes through virtual SetChildren, while key 1220862531 above writes the
                // field directly.
                SetChildren(((DynamicArray<object>)(DynamicArray<object>.ResolveObject<object>(((IDynamicObject)(c))))));
                return c;
            }
            case 1468019724:
            {
                Chart = ((ChartNode)(c));
                return c;
            }
            case 592150687:
            {
                SecondaryValue = c;
                return c;
            }
            case 907362569:
            {
                PrimaryValue = c;
                return c;
            }
            default:
            {
                return base.GetObjectWithFlag(a, b, c, d);
            }
        }
    }
    
    /// <summary>
    /// Some keys return a field or getter result directly. Most others return a TargetMethodBinding
    /// that holds this instance, a decoded name and the same key. Each binding key has a matching
    /// case in Invoke. Unknown keys fall through to the base.
    /// </summary>
    public override object GetFlags(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
            case 2969517:
                return Tolerance;
            case 5442212:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580383375), 5442212);
            case 5443986:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580650873), 5443986);
            case 51174107:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443438), 51174107);
            case 84711752:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443496), 84711752);
            case 119940757:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424451), 119940757);
            case 200070160:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443526), 200070160);
            case 156755463:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443508), 156755463);
            case 200921932:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443242), 200921932);
            case 246699821:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443354), 246699821);
            case 246699820:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579444078), 246699820);
            case 311918661:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424358), 311918661);
            case 311918660:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424270), 311918660);
            case 778786467:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424278), 778786467);
            case 253873116:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424388), 253873116);
            case 887769095:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424401), 887769095);
            case 572159157:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424419), 572159157);
            case 586735606:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443710), 586735606);
            case 758978738:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443276), 758978738);
            case 617653424:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579444036), 617653424);
            case 650280578:
                // Calls GetCountIndex directly. Key 1541157515 above instead returns a binding
                // that reaches the same method through Invoke.
                return GetCountIndex();
            case 592150687:
                return SecondaryValue;
            case 907362569:
                return PrimaryValue;
            case 1695393410:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424347), 1695393410);
            case 1118022736:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424294), 1118022736);
            case 1170417387:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424311), 1170417387);
            case 2056500452:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424466), 2056500452);
            case 2056500451:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579424505), 2056500451);
            case 1808521748:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443537), 1808521748);
            case 2128998924:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443578), 2128998924);
            case 1830282728:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443457), 1830282728);
            case 1052590869:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443669), 1052590869);
            case 2128998925:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443613), 2128998925);
            case 1718586065:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443624), 1718586065);
            case 1541157515:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443280), 1541157515);
            case 2095023582:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443325), 2095023582);
            case 2118758558:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443201), 2118758558);
            case 956852811:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443400), 956852811);
            case 1799895375:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443445), 1799895375);
            case 1801685408:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579443389), 1801685408);
            case 1292943970:
                return Counters;
            case 1220862532:
                return Neighbors;
            case 1220862531:
                return Children;
            case 1931114084:
                return GetNeighbors();
            case 1931114083:
                return GetChildren();
            case 1468019724:
                return Chart;
            default:
                return base.GetFlags(a, b, c, d, e);
        }
    }
    
    public override double GetNumberWithFlags(string a, int b, bool c, bool d)
    {
        int a1 = ((int)(b));
        int a2 = ((int)(2969517));
        bool a3 = ((int)(a1)) == ((int)(a2));
        if (a3)
        {
            double a4 = ((double)(Tolerance));
            return a4;
        }
        int a5 = ((int)(b));
        int a6 = ((int)(592150687));
        bool a7 = ((int)(a5)) == ((int)(a6));
        if (a7)
        {
            double a8 = ((double)(StringOps.ToDouble(SecondaryValue)));
            return a8;
        }
        int a9 = ((int)(b));
        int a10 = ((int)(907362569));
        bool a11 = ((int)(a9)) == ((int)(a10));
        if (a11)
        {
            double a12 = ((double)(StringOps.ToDouble(PrimaryValue)));
            return a12;
        }
        double a13 = base.GetNumberWithFlags(a, b, c, d);
        return a13;
    }
    
    public override object Invoke(string a, int b, object[] c)
    {
        switch (b)
        {
            case 5442212:
                return LargerOf((double)StringOps.ToDouble(c[0]), (double)StringOps.ToDouble(c[1]));
            case 5443986:
                return SmallerOf((double)StringOps.ToDouble(c[0]), (double)StringOps.ToDouble(c[1]));
            case 51174107:
                return OverlapsInterval((LayoutBox2)c[0]);
            case 84711752:
                return CombinedSpanEnd((IntervalNode)c[0]);
            case 119940757:
                return HasSameStart((IntervalNode)c[0]);
            case 156755463:
                return NodeOverlapWidth((IntervalNode)c[0]);
            case 200070160:
                return CombinedHeight((IntervalNode)c[0]);
            case 200921932:
                AddNeighbor((IntervalNode)c[0]);
                return null;
            case 246699820:
                return GetChildren();
            case 311918661:
                LinkVertically((IntervalNode)c[0]);
                return null;
            case 311918660:
                LinkHorizontally((IntervalNode)c[0]);
                return null;
            case 778786467:
                return IsAfterStart((IntervalNode)c[0]);
            case 253873116:
                return HasSameBottom((IntervalNode)c[0]);
            case 572159157:
                return OverlapHeightPercent((LayoutBox2)c[0]);
            case 586735606:
                return OverlapPercentage((LayoutBox2)c[0]);
            case 758978738:
                return OverlapsOuterSpan((double)StringOps.ToDouble(c[0]), (double)StringOps.ToDouble(c[1]));
            case 246699821:
                return GetNeighbors();
            case 617653424:
                Reset();
                return null;
            case 1695393410:
                InitializeCollections();
                return null;
            case 1118022736:
                return IsBelowOther((IntervalNode)c[0]);
            case 1170417387:
                return HasSameEnd((IntervalNode)c[0]);
            case 2056500452:
                return HasSameWidth((IntervalNode)c[0]);
            case 2056500451:
                return HasSameMidpoint((IntervalNode)c[0]);
            case 887769095:
                return HasSameTop((IntervalNode)c[0]);
            case 1808521748:
                return OverlapHeight((LayoutBox2)c[0]);
            case 2128998924:
                return IsSeparatedFrom((IntervalNode)c[0]);
            case 1830282728:
                return Spread((double)StringOps.ToDouble(c[0]), (double)StringOps.ToDouble(c[1]));
            case 1052590869:
                return OverlapWidth((LayoutBox2)c[0]);
            case 2128998925:
                return OverlapsNode((IntervalNode)c[0]);
            case 1718586065:
                return OverlapsInnerSpan((double)StringOps.ToDouble(c[0]), (double)StringOps.ToDouble(c[1]));
            case 1541157515:
                return GetCountIndex();
            case 2095023582:
                AcceptRightVisitor();
                return null;
            case 2118758558:
                AcceptLeftVisitor();
                return null;
            case 956852811:
                AddChild((IntervalNode)c[0]);
                return null;
            case 1799895375:
                return FindCoveringChildren((double)StringOps.ToDouble(c[0]), (double)StringOps.ToDouble(c[1]));
            case 1801685408:
                return SetChildren((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)c[0]));
            default:
                return base.Invoke(a, b, c);
        }
    }
    
    /// <summary>
    /// Appends ten decoded strings before calling the base, so these entries come ahead of anything
    /// the base adds to the same list.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a)
    {
        DynamicArray<string> a1 = a;
        a1.Add(StringDecoder2.GetString(1579444081));
        a1.Add(StringDecoder2.GetString(1579443971));
        a1.Add(StringDecoder2.GetString(1579443984));
        a1.Add(StringDecoder2.GetString(1579444031));
        a1.Add(StringDecoder2.GetString(1579444170));
        a1.Add(StringDecoder2.GetString(1579444177));
        a1.Add(StringDecoder2.GetString(1579444220));
        a1.Add(StringDecoder2.GetString(1579444109));
        a1.Add(StringDecoder2.GetString(1579444124));
        a1.Add(StringDecoder2.GetString(1579444143));
        base.SetHandler(a);
    }
}
