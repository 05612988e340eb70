/*
 * Picks out, from operators passed to it one at a time through Visit, those that match one sample
 * operator given at construction, and collects them in visit order in the Selected list. Each
 * Visit overload tests the sample against the visited operator's kind, and on a match it appends
 * the visited operator, not the sample. Most overloads match when the sample is an instance of the
 * same type. The text overloads also accept a broader family of samples, the Do overload also
 * compares names, and the BT and ET overloads require an exact type. The list is shared by all
 * visits and is only ever appended to, so one selector gathers results across every operator it is
 * shown.
 */
using System.Collections.Generic;
using DraneZo.Operators;

#nullable disable
namespace DraneZo
{
  public sealed class OperatorSelector : IOperatorSelector
  {
    /// <summary>
    /// Grows by one entry per match, in visit order, and is never cleared here, so an operator
    /// visited twice is added twice. Because it is internal, code in the same assembly can read or
    /// change it directly as well as through Selected.
    /// </summary>
    internal List<Operator> SelectedOperators;
    /// <summary>
    /// The sample that decides what each Visit accepts. Only the constructors set it, so a selector
    /// keeps the same criterion for its whole lifetime.
    /// </summary>
    private Operator targetOperator;

    /// <summary>
    /// The sample stays null here. Every is check is false for null, so these visits select
    /// nothing, and so do the BT and ET visits.
    /// </summary>
    public OperatorSelector()
    {
      this.SelectedOperators = new List<Operator>();
    }

    /// <summary>
    /// Pass the operator to look for. Its runtime type, and for a Do also its Name, decides which
    /// visited operators are collected.
    /// </summary>
    public OperatorSelector(Operator op)
    {
      this.SelectedOperators = new List<Operator>();
      this.targetOperator = op;
    }

    /// <summary>
    /// Returns the same list object as SelectedOperators, not a copy. Later visits and any caller
    /// writing through this IList therefore change the same collection.
    /// </summary>
    public IList<Operator> Selected => (IList<Operator>) this.SelectedOperators;

    /// <summary>
    /// Most overloads below follow this pattern. The is test also succeeds when the sample's type
    /// derives from SetLineJoin, and the stored item is the visited parameter, not the sample.
    /// </summary>
    public void Visit(SetLineJoin j)
    {
      if (!(this.targetOperator is SetLineJoin))
        return;
      this.Selected.Add((Operator) j);
    }

    public void Visit(EX EX)
    {
      if (!(this.targetOperator is EX))
        return;
      this.Selected.Add((Operator) EX);
    }

    public void Visit(ET ET)
    {
      // This uses exact type equality rather than is, so a sample whose type derives from
      // BlockTextOperator or ET does not match. A null sample returns here before GetType is
      // called.
      if (this.targetOperator == null || (this.targetOperator.GetType() != typeof (BlockTextOperator) && this.targetOperator.GetType() != typeof (ET)))
        return;
      this.Selected.Add((Operator) ET);
    }

    public void Visit(EMC EMC)
    {
      if (!(this.targetOperator is EMC))
        return;
      this.Selected.Add((Operator) EMC);
    }

    public void Visit(EI EI)
    {
      if (!(this.targetOperator is EI))
        return;
      this.Selected.Add((Operator) EI);
    }

    public void Visit(DP DP)
    {
      if (!(this.targetOperator is DP))
        return;
      this.Selected.Add((Operator) DP);
    }

    public void Visit(DraneZo.Operators.Do Do)
    {
      // A Do sample whose Name is null selects every Do visited. With a non-null Name, only a Do
      // whose Name equals it by == is selected: for a sample named Fm1, a visited Do named Fm1 is
      // added and one named Fm2 is skipped.
      if (!(this.targetOperator is DraneZo.Operators.Do) || (this.targetOperator as DraneZo.Operators.Do).Name != null && !((this.targetOperator as DraneZo.Operators.Do).Name == Do.Name))
        return;
      this.Selected.Add((Operator) Do);
    }

    public void Visit(SetCharWidthBoundingBox d1)
    {
      if (!(this.targetOperator is SetCharWidthBoundingBox))
        return;
      this.Selected.Add((Operator) d1);
    }

    public void Visit(SetCharWidth d0)
    {
      if (!(this.targetOperator is SetCharWidth))
        return;
      this.Selected.Add((Operator) d0);
    }

    public void Visit(SetDash d)
    {
      if (!(this.targetOperator is SetDash))
        return;
      this.Selected.Add((Operator) d);
    }

