/*
 * Models a node that spans two ranges, one bounded by Top and Bottom and one by Left and Right,
 * and answers overlap, containment and near-equality questions about pairs of such nodes.
 * LinkIndex and LinkNeighbors join two nodes both ways: each node goes into the other's StartList
 * or EndList, and tallies rise on both nodes' BoundingBox7 Index, so both nodes need the objects
 * that InitializeCollections creates. Near-equality tests use the shared static Epsilon, while the
 * threshold overlap tests use each node's own OverlapThreshold. The SetField, GetField,
 * SetNumberField, GetNumberField and InvokeMethod overrides route integer ids to fields and
 * methods, and pass any id they don't handle to BoundingBox3.
 */
using System;

internal class RangeNode3 : BoundingBox3
{
  /// <summary>
  /// Shared by every instance as the NearlyEqual tolerance, so changing it changes all the equality
  /// checks below at once.
  /// </summary>
  public static double Epsilon;
  public object FirstAux;
  public object SecondAux;
  public PriceBand Info;
  public ElementList3<object> StartList;
  public ElementList3<object> EndList;
  public BoundingBox7 Index;
  /// <summary>
  /// Overlap must strictly exceed this value in OverlapsX, OverlapsY and IsOverlappingY, so the
  /// default of 1 rejects an overlap of exactly 1.
  /// </summary>
  public int OverlapThreshold;

  static RangeNode3()
  {
    RangeNode3.Epsilon = 0.032;
  }

  public RangeNode3()
    : base(default(BaseArgs))
  {
    RangeNode3.Initialize(this);
  }

  protected static void Initialize(RangeNode3 a)
  {
    // The threshold is set first, then the base fields are reset, then fresh lists and a fresh
    // Index replace any earlier ones.
    a.OverlapThreshold = 1;
    BoundingBox3.ResetFields(a);
    a.InitializeCollections();
  }

  /// <summary>
  /// Arguments are start, end, start, end; touching ranges give 0 and return false, e.g. (0,5,3,8)
  /// gives min(5,8)-max(0,3)=2, which is true.
  /// </summary>
  public static bool RangesOverlap(double a, double b, double c, double d)
  {
    return System.Math.Min(b, d) - System.Math.Max(a, c) > 0.0;
  }

  /// <summary>
  /// Divides the overlap by the shorter range, so (10,0,8,4) gives 4/min(10,4)*100=100; a
  /// zero-length range makes the divisor zero and yields infinity or NaN rather than an exception.
  /// </summary>
  public static double OverlapPercent(double a, double b, double c, double d)
  {
    return RangeNode3.OverlapLength(a, b, c, d) / System.Math.Min(a - b, c - d) * 100.0;
  }

  /// <summary>
  /// Unlike RangesOverlap, the arguments are high, low, high, low; a negative result means the
  /// ranges are apart by that much.
  /// </summary>
  public static double OverlapLength(double a, double b, double c, double d)
  {
    return System.Math.Min(a, c) - System.Math.Max(b, d);
  }

  public static bool NearlyEqual(double a, double b)
  {
    return DoubleComparer.AreApproximatelyEqual(a, b, new Tolerance<double>(RangeNode3.Epsilon, true));
  }

  public virtual ElementList3<object> GetStartList() => this.StartList;

  public virtual void Reset()
  {
  }

  public virtual ElementList3<object> SetStartList(ElementList3<object> a) => this.StartList = a;

  public virtual ElementList3<object> GetEndList() => this.EndList;

  /// <summary>
  /// Keeps start-list entries whose Top is at most a and whose Bottom is at least b, so with a=10
  /// and b=2 a node spanning 8..3 is kept and one with Top 11 is not. Every entry is cast to
  /// RangeNode3, so any other object in the list throws InvalidCastException; an empty start list
  /// returns an empty new list.
  /// </summary>
  public virtual ElementList3<object> FindInRange(double a, double b)
  {
    ElementList3<object> objectList = new ElementList3<object>();
    ElementList3<object> startList = this.GetStartList();
    for (int index = 0; index < startList.Count; ++index)
    {
      RangeNode3 node = (RangeNode3) startList[index];
      if (node.Top <= a && node.Bottom >= b)
        objectList.Add(node);
    }
    return objectList;
  }

