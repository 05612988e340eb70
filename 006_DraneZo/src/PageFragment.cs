/*
 * Renders content onto a detached page and collects the result as FragmentBlock entries in a
 * caller-supplied list. While drawing, it tracks the largest right and bottom coordinates from
 * element bounds and text start points. ReplaceContents appends the page's final operators to the
 * current list. The flushing override then packs those operators, the page, its annotations and
 * the extent into a block and starts a new list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DraneZo;
using Matrix = DraneZo.Matrix;
using Rectangle = DraneZo.Rectangle;

internal sealed partial class PageFragment : BaseFragment<FragmentOptions>
{
  public PageFragment(Document a, FragmentOptions b)
    : base(a, b, true)
  {
    this.SetCurrentOperators(new OperatorList());
  }

  public PageFragment(Page a, FragmentOptions b, IList<FragmentBlock> c, Matrix d)
    : this(a.gfcg, b)
  {
    this.butj = c;
    // The page is added and then deleted by its number, and cjat keeps the page object. gfcn gives
    // it the source page's number.
    this.cjat = a.gfcg.Pages.Add();
    a.gfcg.Pages.Delete(this.cjat.Number);
    this.cjat.gfcn(a.Number);
    this.buti = a;
    this.butk = d;
  }

  public float MaxRight() => this.butm;

  private void SetMaxRight(float a) => this.butm = a;

  public float MaxBottom() => this.butn;

  private void SetMaxBottom(float a) => this.butn = a;

  public OperatorList CurrentOperators() => this.buto;

  public void SetCurrentOperators(OperatorList a) => this.buto = a;

  protected override void ApplyLayout(SizeF a)
  {
    FormattedFragment.gdno(this.buti, this.cjat);
  }

  protected override OperatorList CreateOperatorList() => new OperatorList();

  protected override void __n82d829b3e5bcd701a24dabca(SizeF a) => this.butl = a;

  /// <summary>
  /// Extents go back to zero after the base call, so each run measures from scratch.
  /// </summary>
  public override void __n1268bfc4225875f4933cacc5(SizeF a)
  {
    base.__n1268bfc4225875f4933cacc5(a);
    this.SetMaxRight(0.0f);
    this.SetMaxBottom(0.0f);
  }

  protected override void ReplaceContents()
  {
    // Nothing is replaced unless the page's gfch result is a dwf.
    dwf dwf = this.cjat.gfch.__nae8fd4361a1b32a837d18ec9() as dwf;
    if (dwf != null)
    {
      int index;
      this.cjay.gggj().cspg().eljs();
      this.cjat.Contents.getx().Clear();
      List<Operator> operatorList = new List<Operator>();
      foreach (Operator @operator in this.cjat.Contents.getx())
        operatorList.Add(@operator);
      // The fragment's own operators in cjax are added to the page contents before cjaz is set up
      // against dwf and the page.
      this.cjat.Contents.Add((ICollection<Operator>) this.cjax);
      this.cjaz.feub(dwf);
      this.cjaz.feue(this.cjat.gfch);
      this.cjaz.feud();
      this.cjat.gfdv();
      dwf.__ncfa7bb9689eb7f02799061a5(-1);
      // The page's operators are appended to CurrentOperators, which keeps growing until the flush
      // packs it.
      for (index = 0; index < this.cjat.Contents.getx().Count; ++index)
        this.CurrentOperators().Add(this.cjat.Contents.getx()[index]);
      this.cjat.gfet();
    }
  }

  protected override Rectangle TransformRectangle(Rectangle a) => this.butk.Transform(a);

  /// <summary>
  /// The finally block runs after the base result is computed, even if the base call throws.
  /// Reassigning b only changes the local copy, since RectangleF is a value type.
  /// </summary>
  public override bool ExpandBounds(bhk a, RectangleF b)
  {
    try
    {
      return base.ExpandBounds(a, b);
    }
    finally
    {
      b = this.cjbt(b);
      // Elements with either of these two tag names do not widen the extent.
      if (a.TagName != StringTable.aavq(243639900) && a.TagName != StringTable.aavq(243634946))
      {
        this.SetMaxRight(Math.Max(this.MaxRight(), b.Right));
        this.SetMaxBottom(Math.Max(this.MaxBottom(), b.Bottom));
      }
    }
  }

  public override void ShowText(string a, PointF b)
  {
    this.TrackTextExtent(b);
    base.ShowText(a, b);
  }

  public override void ShowTextSegment(string a, PointF b)
  {
    this.TrackTextExtent(b);
    base.ShowTextSegment(a, b);
  }

  /// <summary>
  /// The right edge is estimated as the start X plus acsj + acsk for each entry. For X = 100 with
  /// entries (5, 1) and (6, 0), the estimate is 112. The bottom uses only the start Y.
  /// </summary>
  private void TrackTextExtent(PointF a)
  {
    float num = a.X;
    foreach (tv judgedFont in (IEnumerable<tv>) this.aevh().__nd6a37c687a301251c3dcb5b3().cndv())
      num += judgedFont.acsj() + judgedFont.acsk();
    this.SetMaxRight(Math.Max(this.MaxRight(), num));
    float y = a.Y;
    this.SetMaxBottom(Math.Max(this.MaxBottom(), y));
  }

  public override void __n0ebee4725e605553906408f8()
  {
    base.__n0ebee4725e605553906408f8();
    FragmentBlock block = new FragmentBlock();
    foreach (Operator op in this.CurrentOperators())
      block.fvkc().Add(op);
    // Giving the fragment a new list keeps later operators out of the block just stored.
    this.SetCurrentOperators(new OperatorList());
    block.fvkh(this.cjat);
    block.fvkf(this.cjat.Annotations);
    block.fvkj(new PointF(this.MaxRight(), this.MaxBottom()));
    ((ICollection<FragmentBlock>) this.butj).Add(block);
  }

  protected override void ResetState()
  {
  }
}