    public void Visit(SetColorSpaceStroke CS)
    {
      if (!(this.targetOperator is SetColorSpaceStroke))
        return;
      this.Selected.Add((Operator) CS);
    }

    public void Visit(SetColorSpace cs)
    {
      if (!(this.targetOperator is SetColorSpace))
        return;
      this.Selected.Add((Operator) cs);
    }

    public void Visit(ConcatenateMatrix cm)
    {
      if (!(this.targetOperator is ConcatenateMatrix))
        return;
      this.Selected.Add((Operator) cm);
    }

    public void Visit(CurveTo c)
    {
      if (!(this.targetOperator is CurveTo))
        return;
      this.Selected.Add((Operator) c);
    }

    public void Visit(BX BX)
    {
      if (!(this.targetOperator is BX))
        return;
      this.Selected.Add((Operator) BX);
    }

    public void Visit(BT BT)
    {
      // Same exact-type rule as the ET visit: only a sample that is exactly BlockTextOperator or
      // BT matches, and a null sample matches nothing.
      if (this.targetOperator == null || (this.targetOperator.GetType() != typeof (BlockTextOperator) && this.targetOperator.GetType() != typeof (BT)))
        return;
      this.Selected.Add((Operator) BT);
    }

    public void Visit(BMC BMC)
    {
      if (!(this.targetOperator is BMC))
        return;
      this.Selected.Add((Operator) BMC);
    }

    public void Visit(BI BI)
    {
      if (!(this.targetOperator is BI))
        return;
      this.Selected.Add((Operator) BI);
    }

    public void Visit(BDC BDC)
    {
      if (!(this.targetOperator is BDC))
        return;
      this.Selected.Add((Operator) BDC);
    }

    /// <summary>
    /// The fill-and-stroke overloads each test only their own type. A FillStroke sample picks up an
    /// EOFillStroke or a close-path variant only if that type derives from FillStroke.
    /// </summary>
    public void Visit(FillStroke B)
    {
      if (!(this.targetOperator is FillStroke))
        return;
      this.Selected.Add((Operator) B);
    }

    public void Visit(ClosePathFillStroke b)
    {
      if (!(this.targetOperator is ClosePathFillStroke))
        return;
      this.Selected.Add((Operator) b);
    }

    public void Visit(EOFillStroke B_)
    {
      if (!(this.targetOperator is EOFillStroke))
        return;
      this.Selected.Add((Operator) B_);
    }

    public void Visit(ClosePathEOFillStroke b_)
    {
      if (!(this.targetOperator is ClosePathEOFillStroke))
        return;
      this.Selected.Add((Operator) b_);
    }

    public void Visit(MoveToNextLineShowText a)
    {
      // Matches a MoveToNextLineShowText sample, or any sample for which
      // Operator.IsTextShowOperator returns true. The Tj and TJ visits and the one below use the
      // same two-way test, so a single such sample can collect all four kinds of text-showing
      // operator.
      if (!(this.targetOperator is MoveToNextLineShowText) && !Operator.IsTextShowOperator(this.targetOperator))
        return;
      this.Selected.Add((Operator) a);
    }

    public void Visit(SetSpacingMoveToNextLineShowText __)
    {
      if (!(this.targetOperator is SetSpacingMoveToNextLineShowText) && !Operator.IsTextShowOperator(this.targetOperator))
        return;
      this.Selected.Add((Operator) __);
    }

    public void Visit(EOFill f_)
    {
      if (!(this.targetOperator is EOFill))
        return;
      this.Selected.Add((Operator) f_);
    }

    public void Visit(Fill f)
    {
      if (!(this.targetOperator is Fill))
        return;
      this.Selected.Add((Operator) f);
    }

    public void Visit(ObsoleteFill F)
    {
      if (!(this.targetOperator is ObsoleteFill))
        return;
      this.Selected.Add((Operator) F);
    }

    public void Visit(SetGray g)
    {
      if (!(this.targetOperator is SetGray))
        return;
      this.Selected.Add((Operator) g);
    }

    public void Visit(SetGrayStroke G)
    {
      if (!(this.targetOperator is SetGrayStroke))
        return;
      this.Selected.Add((Operator) G);
    }

    public void Visit(GS gs)
    {
      if (!(this.targetOperator is GS))
        return;
      this.Selected.Add((Operator) gs);
    }

    public void Visit(ClosePath h)
    {
      if (!(this.targetOperator is ClosePath))
        return;
      this.Selected.Add((Operator) h);
    }