  public virtual bool Intersects(BoundingBox3 a)
  {
    // Only this node's center point is tested: center X must lie strictly between a.Right and
    // a.Left, and center Y strictly between a.Bottom and a.Top, so a center lying on an edge
    // returns false.
    if (this.GetCenterX() > a.Right && this.GetCenterX() < a.Left && (this.GetCenterY() < a.Top && this.GetCenterY() > a.Bottom))
      return true;
    return false;
  }

  public virtual void AddToStartList(RangeNode3 a) => this.StartList.Add(a);

  public virtual void AddToEndList(RangeNode3 a) => this.EndList.Add(a);

  /// <summary>
  /// The comparer is a lazily created singleton shared by all nodes and is passed to the list's
  /// ForEach.
  /// </summary>
  public virtual void SortStartList() => this.StartList.ForEach(StartComparer.Instance ?? (StartComparer.Instance = new StartComparer()));

  public virtual void SortEndList() => this.EndList.ForEach(EndComparer.Instance ?? (EndComparer.Instance = new EndComparer()));

  public virtual BoundingBox7 GetIndex() => this.Index;

  public virtual bool OverlapsY(double a, double b)
  {
    bool left;
    try
    {
      // Here a is matched against Right as the low end and b against Left as the high end; a
      // failure whose wrapped object is a string is recorded and reads as false, and any other
      // exception is recorded and rethrown.
      left = System.Math.Min(this.Left, b) - System.Math.Max(this.Right, a) > this.OverlapThreshold;
    }
    catch (Exception ex)
    {
      ExceptionCapture.LastException = ex;
      if (!(ExceptionWrapper.FromObject(ex).GetExceptionObject() is string))
        throw;
      left = false;
    }
    return left;
  }

  public virtual bool OverlapsX(double a, double b)
  {
    bool left;
    try
    {
      // Same pattern as OverlapsY, but on the Top and Bottom range.
      left = System.Math.Min(this.Top, b) - System.Math.Max(this.Bottom, a) > this.OverlapThreshold;
    }
    catch (Exception ex)
    {
      ExceptionCapture.LastException = ex;
      if (!(ExceptionWrapper.FromObject(ex).GetExceptionObject() is string))
        throw;
      left = false;
    }
    return left;
  }

  /// <summary>
  /// Any positive overlap counts here, with no OverlapThreshold, unlike IsOverlappingY.
  /// </summary>
  public virtual bool OverlapsWith(RangeNode3 a) => this.OverlapWidth(a) > 0.0;

  /// <summary>
  /// The percentage is taken against the narrower node's GetWidth; the same zero-divisor outcome as
  /// OverlapPercent applies.
  /// </summary>
  public virtual double OverlapPercentWith(BoundingBox3 a) => this.OverlapWidth(a) / System.Math.Min(this.GetWidth(), a.GetWidth()) * 100.0;

  public virtual double OverlapWidth(BoundingBox3 a) => System.Math.Min(this.Top, a.Top) - System.Math.Max(this.Bottom, a.Bottom);

  public virtual double OverlapWidthWithNode(RangeNode3 a) => System.Math.Min(this.Top, a.Top) - System.Math.Max(this.Bottom, a.Bottom);

  /// <summary>
  /// Equals the negative of OverlapWidthWithNode, so it is the gap between disjoint nodes: Top 5
  /// Bottom 0 against Top 12 Bottom 8 gives 8-5=3.
  /// </summary>
  public virtual double CombinedSpanX(RangeNode3 a) => System.Math.Max(this.Bottom, a.Bottom) - System.Math.Min(this.Top, a.Top);

  public virtual double Span(double a, double b) => System.Math.Max(a, b) - System.Math.Min(a, b);

  /// <summary>
  /// Any comparison with NaN is false, so Minimum then returns a and Maximum returns b.
  /// </summary>
  public virtual double Minimum(double a, double b)
  {
    if (a > b)
      return b;
    return a;
  }

  public virtual double Maximum(double a, double b)
  {
    if (a > b)
      return a;
    return b;
  }

  /// <summary>
  /// A null argument returns false instead of throwing; otherwise the Left and Right overlap must
  /// exceed OverlapThreshold.
  /// </summary>
  public virtual bool IsOverlappingY(RangeNode3 a) => a != null && this.OverlapHeight(a) > this.OverlapThreshold;

  public virtual double OverlapHeight(BoundingBox3 a) => System.Math.Min(this.Left, a.Left) - System.Math.Max(this.Right, a.Right);

