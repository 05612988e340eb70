/*
 * Two classes answer lookups keyed by integer ids through overridden dispatch methods.
 * ForwardingSink passes layout callbacks for grids, shapes, glyphs, route groups and chart nodes
 * on to a ReportWriter4. CounterSet holds eight integer counters and exposes them as fields,
 * get/set pairs and predicates. In both classes a lookup id either reads or writes a value
 * directly, or returns a TargetMethodBinding that pairs the instance with a decoded name and the
 * same id, and any id not handled falls through to the base class. Both SetHandler overrides add
 * their own names to the caller's list before the base adds its names.
 */
using System;

/// <summary>
/// Most callbacks dereference Writer, so it must be set before they run, either by the constructor
/// or by id 427265337.
/// </summary>
internal sealed class ForwardingSink : ResolverBase {
    /// <summary>
    /// This is the output target for every forwarding call. It can be replaced at runtime through
    /// id 427265337 in __nded4f19be9a3bc56d01cb514 and read back through GetFlags with the same id.
    /// </summary>
    public ReportWriter4 Writer;
    public ForwardingSink(ReportWriter4 writer) : base(default(Handle3)) {
        InitTarget(this, writer);
    }
    /// <summary>
    /// InitializeBase runs on the sink first and Writer is assigned after it, so the writer is in
    /// place once the constructor returns.
    /// </summary>
    protected static void InitTarget(ForwardingSink sink, ReportWriter4 writer) {
        ResolverBase.InitializeBase(sink);
        sink.Writer = writer;
    }
    /// <summary>
    /// Only value is passed on; args is ignored.
    /// </summary>
    public override void SetProperty(object value, DynamicArray<object> args) {
        Writer.WriteEntry(value);
    }
    /// <summary>
    /// Each item in grid.aork is cast to ArcSegment, and its ecbs is rounded up and written as an
    /// int. For example, 2.1 becomes 3 and -2.7 becomes -2. An item of any other type makes the
    /// cast throw. The count is read once before the loop starts.
    /// </summary>
    public override void AddNode(GridLayout3 grid) {
        if (grid.aork.Count > 0) {
            int count = grid.aork.Count;
            for (int i = 0; i < count; i++) {
                Writer.WriteScaledValue((int)System.Math.Ceiling((double)((ArcSegment)grid.aork[i]).ecbs));
            }
        }
    }
    /// <summary>
    /// The layout argument is not used; each call only opens a new section on the writer.
    /// </summary>
    public override void AddShape(PageLayout5 layout) {
        Writer.BeginSection();
    }
    /// <summary>
    /// Only glyphs without a source get a definition written; glyphs that have one produce no
    /// output.
    /// </summary>
    public override void AddTransform(Glyph2 glyph) {
        if (!glyph.HasSource) {
            Writer.AddDefinition(glyph);
        }
    }
    /// <summary>
    /// A node whose esux is null produces no output at all. Otherwise the output is bracketed by
    /// AddElement and RemoveElement on the node's layout, and RemoveElement writes the group's
    /// extra span as the closing entry. When includeFirstStop is true, the layout's first stop is
    /// cast to ChartNode and written before the node itself. That case assumes the layout has at
    /// least one stop.
    /// </summary>
    public override void InsertAt(ChartNode node, object state, bool includeFirstStop) {
        if (node.esux == null) {
            return;
        }
        AddElement(node.GetLayout());
        if (includeFirstStop) {
            Insert((ChartNode)node.GetLayout().GetStops()[0], state);
        }
        Insert(node, state);
        RemoveElement(node.GetLayout());
    }
    /// <summary>
    /// A header with SlotA and the weight comes first and a footer comes last, and the footer is
    /// written even when Bars is null. The check is on Bars, but the loop walks Entries: each entry
    /// is a Cluster whose alro items are LabelGroups. HasOpenNode is asked again for every group.
    /// When it is true the group's members are written flagged, and state and the collapsed flag
    /// are not passed on.
    /// </summary>
    public override void Insert(ChartNode node, object state) {
        Writer.WriteIndexHeader(node.SlotA, node.GetWeight());
        if (node.Bars != null) {
            DynamicArray<object> entries = node.Entries;
            for (int i = 0; i < entries.Count; i++) {
                Cluster cluster = (Cluster)entries[i];
                DynamicArray<object> groups = cluster.alro;
                for (int j = 0; j < groups.Count; j++) {
                    LabelGroup group = (LabelGroup)groups[j];
                    if (node.HasOpenNode()) {
                        Writer.WriteFlaggedMembers(group.esux);
                    } else {
                        Writer.WriteMembers(group.esux, node.GetIsCollapsed(), state);
                    }
                }
            }
        }
        Writer.WriteFooter();
    }
    /// <summary>
    /// The span is computed by the group and written as is.
    /// </summary>
    public override void RemoveElement(RouteGroup group) {
        Writer.__ndebf8b5373eae9f26c4e3c46(group.ComputeExtraSpan());
    }
    /// <summary>
    /// Id 427265337 replaces Writer with c and returns c. A non-null c that is not a ReportWriter4
    /// makes the cast throw. Every other id goes to the base.
    /// </summary>
    public override object __nded4f19be9a3bc56d01cb514(string a, int b, object c, bool d) {
        if (b == 427265337) {
            Writer = (ReportWriter4)c;
            return c;
        }
        return base.__nded4f19be9a3bc56d01cb514(a, b, c, d);
    }
    /// <summary>
    /// Id 427265337 returns the current Writer. Seven other ids each return a new binding of this
    /// instance, with a decoded name and that same id. Any other id is answered by the base.
    /// </summary>
    public override object GetFlags(string a, int b, bool c, bool d, bool e) {
        switch (b) {
        case 424326544:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394356), 424326544);
        case 427265337:
            return Writer;
        case 864405661:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440672), 864405661);
        case 700686408:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440800), 700686408);
        case 913112196:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579441078), 913112196);
        case 1504697027:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440782), 1504697027);
        case 1398426177:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440791), 1398426177);
        case 1954212302:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394334), 1954212302);
        default:
            return base.GetFlags(a, b, c, d, e);
        }
    }
    /// <summary>
    /// The single name is added before the base adds its entries, so it comes first in the list.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a) {
        a.Add(StringDecoder2.GetString(1580725538));
        base.SetHandler(a);
    }
}
/// <summary>
/// Each counter can be reached three ways: as a public field, through its getter and setter, or by
/// id through the dispatch overrides. Every path reads or writes the same field.
/// </summary>
internal sealed class CounterSet : DynamicMemberBase {
    public int Alpha;
    public int Beta;
    public int Gamma;
    public int Delta;
    public int Epsilon;
    public int Zeta;
    public int Eta;
    public int Theta;
    public CounterSet() {
        InitFields(this);
    }
    /// <summary>
    /// The fields are zeroed in reverse order. Int fields already start at zero, so the order has
    /// no effect on the result.
    /// </summary>
    protected static void InitFields(CounterSet a) {
        a.Theta = 0;
        a.Eta = 0;
        a.Zeta = 0;
        a.Epsilon = 0;
        a.Delta = 0;
        a.Gamma = 0;
        a.Beta = 0;
        a.Alpha = 0;
    }
    /// <summary>
    /// This gives the same result as InitFields. It is reachable by id through Invoke with id
    /// 990656801, which returns null.
    /// </summary>
    public void ResetAll() {
        Alpha = 0;
        Beta = 0;
        Gamma = 0;
        Delta = 0;
        Epsilon = 0;
        Zeta = 0;
        Eta = 0;
        Theta = 0;
    }
    /// <summary>
    /// Only Delta, Gamma and Epsilon are checked; the other five counters are ignored. For example,
    /// Alpha = 5 with those three at 0 still returns true.
    /// </summary>
    public bool AllZero() {
        if (GetDelta() != 0) {
            return false;
        }
        if (GetGamma() != 0) {
            return false;
        }
        return GetEpsilon() == 0;
    }
    public bool DeltaIsZero() {
        return GetDelta() == 0;
    }
    public bool EpsilonIsZero() {
        return GetEpsilon() == 0;
    }
    public bool GammaIsZero() {
        return GetGamma() == 0;
    }
    /// <summary>
    /// The comparison is strict: Gamma 3 and Delta 3 give false, while Gamma 4 and Delta 3 give
    /// true.
    /// </summary>
    public bool GammaExceedsDelta() {
        return Gamma > Delta;
    }
    public int GetAlpha() {
        return Alpha;
    }
    /// <summary>
    /// Each setter returns the value it stored, so Invoke can return a setter's result directly.
    /// </summary>
    public int SetAlpha(int a) {
        Alpha = a;
        return a;
    }
    public int GetBeta() {
        return Beta;
    }
    public int SetBeta(int a) {
        Beta = a;
        return a;
    }
    public int GetDelta() {
        return Delta;
    }
    public int SetDelta(int a) {
        Delta = a;
        return a;
    }
    public int GetGamma() {
        return Gamma;
    }
    public int SetGamma(int a) {
        Gamma = a;
        return a;
    }
    public int GetEpsilon() {
        return Epsilon;
    }
    public int SetEpsilon(int a) {
        Epsilon = a;
        return a;
    }
    public int GetZeta() {
        return Zeta;
    }
    public int SetZeta(int a) {
        Zeta = a;
        return a;
    }
    public int GetEta() {
        return Eta;
    }
    public int SetEta(int a) {
        Eta = a;
        return a;
    }
    public int GetTheta() {
        return Theta;
    }
    public int SetTheta(int a) {
        Theta = a;
        return a;
    }
    /// <summary>
    /// A decoded prefix starts the text. Each counter is then appended in the order Alpha through
    /// Theta, each followed by a decoded separator. Theta comes last and has no separator after it.
    /// Delta and Epsilon are followed by the same decoded piece.
    /// </summary>
    public string Describe() {
        string text = StringDecoder2.GetString(1579449419);
        text = StringOps.ahhf(StringOps.ahhf(text, StringOps.ahhb((object)Alpha)), StringDecoder2.GetString(1579449431));
        text = StringOps.ahhf(StringOps.ahhf(text, StringOps.ahhb((object)Beta)), StringDecoder2.GetString(1579449471));
        text = StringOps.ahhf(StringOps.ahhf(text, StringOps.ahhb((object)Gamma)), StringDecoder2.GetString(1579449351));
        text = StringOps.ahhf(StringOps.ahhf(text, StringOps.ahhb((object)Delta)), StringDecoder2.GetString(1579449388));
        text = StringOps.ahhf(StringOps.ahhf(text, StringOps.ahhb((object)Epsilon)), StringDecoder2.GetString(1579449388));
        text = StringOps.ahhf(StringOps.ahhf(text, StringOps.ahhb((object)Zeta)), StringDecoder2.GetString(1579449398));
        text = StringOps.ahhf(StringOps.ahhf(text, StringOps.ahhb((object)Eta)), StringDecoder2.GetString(1579449566));
        return StringOps.ahhf(text, StringOps.ahhb((object)Theta));
    }
    /// <summary>
    /// Despite its name, every handled id writes a counter. The cast to int truncates toward zero,
    /// so 2.9 is stored as 2 and -2.9 as -2, and the original c is returned unchanged. Each counter
    /// has two ids: one writes the field directly and one goes through the setter, with the same
    /// effect.
    /// </summary>
    public override double GetDoubleWithFlag(string a, int b, double c, bool d) {
        switch (b) {
        case 1220862532:
            Theta = (int)c;
            return c;
        case 1220862531:
            Eta = (int)c;
            return c;
        case 566154705:
            Zeta = (int)c;
            return c;
        case 996374898:
            Epsilon = (int)c;
            return c;
        case 2083255042:
            Delta = (int)c;
            return c;
        case 2078748249:
            Gamma = (int)c;
            return c;
        case 1750563870:
            Beta = (int)c;
            return c;
        case 1746757504:
            Alpha = (int)c;
            return c;
        case 75142091:
            SetTheta((int)c);
            return c;
        case 505362284:
            SetEta((int)c);
            return c;
        case 735263651:
            SetZeta((int)c);
            return c;
        case 1165483844:
            SetEpsilon((int)c);
            return c;
        case 1374165931:
            SetGamma((int)c);
            return c;
        case 1444517360:
            SetDelta((int)c);
            return c;
        case 1395013260:
            SetBeta((int)c);
            return c;
        case 540146770:
            SetAlpha((int)c);
            return c;
        default:
            return base.GetDoubleWithFlag(a, b, c, d);
        }
    }
    /// <summary>
    /// The id table is the same as in GetDoubleWithFlag, but c is converted with StringOps.ahgp
    /// before it is stored. The original object c is returned, not the converted int.
    /// </summary>
    public override object __nded4f19be9a3bc56d01cb514(string a, int b, object c, bool d) {
        switch (b) {
        case 1220862532:
            Theta = StringOps.ahgp(c);
            return c;
        case 1220862531:
            Eta = StringOps.ahgp(c);
            return c;
        case 566154705:
            Zeta = StringOps.ahgp(c);
            return c;
        case 996374898:
            Epsilon = StringOps.ahgp(c);
            return c;
        case 2083255042:
            Delta = StringOps.ahgp(c);
            return c;
        case 2078748249:
            Gamma = StringOps.ahgp(c);
            return c;
        case 1750563870:
            Beta = StringOps.ahgp(c);
            return c;
        case 1746757504:
            Alpha = StringOps.ahgp(c);
            return c;
        case 75142091:
            SetTheta(StringOps.ahgp(c));
            return c;
        case 505362284:
            SetEta(StringOps.ahgp(c));
            return c;
        case 735263651:
            SetZeta(StringOps.ahgp(c));
            return c;
        case 1165483844:
            SetEpsilon(StringOps.ahgp(c));
            return c;
        case 1374165931:
            SetGamma(StringOps.ahgp(c));
            return c;
        case 1444517360:
            SetDelta(StringOps.ahgp(c));
            return c;
        case 1395013260:
            SetBeta(StringOps.ahgp(c));
            return c;
        case 540146770:
            SetAlpha(StringOps.ahgp(c));
            return c;
        default:
            return base.__nded4f19be9a3bc56d01cb514(a, b, c, d);
        }
    }
    /// <summary>
    /// Four kinds of ids are handled here. Field ids (for example 1746757504 for Alpha) and getter
    /// ids (for example 540146770 for GetAlpha) both return the counter boxed as an int. Predicate
    /// ids return the result of AllZero or the IsZero checks. Binding ids return a
    /// TargetMethodBinding, and each of those 23 ids matches a case in Invoke.
    /// </summary>
    public override object GetFlags(string a, int b, bool c, bool d, bool e) {
        switch (b) {
        case 10899767:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450075), 10899767);
        case 75142091:
            return GetTheta();
        case 203636438:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449989), 203636438);
        case 214973026:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449476), 214973026);
        case 254911342:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449574), 254911342);
        case 405712935:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450134), 405712935);
        case 428858830:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450334), 428858830);
        case 566154705:
            return Zeta;
        case 505362284:
            return GetEta();
        case 540146770:
            return GetAlpha();
        case 946786476:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580888417), 946786476);
        case 685131535:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449514), 685131535);
        case 645193219:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450184), 645193219);
        case 713113210:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450226), 713113210);
        case 1143333403:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450170), 1143333403);
        case 1044927241:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450292), 1044927241);
        case 648153001:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449866), 648153001);
        case 990656801:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450026), 990656801);
        case 996374898:
            return Epsilon;
        case 735263651:
            return GetZeta();
        case 1165483844:
            return GetEpsilon();
        case 2122976390:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450222), 2122976390);
        case 1559423682:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450336), 1559423682);
        case 1315088685:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450250), 1315088685);
        case 1907586745:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450285), 1907586745);
        case 1905302421:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449945), 1905302421);
        case 1242554293:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449954), 1242554293);
        case 1907640394:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449874), 1907640394);
        case 1632953018:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449904), 1632953018);
        case 1625831145:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579450109), 1625831145);
        case 1220862532:
            return Theta;
        case 1220862531:
            return Eta;
        case 2083255042:
            return Delta;
        case 2078748249:
            return Gamma;
        case 1750563870:
            return Beta;
        case 1746757504:
            return Alpha;
        case 1233592653:
            return AllZero();
        case 1169883633:
            return GammaIsZero();
        case 1517824914:
            return DeltaIsZero();
        case 1973125664:
            return EpsilonIsZero();
        case 1374165931:
            return GetGamma();
        case 1444517360:
            return GetDelta();
        case 1395013260:
            return GetBeta();
        default:
            return base.GetFlags(a, b, c, d, e);
        }
    }
    /// <summary>
    /// Only the sixteen value ids are handled, with the counters widened to double. Predicate and
    /// binding ids fall through to the base.
    /// </summary>
    public override double GetNumberWithFlags(string a, int b, bool c, bool d) {
        switch (b) {
        case 75142091:
            return GetTheta();
        case 505362284:
            return GetEta();
        case 566154705:
            return Zeta;
        case 540146770:
            return GetAlpha();
        case 1220862531:
            return Eta;
        case 996374898:
            return Epsilon;
        case 735263651:
            return GetZeta();
        case 1165483844:
            return GetEpsilon();
        case 1220862532:
            return Theta;
        case 2083255042:
            return Delta;
        case 2078748249:
            return Gamma;
        case 1750563870:
            return Beta;
        case 1746757504:
            return Alpha;
        case 1374165931:
            return GetGamma();
        case 1444517360:
            return GetDelta();
        case 1395013260:
            return GetBeta();
        default:
            return base.GetNumberWithFlags(a, b, c, d);
        }
    }
    /// <summary>
    /// The method behind a binding id from GetFlags is run here. Setter cases read only c[0], so c
    /// must hold at least one element. That element is converted with StringOps.ahgp, and the new
    /// value is returned. Getter and predicate results are returned boxed. ResetAll returns null.
    /// </summary>
    public override object Invoke(string a, int b, object[] c) {
        switch (b) {
        case 10899767:
            return EpsilonIsZero();
        case 203636438:
            return AllZero();
        case 214973026:
            return GetTheta();
        case 254911342:
            return SetTheta(StringOps.ahgp(c[0]));
        case 405712935:
            return SetEpsilon(StringOps.ahgp(c[0]));
        case 946786476:
            return Describe();
        case 685131535:
            return SetEta(StringOps.ahgp(c[0]));
        case 645193219:
            return GetEta();
        case 713113210:
            return GetZeta();
        case 428858830:
            return SetGamma(StringOps.ahgp(c[0]));
        case 648153001:
            return GetAlpha();
        case 2122976390:
            return SetZeta(StringOps.ahgp(c[0]));
        case 1143333403:
            return GetEpsilon();
        case 1559423682:
            return GetGamma();
        case 1315088685:
            return SetDelta(StringOps.ahgp(c[0]));
        case 1907586745:
            return GetDelta();
        case 1044927241:
            return SetBeta(StringOps.ahgp(c[0]));
        case 1905302421:
            return GetBeta();
        case 1242554293:
            return SetAlpha(StringOps.ahgp(c[0]));
        case 1907640394:
            return GammaExceedsDelta();
        case 1632953018:
            return GammaIsZero();
        case 1625831145:
            return DeltaIsZero();
        case 990656801:
            ResetAll();
            return null;
        default:
            return base.Invoke(a, b, c);
        }
    }
    /// <summary>
    /// Twenty decoded names are added in a fixed order, before the base entries.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a) {
        a.Add(StringDecoder2.GetString(1579443984));
        a.Add(StringDecoder2.GetString(1579444031));
        a.Add(StringDecoder2.GetString(1579450038));
        a.Add(StringDecoder2.GetString(1579448671));
        a.Add(StringDecoder2.GetString(1579448676));
        a.Add(StringDecoder2.GetString(1579448688));
        a.Add(StringDecoder2.GetString(1579448607));
        a.Add(StringDecoder2.GetString(1579448613));
        a.Add(StringDecoder2.GetString(1579448630));
        a.Add(StringDecoder2.GetString(1579448795));
        a.Add(StringDecoder2.GetString(1579448806));
        a.Add(StringDecoder2.GetString(1579448818));
        a.Add(StringDecoder2.GetString(1579448728));
        a.Add(StringDecoder2.GetString(1579448738));
        a.Add(StringDecoder2.GetString(1579448388));
        a.Add(StringDecoder2.GetString(1579448428));
        a.Add(StringDecoder2.GetString(1579448436));
        a.Add(StringDecoder2.GetString(1579448322));
        a.Add(StringDecoder2.GetString(1579448361));
        a.Add(StringDecoder2.GetString(1579448374));
        base.SetHandler(a);
    }
    /// <summary>
    /// The text is the same as Describe, so changing Describe also changes ToString.
    /// </summary>
    public override string ToString() {
        return Describe();
    }
}