    public void Visit(SetFlat i)
    {
      if (!(this.targetOperator is SetFlat))
        return;
      this.Selected.Add((Operator) i);
    }

    public void Visit(ID ID)
    {
      if (!(this.targetOperator is ID))
        return;
      this.Selected.Add((Operator) ID);
    }

    public void Visit(SetLineCap J)
    {
      if (!(this.targetOperator is SetLineCap))
        return;
      this.Selected.Add((Operator) J);
    }

    public void Visit(SetCMYKColor k)
    {
      if (!(this.targetOperator is SetCMYKColor))
        return;
      this.Selected.Add((Operator) k);
    }

    public void Visit(SetCMYKColorStroke K)
    {
      if (!(this.targetOperator is SetCMYKColorStroke))
        return;
      this.Selected.Add((Operator) K);
    }

    public void Visit(LineTo l)
    {
      if (!(this.targetOperator is LineTo))
        return;
      this.Selected.Add((Operator) l);
    }

    public void Visit(MoveTo m)
    {
      if (!(this.targetOperator is MoveTo))
        return;
      this.Selected.Add((Operator) m);
    }

    public void Visit(SetMiterLimit M)
    {
      if (!(this.targetOperator is SetMiterLimit))
        return;
      this.Selected.Add((Operator) M);
    }

    public void Visit(MP MP)
    {
      if (!(this.targetOperator is MP))
        return;
      this.Selected.Add((Operator) MP);
    }

    public void Visit(EndPath n)
    {
      if (!(this.targetOperator is EndPath))
        return;
      this.Selected.Add((Operator) n);
    }

    public void Visit(GSave q)
    {
      if (!(this.targetOperator is GSave))
        return;
      this.Selected.Add((Operator) q);
    }

    public void Visit(GRestore Q)
    {
      if (!(this.targetOperator is GRestore))
        return;
      this.Selected.Add((Operator) Q);
    }

    public void Visit(Re re)
    {
      if (!(this.targetOperator is Re))
        return;
      this.Selected.Add((Operator) re);
    }

    public void Visit(SetRGBColor rg)
    {
      if (!(this.targetOperator is SetRGBColor))
        return;
      this.Selected.Add((Operator) rg);
    }

    public void Visit(SetRGBColorStroke RG)
    {
      if (!(this.targetOperator is SetRGBColorStroke))
        return;
      this.Selected.Add((Operator) RG);
    }

    public void Visit(SetColorRenderingIntent ri)
    {
      if (!(this.targetOperator is SetColorRenderingIntent))
        return;
      this.Selected.Add((Operator) ri);
    }

    public void Visit(ClosePathStroke s)
    {
      if (!(this.targetOperator is ClosePathStroke))
        return;
      this.Selected.Add((Operator) s);
    }

    public void Visit(DraneZo.Operators.Stroke S)
    {
      if (!(this.targetOperator is DraneZo.Operators.Stroke))
        return;
      this.Selected.Add((Operator) S);
    }

    public void Visit(SetColor sc)
    {
      if (!(this.targetOperator is SetColor))
        return;
      this.Selected.Add((Operator) sc);
    }

    public void Visit(SetColorStroke SC)
    {
      if (!(this.targetOperator is SetColorStroke))
        return;
      this.Selected.Add((Operator) SC);
    }

    public void Visit(SetAdvancedColor scn)
    {
      if (!(this.targetOperator is SetAdvancedColor))
        return;
      this.Selected.Add((Operator) scn);
    }

    public void Visit(SetAdvancedColorStroke SCN)
    {
      if (!(this.targetOperator is SetAdvancedColorStroke))
        return;
      this.Selected.Add((Operator) SCN);
    }

    public void Visit(ShFill sh)
    {
      if (!(this.targetOperator is ShFill))
        return;
      this.Selected.Add((Operator) sh);
    }

    /// <summary>
    /// Any TextOperator sample selects this operator. Such a sample therefore collects every T*
    /// visited, as well as whatever reaches Visit(TextOperator).
    /// </summary>
    public void Visit(MoveToNextLine T_)
    {
      if (!(this.targetOperator is TextOperator) && !(this.targetOperator is MoveToNextLine))
        return;
      this.Selected.Add((Operator) T_);
    }

    public void Visit(SetCharacterSpacing Tc)
    {
      // A TextStateOperator sample selects this operator and also matches in the Tf, TL, Tr, Ts,
      // Tw and Tz visits. Otherwise only a SetCharacterSpacing sample matches.
      if (!(this.targetOperator is TextStateOperator) && !(this.targetOperator is SetCharacterSpacing))
        return;
      this.Selected.Add((Operator) Tc);
    }