  /// <summary>
  /// The negative of OverlapHeight, giving the gap between nodes whose Left and Right ranges are
  /// disjoint.
  /// </summary>
  public virtual double CombinedSpanY(RangeNode3 a) => System.Math.Max(this.Right, a.Right) - System.Math.Min(this.Left, a.Left);

  public virtual double OverlapPercentY(BoundingBox3 a) => this.OverlapHeight(a) / System.Math.Min(this.GetHeight(), a.GetHeight()) * 100.0;

  /// <summary>
  /// The equality helpers compare within Epsilon: this one compares Right, BottomsEqual compares
  /// Left, the midpoint pair compares GetCenterX and GetCenterY, and RightsEqual and LeftsEqual
  /// compare Top and Bottom.
  /// </summary>
  public virtual bool TopsEqual(RangeNode3 a) => RangeNode3.NearlyEqual(this.Right, a.Right);

  public virtual bool BottomsEqual(RangeNode3 a) => RangeNode3.NearlyEqual(this.Left, a.Left);

  public virtual bool MidpointsYEqual(RangeNode3 a) => RangeNode3.NearlyEqual(this.GetCenterX(), a.GetCenterX());

  public virtual bool MidpointsXEqual(RangeNode3 a) => RangeNode3.NearlyEqual(this.GetCenterY(), a.GetCenterY());

  public virtual bool RightsEqual(RangeNode3 a) => RangeNode3.NearlyEqual(this.Top, a.Top);

  public virtual bool LeftsEqual(RangeNode3 a) => RangeNode3.NearlyEqual(this.Bottom, a.Bottom);

  /// <summary>
  /// Both ordering tests are strict and use no tolerance; this one compares Right, TopGreaterThan
  /// compares Top.
  /// </summary>
  public virtual bool TopLessThan(RangeNode3 a) => this.Right < a.Right;

  public virtual bool TopGreaterThan(RangeNode3 a) => this.Top > a.Top;

  /// <summary>
  /// The link is symmetric and never checks for duplicates, so linking the same pair twice adds
  /// each one twice; linking a node to itself adds it twice and raises its own Mode by 2.
  /// </summary>
  public virtual void LinkIndex(RangeNode3 a)
  {
    this.Index.SetMode(this.Index.GetMode() + 1);
    a.Index.SetMode(a.Index.GetMode() + 1);
    this.AddToStartList(a);
    a.AddToStartList(this);
  }

  /// <summary>
  /// Raises Level on both nodes and cross-adds them to the end lists; each separate near-match of
  /// center Y, Top or Bottom then raises Flags, Left or Top respectively on both Index objects.
  /// </summary>
  public virtual void LinkNeighbors(RangeNode3 a)
  {
    this.Index.SetLevel(this.Index.GetLevel() + 1);
    a.Index.SetLevel(a.Index.GetLevel() + 1);
    this.AddToEndList(a);
    a.AddToEndList(this);
    if (this.MidpointsXEqual(a))
    {
      this.Index.SetFlags(this.Index.GetFlags() + 1);
      a.GetIndex().SetFlags(a.GetIndex().GetFlags() + 1);
    }
    if (this.RightsEqual(a))
    {
      this.Index.SetLeft(this.Index.GetLeft() + 1);
      a.Index.SetLeft(a.Index.GetLeft() + 1);
    }
    if (!this.LeftsEqual(a))
      return;
    this.Index.SetTop(this.Index.GetTop() + 1);
    a.Index.SetTop(a.Index.GetTop() + 1);
  }

  /// <summary>
  /// Calling this again, which InvokeMethod allows, drops every existing link and tally held by
  /// this node.
  /// </summary>
  public virtual void InitializeCollections()
  {
    this.Index = new BoundingBox7();
    this.StartList = new ElementList3<object>();
    this.EndList = new ElementList3<object>();
    this.FirstAux = null;
    this.SecondAux = null;
  }

  /// <summary>
  /// Only the integer id selects the field; the name goes only to the base call. The threshold id
  /// truncates toward zero, so 2.9 stores 2.
  /// </summary>
  public override double SetNumberField(string a, int b, double c, bool d)
  {
    switch (b)
    {
      case 592150687:
        this.SecondAux = c;
        return c;
      case 907362569:
        this.FirstAux = c;
        return c;
      case 2969517:
        this.OverlapThreshold = (int) c;
        return c;
      default:
        return base.SetNumberField(a, b, c, d);
    }
  }

