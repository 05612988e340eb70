/*
 * Walks laid-out page elements to group text into lines, compare pieces of text, carry vector
 * scaling settings and record link areas. TextLineGroup keeps one line of items inside its
 * BoundsTracker, snaps text blocks to a shared baseline and measures the line. ElementRelations
 * answers yes/no questions about two items from their bounds, font sizes and gaps; these are the
 * tests used to decide which pieces of text join a line. TransformSettings parses and prints a
 * four-number transform with an optional isotropic size and hands it to a render context.
 * BoundsRecorder is a visitor that records, per page, the rectangles of URI and page-number links,
 * with a transform stack that follows group nesting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Threading;

internal class TextLineGroup : ShapeGroup2 {
  private float _baseline = -1f;
  internal TextLineGroup() {}
  /// <summary>
  /// Passes the whole list to BoundsTracker.dmmc instead of adding items one by one, so AddElement
  /// and its baseline snapping are not applied to these items.
  /// </summary>
  internal TextLineGroup(System.Collections.Generic.List<LayoutItem3> l) {
    BoundsTracker.dmmc(l);
  }
  internal TextLineGroup(LayoutItem3 par) {
    // Copying from another group flattens it: its items are added one at a time, so each
    // BlockWrapper among them is aligned to this group's baseline.
    if ((par) is TextLineGroup) {
      TextLineGroup pb = (TextLineGroup) par;
      for (int i = 0; i < pb.GetItemCount(); i++) {
        AddElement(pb[i]);
      }
    } else AddElement(par);
  }
  internal PositionedItem CreateSegment(int index) {
    int lineIndex = 0;
    int i = index;
    // The line index is fixed at 0 because the indexer only accepts a tracker that holds exactly
    // one line.
    PositionedItem m = new PositionedItem(lineIndex, i, this.BoundsTracker);
    return m;
  }
  internal override bool AddElement(LayoutItem3 p0) {
    // Alignment runs before the base add, so the item is already at the shared baseline when the
    // group stores it.
    if (p0 is BlockWrapper) {
      AlignToBaseline((BlockWrapper) p0);
    }
    return base.AddElement(p0);
  }
  private void AlignToBaseline(BlockWrapper p0) {
    // -1 marks "no baseline yet". The first BlockWrapper sets the baseline to its Y. Later ones
    // keep their X and are moved to that Y.
    if (_baseline.Equals(-1f)) {
      this._baseline = p0.__n06b793584f3feab7cd190933().Y;
    } else {
      if (!p0.__n06b793584f3feab7cd190933().Y.Equals(_baseline)) {
        p0.SetPosition(new System.Drawing.PointF(p0.__n06b793584f3feab7cd190933().X, _baseline));
      }
    }
  }
  internal void OffsetAll(System.Drawing.PointF p0) {
    for (int i = 0; i < GetItemCount(); i++) {
      System.Drawing.PointF p = this[i].__n06b793584f3feab7cd190933();
      this[i].SetPosition(new System.Drawing.PointF(p.X + p0.X, p.Y + p0.Y));
    }
  }
  /// <summary>
  /// Returns the mean of the n item widths and the n-1 gaps between neighbours, divided by 2n-1
  /// terms. Example: widths 10 and 20 with a gap of 3 give (20 + 10 + 3) / 3 = 11. An empty group
  /// gives 0.
  /// </summary>
  internal override float GetWidth() {
    float v = GetItemCount() > 0 ? this[GetItemCount() - 1].GetWidth() : 0;
    for (int i = 0; i < GetItemCount() - 1; i++) {
      v += (float) TextBlockGeometry.HorizontalGap(this[i], this[i + 1]);
      v += this[i].GetWidth();
    }
    return GetItemCount() > 0 ? v / (2 * GetItemCount() - 1) : 0;
  }
  internal LayoutItem3 this[int index] {
    get {
      // With zero lines this check throws InvalidOperationException. With more than one line,
      // GetSingleCount throws ArgumentException first.
      if (GetSingleCount() != 1) throw new System.InvalidOperationException(StringTable5.Lookup(-844707883));
      if (index < 0 || index >= BoundsTracker[0].Count) throw new System.InvalidOperationException(StringTable5.Lookup(-844708073));
      return BoundsTracker[0][index];
    }
  }
  internal bool ContainsItem(LayoutItem3 p0) {
    // Compares by reference through the object cast, so an equal but distinct item is not found.
    foreach (PositionedItem l in this) if ((object) l.czxu() == p0) return true;
    return false;
  }
  /// <summary>
  /// Returns the tallest label height measured with each BlockWrapper's own font. ScriptTextBlocks
  /// are searched twice: through their own enumeration and through their element collection. Other
  /// item kinds add nothing, so a group without labels gives 0.
  /// </summary>
  internal float GetMaxHeight() {
    float m = 0;
    foreach (PositionedItem l in this) {
      if (l.czxu() is BlockWrapper) {
        m = Math.Max(m, ((BlockWrapper) l.czxu()).fxzh().MeasureSize(((BlockWrapper) l.czxu()).GetLabel()).Height);
        continue;
      }
      if (l.czxu() is ScriptTextBlock) {
        ScriptTextBlock table = (ScriptTextBlock) l.czxu();
        foreach (PositionedItem row in table) m = MaxLabelHeight(m, row);
        ElementCollection4 lc = table.ToElementCollection();
        foreach (PositionedItem root in lc) m = MaxLabelHeight(m, root);
      }
    }
    return m;
  }
  private static float MaxLabelHeight(float m, PositionedItem row) {
    if (row.czxu() is BlockWrapper) {
      BlockWrapper p = (BlockWrapper) row.czxu();
      m = Math.Max(m, p.fxzh().MeasureSize(p.GetLabel()).Height);
    }
    return m;
  }
  /// <summary>
  /// Sums the measures of all items. Gaps between them are not counted.
  /// </summary>
  internal override float GetMeasure() {
    float e = 0;
    foreach (PositionedItem tl in this) {
      e += tl.czxu().GetMeasure();
    }
    return e;
  }
  internal int GetSingleCount() {
    if (GetCount() > 1) throw new System.ArgumentException(StringTable5.Lookup(-844707940));
    return GetCount();
  }
  internal override PointF __n06b793584f3feab7cd190933() {
    // The group's position is that of its first item, so reading it on an empty group throws from
    // the indexer.
    return this[0].__n06b793584f3feab7cd190933();
  }
  internal override void SetPosition(PointF p0) {
    base.SetPosition(p0);
  }
  internal int GetItemCount() {
    int num = 0;
    // Unlike the indexer, this returns 0 instead of throwing when BoundsTracker.dmnd() is not 1.
    if (BoundsTracker.dmnd() == 1) {
      num = BoundsTracker[0].Count;
    }
    return num;
  }
}
internal sealed class TransformSettings : ValueBase3 {
  /// <summary>
  /// Holds the four transform numbers read by Parse. While this stays null, WriteTo switches the
  /// transform off and ToString prints only the keyword.
  /// </summary>
  private float[] widths;
  private Aspose.Pcl.Vector.ScalingType _scalingType;
  /// <summary>
  /// -1 means no isotropic size was parsed. ToString prints the size pair only when the width
  /// differs from -1.
  /// </summary>
  private float _isotropicWidth = -1;
  private float _isotropicHeight = -1;
  public TransformSettings() {
    Init();
  }
  private void Init() {
    _scalingType = Aspose.Pcl.Vector.ScalingType.Anisotropic;
  }
  public override string GetKeyword() {
    return StringTable5.Lookup(-844203761);
  }
  public float[] GetTransformMatrix() {
    return this.widths;
  }
  public void SetTransformMatrix(float[] widths) {
    this.widths = widths;
  }
  public Aspose.Pcl.Vector.ScalingType GetScalingType() {
    return _scalingType;
  }
  public void SetScalingType(Aspose.Pcl.Vector.ScalingType rule) {
    _scalingType = rule;
  }
  public float GetIsotropicWidth() {
    return _isotropicWidth;
  }
  public void SetIsotropicWidth(float radius) {
    _isotropicWidth = radius;
  }
  public float GetIsotropicHeight() {
    return _isotropicHeight;
  }
  public void SetIsotropicHeight(float radius) {
    _isotropicHeight = radius;
  }
  /// <summary>
  /// Skips the first two characters, then reads exactly four numbers. An optional scaling-type code
  /// follows. Only when that code maps to Isotropic and more tokens remain does it read a width and
  /// a height. Input of two characters or fewer leaves every field unchanged. The result is always
  /// 0.
  /// </summary>
  public override int Parse(string str) {
    if (str.Length > 2) {
      Tokenizer tokenizer = new Tokenizer(str.Substring(2), StringTable5.Lookup(-844202225));
      widths = new float[4];
      int i = 0;
      for (i = 0; i < 4; i++) widths[i] = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
      if (tokenizer.gwth()) _scalingType = ScalingTypeMap.GetScalingType(int.Parse(tokenizer.gwti()));
      if (tokenizer.gwth() && _scalingType.Equals(Aspose.Pcl.Vector.ScalingType.Isotropic)) {
        _isotropicWidth = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
        _isotropicHeight = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
      }
    }
    return 0;
  }
  /// <summary>
  /// Picks one of three render-context calls. With no matrix it passes false. Isotropic scaling
  /// sends the matrix together with the isotropic width and height. Any other scaling type sends
  /// only the matrix and the type.
  /// </summary>
  public override void WriteTo(RenderContext2 pc) {
    if (this.widths == null) {
      pc.__nb905b5d755922750d24dffae().__na0d824764badb6bfcc0ab3a8(false);
      return;
    }
    if (_scalingType.Equals(Aspose.Pcl.Vector.ScalingType.Isotropic)) {
      pc.__nb905b5d755922750d24dffae().__n9e087d7519c9c2ff99ca48b5(new TransformData(widths, _scalingType, _isotropicWidth, _isotropicHeight));
    } else {
      pc.__nb905b5d755922750d24dffae().__ne7b0125500da866a5e48da1d(new TransformData(widths, _scalingType));
    }
  }
  /// <summary>
  /// Writes the keyword, the four numbers joined by commas, the scaling type as an integer and, if
  /// set, the isotropic width and height, then ends with ';'.
  /// </summary>
  public override string ToString() {
    StringBuilder s = new StringBuilder(StringTable5.Lookup(-844203761));
    if (widths != null) {
      foreach (float w in this.widths) {
        s.Append(__n7504658cfab83d4f65d4ef0a(w, null));
        s.Append(',');
      }
      // Drops the comma after the last number, then puts one back to separate the numbers from the
      // scaling-type code.
      s.Remove(s.Length - 1, 1);
      s.Append(',');
      s.Append((int) _scalingType);
      if (_isotropicWidth != -1) {
        s.Append(',');
        s.Append(__n7504658cfab83d4f65d4ef0a(_isotropicWidth, null));
        s.Append(',');
        s.Append(__n7504658cfab83d4f65d4ef0a(_isotropicHeight, null));
      }
    }
    s.Append(';');
    return s.ToString();
  }
}
internal sealed class AsciiStreamWriter : StreamOperationBase {
  /// <summary>
  /// Pulls buffers from the source in turn and writes the ASCII bytes of each buffer's text.
  /// Characters outside ASCII become '?'. Because this is a do-while loop, the first buffer is
  /// written before it is checked. The loop stops at the first fetched buffer that reports closed,
  /// and that buffer is not written.
  /// </summary>
  public override void WriteTextToStream() {
    try {
      BufferedStream os = new BufferedStream(this.dtqw);
      IByteBuffer op = this.dtqv.__nf6ebd2ebc6f7b9013648394e().ectd();
      do {
        byte[] b = System.Text.Encoding.ASCII.GetBytes(op.ToString());
        os.Write(b, 0, b.Length);
      } while (!(op = this.dtqv.__nf6ebd2ebc6f7b9013648394e().ectd()).IsClosed());
      os.Flush();
    } catch (System.Threading.ThreadInterruptedException) {
    } catch (System.IO.IOException ex) {
      throw new System.Exception(ex.Message, ex);
    }
  }
}
internal struct PointTriple {
  private System.Drawing.PointF _first;
  private System.Drawing.PointF _second;
  private System.Drawing.PointF _third;
  public System.Drawing.PointF GetFirst() {
    return this._first;
  }
  public void SetFirst(System.Drawing.PointF tl) {
    this._first = tl;
  }
  public System.Drawing.PointF GetSecond() {
    return this._second;
  }
  public void SetSecond(System.Drawing.PointF bl) {
    this._second = bl;
  }
  public System.Drawing.PointF GetThird() {
    return this._third;
  }
  public void SetThird(System.Drawing.PointF tr) {
    this._third = tr;
  }
}
internal sealed class ElementRelations {
  internal static bool AreAdjacent(LayoutItem3 p0, LayoutItem3 p1) {
    return IsCloseEnough(p0, p1);
  }
  internal static bool IsFarFromGroup(LayoutItem3 p0, ScriptTextBlock t) {
    // Returns true when the vertical overlap ratio of the item and the block is above 0.3.
    double i = TextBlockGeometry.VerticalOverlapRatio(p0, (LayoutItem3) t);
    return i > 0.3f ? true : false;
  }
  /// <summary>
  /// Joins the two bounds and asks the page for elements within that area, using a 0.1 tolerance.
  /// The pair counts as isolated only if at most two elements are found. Any null argument gives
  /// false.
  /// </summary>
  internal static bool IsIsolatedPair(LayoutItem3 p0, LayoutItem3 p1, PageLayout2 sizeRule) {
    if (p0 == null || p1 == null || sizeRule == null) return false;
    bool isBelong = true;
    System.Drawing.RectangleF joinRect = System.Drawing.RectangleF.Union(p0.GetBounds2(), p1.GetBounds2());
    ElementCollection4 pgs = sizeRule.SelectWithin(joinRect, 0.1f);
    if (pgs.fxxs() > 2) isBelong = false;
    return isBelong;
  }
  internal static bool JoinsWordBoundary(BlockWrapper tf, BlockWrapper next, ScriptLevel group) {
    // True if the next label starts with a boundary character or the current one ends with one.
    // Both labels must be non-empty, or indexing throws.
    if (ScriptAligner.IsBoundaryChar(next.GetLabel()[0])) return true;
    return ScriptAligner.IsBoundaryChar(tf.GetLabel()[tf.GetLabel().Length - 1]);
  }
  private static bool IsLinePartBelongRule(LayoutItem3 p0, LayoutItem3 p1) {
    // True only when p1 lies strictly inside p0 horizontally, meaning p0 starts further left and
    // ends further right.
    if (p0.GetBounds2().Left < p1.GetBounds2().Left) return p1.GetBounds2().Right < p0.GetBounds2().Right;
    return false;
  }
  /// <summary>
  /// Decides whether p1 is a small fragment, such as a super- or subscript, beside p0. p0's
  /// __n9f38effce59a74136c93efcb value must exceed p1's. When the AppContext flag is set, p0 must
  /// also be more than 1.2 times taller. The two must be close: both gaps under 0.75, unless p1
  /// lies inside p0 horizontally, in which case only the vertical gap is tested. The result is true
  /// when vertical overlap is above 0.3 and horizontal overlap is below 0.25, with no word space
  /// between them and no matching superscript ending in p0.
  /// </summary>
  internal static bool IsSeparateFragment(LayoutItem3 p0, LayoutItem3 p1) {
    if (p0 == null || p1 == null) return false;
    if (p1.GetMeasure() <= 0.0001) return false;
    bool result = false;
    bool check = true;
    if (AppContext.epxd().epwz().dkoo()) {
      System.Drawing.RectangleF p0rect = p0.GetBounds2();
      check = p0rect.Height / p1.GetBounds2().Height > 1.2f;
    }
    if (p0.__n9f38effce59a74136c93efcb() > p1.__n9f38effce59a74136c93efcb()) {
      if (check) {
        if (IsLinePartBelongRule(p0, p1) || TextBlockGeometry.HorizontalGap(p0, p1) < 0.75) {
          if (TextBlockGeometry.VerticalGap(p0, p1) < 0.75) {
            double proportion = TextBlockGeometry.VerticalOverlapRatio(p0, p1);
            double intersection = TextBlockGeometry.HorizontalOverlapRatio(p0, p1);
            ScriptTextBlock tp = p1 is ScriptTextBlock ? (ScriptTextBlock) p1 : null;
            bool space = false;
            if (!IsLinePartBelongRule(p0, p1)) {
              StyledFont ts = null;
              if (tp != null) ts = tp.GetLastFont();
              else if (p1 is BlockWrapper) ts = ((BlockWrapper) p1).fxzg();
              if (ts != null) {
                System.Drawing.RectangleF _p0 = p0.GetBounds2();
                // Uses the smaller of the two edge distances. A space counts if that distance is
                // at least 60% of a space in p1's font; the width comes from the fallback font
                // when the glyph is missing.
                float dist = Math.Min(Math.Abs(_p0.Left - p1.GetBounds2().Right), Math.Abs(p0.GetBounds2().Right - p1.GetBounds2().Left));
                float field;
                if (ts.Font().crxl()[' '] == null) field = AppContext.epww().Font().cryz(' ', ts.Size());
                else field = ts.GetCharWidth(' ');
                if (dist >= field * 0.6f) space = true;
              }
            }
            bool isTable = false;
            if (p0 is ScriptTextBlock) isTable = ((ScriptTextBlock) p0).EndsWithSuperscriptAt(p1.GetBounds2().Bottom);
            // Strong overlap both ways, with each ratio at least 0.5, means the two items share
            // the same area and are not fragments.
            if (proportion >= 0.5 && intersection >= 0.5) result = false;
            else if (proportion > 0.3f && intersection < 0.25 && !space && !isTable) result = true;
          }
        }
      }
    }
    return result;
  }
  internal static bool HasMatchingStyle(LayoutItem3 p0, LayoutItem3 p1) {
    BlockWrapper t0 = p0 as BlockWrapper;
    BlockWrapper t1 = p1 as BlockWrapper;
    if (t0 != null && t1 != null) {
      StyledFont s1 = t0.fxzh();
      StyledFont s2 = t1.fxzh();
      if (s1 == null || s2 == null) return s1 == s2;
      // Two BlockWrappers match when fxyv() is equal and the larger font size is less than 1.7
      // times the smaller. Sizes 10 and 16 give 1.6 and match; sizes 10 and 18 give 1.8 and do
      // not.
      return t0.fxyv().Equals(t1.fxyv()) && Math.Max(s1.Size(), s2.Size()) / Math.Min(s1.Size(), s2.Size()) < 1.7f;
    }
    // Reaching here means at most one item is a BlockWrapper. Result is true only when neither is
    // one, since both casts then gave null.
    bool result = (t0 == t1);
    if (p0 != null && p1 != null) {
      if (result && Math.Max(p0.__n9f38effce59a74136c93efcb(), p1.__n9f38effce59a74136c93efcb()) / Math.Min(p0.__n9f38effce59a74136c93efcb(), p1.__n9f38effce59a74136c93efcb()) < 1.7f) return true;
      // Any pair where one item is a fragment of the other also counts as a style match, so
      // superscripts stay attached to the text they belong to.
      if (IsSeparateFragment(p0, p1) || IsSeparateFragment(p1, p0)) return true;
      else return false;
    } else {
      return result;
    }
  }
  /// <summary>
  /// Items with a measure near zero never join. For the rest, the style must match and the
  /// horizontal gap must be smaller than a space: the space width of p1's fxzg() font, or the
  /// AppContext default when p1 has no such font.
  /// </summary>
  internal static bool IsCloseEnough(LayoutItem3 p0, LayoutItem3 p1) {
    if (p0.GetMeasure() <= 0.0001 || p1.GetMeasure() <= 0.0001) return false;
    if (!HasMatchingStyle(p0, p1)) return false;
    BlockWrapper t1 = p1 as BlockWrapper;
    StyledFont font = t1 != null ? t1.fxzg() : null;
    double horizontal = TextBlockGeometry.HorizontalGap(p0, p1);
    float proportion;
    if (font == null) proportion = AppContext.epxd().epwx();
    else proportion = TextBlockGeometry.GetSpaceWidth(font);
    return horizontal < proportion;
  }
}
internal sealed class BoundsRecorder : ElementVisitor {
  /// <summary>
  /// Starts at 0 and goes up with each OnNewPage, so elements visited before the first page event
  /// are filed under 0.
  /// </summary>
  private int _pageIndex;
  private IDictionary<int, List<RectangleF>> _rectsByPage = new Dictionary<int, List<RectangleF>>();
  private IDictionary<int, IDictionary<ActionReader, RectangleF>> _rectsByPageAndKey = new Dictionary<int, IDictionary<ActionReader, RectangleF>>();
  private TransformMatrix2 _transform = new TransformMatrix2();
  private readonly Stack<TransformMatrix2> _transformStack = new Stack<TransformMatrix2>();
  public BoundsRecorder() {}
  internal IDictionary<int, List<RectangleF>> GetRectsByPage() {
    return _rectsByPage;
  }
  internal IDictionary<int, IDictionary<ActionReader, RectangleF>> GetRectsByPageAndKey() {
    return _rectsByPageAndKey;
  }
  public override void OnNewPage(ResizableBox box) {
    _pageIndex++;
  }
  /// <summary>
  /// Saves the current transform and prepends the holder's options only for pending holders.
  /// PopTransform uses the same test, so each push is undone by the matching end event.
  /// </summary>
  private void PushTransform(IOptionsHolder holder) {
    if (FontChecks.IsPending(holder)) {
      _transformStack.Push(_transform.ceyp());
      _transform.ceyc(holder.GetOptions(), MatrixOrder.Prepend);
    }
  }
  private void PopTransform(IOptionsHolder holder) {
    if (FontChecks.IsPending(holder)) {
      _transform = _transformStack.Pop();
    }
  }
  private static bool IsTrackable(ActionReader action) {
    if (action == null) return false;
    // Trackable actions are URIs with a non-empty target and go-to actions whose jump type is
    // PageNum.
    if (action.byks() == ElementKind3.Uri && !string.IsNullOrEmpty(action.bykr())) return true;
    if (action.byks() == ElementKind3.GoTo) return action.bykt() == SlideJumpType.PageNum;
    return false;
  }
  private void AddKeyedRect(ActionReader action, RectangleF rect) {
    IDictionary<ActionReader, RectangleF> rects;
    bool found = _rectsByPageAndKey.TryGetValue(_pageIndex, out rects);
    if (!found) {
      rects = new Dictionary<ActionReader, RectangleF>();
      _rectsByPageAndKey.Add(_pageIndex, rects);
    }
    RectangleF existing;
    // Only the first rectangle seen for an action on a page is stored, mapped through the current
    // transform. Later rectangles for the same action on that page are ignored.
    if (!found || !rects.TryGetValue(action, out existing)) {
      rects.Add(action, _transform.cexz(rect));
    }
  }
  private void AddPageRect(ActionReader action) {
    if (action.bykt() != SlideJumpType.PageNum) return;
    List<RectangleF> rects;
    // Groups rectangles by the link's target page number rather than by the page being visited,
    // and skips a rectangle already in that list.
    bool found = _rectsByPage.TryGetValue(action.byku(), out rects);
    if (!found) {
      rects = new List<RectangleF>();
      _rectsByPage.Add(action.byku(), rects);
    }
    if (!found || !rects.Contains(action.bykp())) {
      rects.Add(action.bykp());
    }
  }
  public override void OnElementBegin(GroupElement2 element) {
    try {
      if (AppContext.epxd().epwz().dkmz()) return;
      ActionReader action = element.__n3fa2279ce681031dc3ea2935();
      if (!IsTrackable(action)) return;
      AddKeyedRect(action, new BoundsCalculator4().gpga(element));
      // When dkou() returns a value, only the keyed rectangle is kept and the per-target-page list
      // is left alone.
      if (AppContext.epxd().epwz().dkou() != null) return;
      AddPageRect(action);
    } finally {
      PushTransform(element);
    }
  }
  public override void OnElementEnd(GroupElement2 element) {
    PopTransform(element);
  }
  public override void OnElementPositioned(ImageElement5 element) {
    if (AppContext.epxd().epwz().dkmz()) return;
    ActionReader action = element.GetMetadata();
    if (!IsTrackable(action)) return;
    AddKeyedRect(action, element.GetBounds());
    if (AppContext.epxd().epwz().dkou() != null) return;
    AddPageRect(action);
  }
  public override void OnFragmentVisited(PathElement element) {
    if (AppContext.epxd().epwz().dkmz()) return;
    ActionReader action = element.__n3fa2279ce681031dc3ea2935();
    if (!IsTrackable(action)) return;
    AddKeyedRect(action, new BoundsCalculator4().gpga(element));
    if (AppContext.epxd().epwz().dkou() != null) return;
    AddPageRect(action);
  }
  public override void OnPageReference(TextElement element) {
    // Page references only feed the per-target-page lists, so they are skipped under the same two
    // settings that stop the other callbacks from adding page rectangles.
    if (AppContext.epxd().epwz().dkmz() || AppContext.epxd().epwz().dkou() != null) return;
    if (element.cifw() == null) return;
    AddPageRect(element.cifw());
  }
}