    public void Visit(MoveTextPosition Td)
    {
      // A TextPlaceOperator sample selects this operator and also matches in the TD and Tm visits.
      // Otherwise only a MoveTextPosition sample matches.
      if (!(this.targetOperator is TextPlaceOperator) && !(this.targetOperator is MoveTextPosition))
        return;
      this.Selected.Add((Operator) Td);
    }

    public void Visit(MoveTextPositionSetLeading TD)
    {
      if (!(this.targetOperator is TextPlaceOperator) && !(this.targetOperator is MoveTextPositionSetLeading))
        return;
      this.Selected.Add((Operator) TD);
    }

    public void Visit(SelectFont Tf)
    {
      if (!(this.targetOperator is TextStateOperator) && !(this.targetOperator is SelectFont))
        return;
      this.Selected.Add((Operator) Tf);
    }

    public void Visit(ShowText Tj)
    {
      // Follows the same rule as the other text-show visits: the sample must be a ShowText or one
      // that Operator.IsTextShowOperator accepts.
      if (!(this.targetOperator is ShowText) && !Operator.IsTextShowOperator(this.targetOperator))
        return;
      this.Selected.Add((Operator) Tj);
    }

    public void Visit(SetGlyphsPositionShowText TJ)
    {
      if (!(this.targetOperator is SetGlyphsPositionShowText) && !Operator.IsTextShowOperator(this.targetOperator))
        return;
      this.Selected.Add((Operator) TJ);
    }

    public void Visit(SetTextLeading TL)
    {
      if (!(this.targetOperator is TextStateOperator) && !(this.targetOperator is SetTextLeading))
        return;
      this.Selected.Add((Operator) TL);
    }

    public void Visit(SetTextMatrix Tm)
    {
      if (!(this.targetOperator is TextPlaceOperator) && !(this.targetOperator is SetTextMatrix))
        return;
      this.Selected.Add((Operator) Tm);
    }

    public void Visit(SetTextRenderingMode Tr)
    {
      if (!(this.targetOperator is TextStateOperator) && !(this.targetOperator is SetTextRenderingMode))
        return;
      this.Selected.Add((Operator) Tr);
    }

    public void Visit(SetTextRise Ts)
    {
      if (!(this.targetOperator is TextStateOperator) && !(this.targetOperator is SetTextRise))
        return;
      this.Selected.Add((Operator) Ts);
    }

    public void Visit(SetWordSpacing Tw)
    {
      if (!(this.targetOperator is TextStateOperator) && !(this.targetOperator is SetWordSpacing))
        return;
      this.Selected.Add((Operator) Tw);
    }

    public void Visit(SetHorizontalTextScaling Tz)
    {
      if (!(this.targetOperator is TextStateOperator) && !(this.targetOperator is SetHorizontalTextScaling))
        return;
      this.Selected.Add((Operator) Tz);
    }

    /// <summary>
    /// CurveTo, CurveTo1 and CurveTo2 are each tested only against their own type. A CurveTo sample
    /// selects v or y operators only if their types derive from CurveTo.
    /// </summary>
    public void Visit(CurveTo1 v)
    {
      if (!(this.targetOperator is CurveTo1))
        return;
      this.Selected.Add((Operator) v);
    }

    public void Visit(EOClip W_)
    {
      if (!(this.targetOperator is EOClip))
        return;
      this.Selected.Add((Operator) W_);
    }

    public void Visit(SetLineWidth w)
    {
      if (!(this.targetOperator is SetLineWidth))
        return;
      this.Selected.Add((Operator) w);
    }

    public void Visit(DraneZo.Operators.Clip W)
    {
      if (!(this.targetOperator is DraneZo.Operators.Clip))
        return;
      this.Selected.Add((Operator) W);
    }

    public void Visit(CurveTo2 y)
    {
      if (!(this.targetOperator is CurveTo2))
        return;
      this.Selected.Add((Operator) y);
    }

    /// <summary>
    /// This overload runs only when a call resolves to it, for example with an argument whose
    /// static type is TextOperator. It then matches any TextOperator sample, whatever the visited
    /// operator's concrete type.
    /// </summary>
    public void Visit(TextOperator textOperator)
    {
      if (!(this.targetOperator is TextOperator))
        return;
      this.Selected.Add((Operator) textOperator);
    }
  }
}