  /// <summary>
  /// Two ids set StartList: 1220862531 assigns the field directly and 1931114083 goes through the
  /// virtual SetStartList. A value of the wrong type throws InvalidCastException.
  /// </summary>
  public override object SetField(string a, int b, object c, bool d)
  {
    switch (b)
    {
      case 2969517:
        this.OverlapThreshold = ValueConverter2.ToInt32(c);
        return c;
      case 592150687:
        this.SecondAux = c;
        return c;
      case 907362569:
        this.FirstAux = c;
        return c;
      case 1220862531:
        this.StartList = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) c);
        return c;
      case 1220862532:
        this.EndList = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) c);
        return c;
      case 1292943970:
        this.Index = (BoundingBox7) c;
        return c;
      case 1468019724:
        this.Info = (PriceBand) c;
        return c;
      case 1931114083:
        this.SetStartList((ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) c));
        return c;
      default:
        return base.SetField(a, b, c, d);
    }
  }

  /// <summary>
  /// Field ids return values, while method ids return a PropertyAccessor bound to this node under
  /// the same id that InvokeMethod accepts. 650280578 and 1292943970 both read Index, the first
  /// through GetIndex.
  /// </summary>
  public override object GetField(string a, int b, bool c, bool d, bool e)
  {
    switch (b)
    {
      case 2969517:
        return this.OverlapThreshold;
      case 5442212:
        return new PropertyAccessor(this, StringTable5.Lookup(-844951348), 5442212);
      case 5443986:
        return new PropertyAccessor(this, StringTable5.Lookup(-844665912), 5443986);
      case 51174107:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738442), 51174107);
      case 84711752:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738636), 84711752);
      case 119940757:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738981), 119940757);
      case 156755463:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738752), 156755463);
      case 200070160:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738850), 200070160);
      case 200921932:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738382), 200921932);
      case 246699820:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738314), 246699820);
      case 246699821:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738270), 246699821);
      case 253873116:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738800), 253873116);
      case 311918660:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738922), 311918660);
      case 311918661:
        return new PropertyAccessor(this, StringTable5.Lookup(-843739074), 311918661);
      case 572159157:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738757), 572159157);
      case 586735606:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738554), 586735606);
      case 592150687:
        return this.SecondAux;
      case 617653424:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738352), 617653424);
      case 650280578:
        return this.GetIndex();
      case 758978738:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738616), 758978738);
      case 778786467:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738898), 778786467);
      case 887769095:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738771), 887769095);
      case 907362569:
        return this.FirstAux;
      case 956852811:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738476), 956852811);
      case 1052590869:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738719), 1052590869);
      case 1118022736:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738882), 1118022736);
      case 1170417387:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738993), 1170417387);
      case 1220862531:
        return this.StartList;
      case 1220862532:
        return this.EndList;
      case 1292943970:
        return this.Index;
      case 1468019724:
        return this.Info;
      case 1541157515:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738580), 1541157515);
      case 1695393410:
        return new PropertyAccessor(this, StringTable5.Lookup(-843739101), 1695393410);
      case 1718586065:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738508), 1718586065);
      case 1799895375:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738303), 1799895375);
      case 1801685408:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738247), 1801685408);
      case 1808521748:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738835), 1808521748);
      case 1830282728:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738659), 1830282728);
      case 1931114083:
        return this.GetStartList();
      case 1931114084:
        return this.GetEndList();
      case 2056500451:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738811), 2056500451);
      case 2056500452:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738966), 2056500452);
      case 2095023582:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738567), 2095023582);
      case 2118758558:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738403), 2118758558);
      case 2128998924:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738686), 2128998924);
      case 2128998925:
        return new PropertyAccessor(this, StringTable5.Lookup(-843738535), 2128998925);
      default:
        return base.GetField(a, b, c, d, e);
    }
  }

  public override double GetNumberField(string a, int b, bool c, bool d)
  {
    switch (b)
    {
      case 592150687:
        // The aux fields hold objects, so they are converted through ValueConverter2 on read.
        return ValueConverter2.ToDouble(this.SecondAux);
      case 907362569:
        return ValueConverter2.ToDouble(this.FirstAux);
      case 2969517:
        return this.OverlapThreshold;
      default:
        return base.GetNumberField(a, b, c, d);
    }
  }

  /// <summary>
  /// Arguments are read by position without a count check, so too few raise
  /// IndexOutOfRangeException; methods with no result return null.
  /// </summary>
  public override object InvokeMethod(string a, int b, object[] c)
  {
    switch (b)
    {
      case 5442212:
        return this.Maximum(ValueConverter2.ToDouble(c[0]), ValueConverter2.ToDouble(c[1]));
      case 5443986:
        return this.Minimum(ValueConverter2.ToDouble(c[0]), ValueConverter2.ToDouble(c[1]));
      case 51174107:
        return this.Intersects((BoundingBox3) c[0]);
      case 84711752:
        return this.CombinedSpanX((RangeNode3) c[0]);
      case 119940757:
        return this.RightsEqual((RangeNode3) c[0]);
      case 156755463:
        return this.OverlapWidthWithNode((RangeNode3) c[0]);
      case 200070160:
        return this.CombinedSpanY((RangeNode3) c[0]);
      case 200921932:
        this.AddToEndList((RangeNode3) c[0]);
        return null;
      case 246699820:
        return this.GetStartList();
      case 246699821:
        return this.GetEndList();
      case 253873116:
        return this.BottomsEqual((RangeNode3) c[0]);
      case 311918660:
        this.LinkIndex((RangeNode3) c[0]);
        return null;
      case 311918661:
        this.LinkNeighbors((RangeNode3) c[0]);
        return null;
      case 572159157:
        return this.OverlapPercentY((BoundingBox3) c[0]);
      case 586735606:
        return this.OverlapPercentWith((BoundingBox3) c[0]);
      case 617653424:
        this.Reset();
        return null;
      case 758978738:
        return this.OverlapsY(ValueConverter2.ToDouble(c[0]), ValueConverter2.ToDouble(c[1]));
      case 778786467:
        return this.TopGreaterThan((RangeNode3) c[0]);
      case 887769095:
        return this.TopsEqual((RangeNode3) c[0]);
      case 956852811:
        this.AddToStartList((RangeNode3) c[0]);
        return null;
      case 1052590869:
        return this.OverlapWidth((BoundingBox3) c[0]);
      case 1118022736:
        return this.TopLessThan((RangeNode3) c[0]);
      case 1170417387:
        return this.LeftsEqual((RangeNode3) c[0]);
      case 1541157515:
        return this.GetIndex();
      case 1695393410:
        this.InitializeCollections();
        return null;
      case 1718586065:
        return this.OverlapsX(ValueConverter2.ToDouble(c[0]), ValueConverter2.ToDouble(c[1]));
      case 1799895375:
        return this.FindInRange(ValueConverter2.ToDouble(c[0]), ValueConverter2.ToDouble(c[1]));
      case 1801685408:
        return this.SetStartList((ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) c[0]));
      case 1808521748:
        return this.OverlapHeight((BoundingBox3) c[0]);
      case 1830282728:
        return this.Span(ValueConverter2.ToDouble(c[0]), ValueConverter2.ToDouble(c[1]));
      case 2056500451:
        return this.MidpointsYEqual((RangeNode3) c[0]);
      case 2056500452:
        return this.MidpointsXEqual((RangeNode3) c[0]);
      case 2095023582:
        this.SortEndList();
        return null;
      case 2118758558:
        this.SortStartList();
        return null;
      case 2128998924:
        return this.IsOverlappingY((RangeNode3) c[0]);
      case 2128998925:
        return this.OverlapsWith((RangeNode3) c[0]);
      default:
        return base.InvokeMethod(a, b, c);
    }
  }

  public override void ListProperties(ElementList3<string> a)
  {
    // This node's ten names are added ahead of the base class's names.
    a.Add(StringTable5.Lookup(-843738163));
    a.Add(StringTable5.Lookup(-843738149));
    a.Add(StringTable5.Lookup(-843738132));
    a.Add(StringTable5.Lookup(-843738233));
    a.Add(StringTable5.Lookup(-843738222));
    a.Add(StringTable5.Lookup(-843738195));
    a.Add(StringTable5.Lookup(-843738184));
    a.Add(StringTable5.Lookup(-843735991));
    a.Add(StringTable5.Lookup(-843735976));
    a.Add(StringTable5.Lookup(-843735945));
    base.ListProperties(a);
  }
}
