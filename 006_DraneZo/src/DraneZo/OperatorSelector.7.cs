/*
 * Collects, from a run of visited operators, the ones that match a single template operator given
 * at construction. A caller builds the selector with that template and calls the Visit overloads,
 * one operator per call, then reads Selected. Matches are appended in visit order, so the list
 * keeps sequence and repeats. Most overloads match when the template is the visited type or
 * derives from it. Text-related overloads also accept group templates such as TextStateOperator,
 * TextPlaceOperator, TextOperator or BlockTextOperator, and the Do overload also compares names.
 */
namespace DraneZo;

using System.Collections.Generic;
using Operators;

/// <summary>
/// Filtering visitor: each Visit overload either appends its argument to the shared result list or
/// returns without side effects, so one instance can be driven over a whole operator sequence and
/// read once afterwards.
/// </summary>
public sealed class OperatorSelector : IOperatorSelector
{
    /// <summary>
    /// Result list shared by every Visit overload; Selected returns this same instance rather than
    /// a copy, so additions through Selected land here and callers holding Selected can change it.
    /// The field is internal and not readonly, so code in the assembly may replace it.
    /// </summary>
    internal List<Operator> SelectedOperators;
    /// <summary>
    /// Template every overload tests against; it stays null when the parameterless constructor is
    /// used.
    /// </summary>
    private readonly Operator opForSelected;

    /// <returns>Returns the selected operators.</returns>
    public IList<Operator> Selected => this.SelectedOperators;

    /// <summary>
    /// The template stays null here, so every "is not" check returns early and the ET and BT type
    /// comparisons differ from both types. Those overloads then add nothing; the overloads that
    /// consult Operator.IsTextShowOperator depend on what it returns for null.
    /// </summary>
    public OperatorSelector() => this.SelectedOperators = [];

    /// <summary>
    /// The template is kept as given and is never reassigned, so all later visits are filtered
    /// against this one operator.
    /// </summary>
    public OperatorSelector(Operator op)
    {
        this.SelectedOperators = [];
        this.opForSelected = op;
    }

    /// <summary>
    /// Pattern used by most overloads below: "is not SetLineJoin" is true for null and for
    /// unrelated types, so only a template of this type, or of a type derived from it, lets the
    /// operator through.
    /// </summary>
    public void Visit(SetLineJoin j)
    {
        if (this.opForSelected is not SetLineJoin)
        {
            return;
        }

        // Adds through Selected, which is the same list as SelectedOperators.
        this.Selected.Add(j);
    }

    public void Visit(EX EX)
    {
        if (this.opForSelected is not EX)
        {
            return;
        }

        this.Selected.Add(EX);
    }

    public void Visit(ET ET)
    {
        // Uses exact GetType equality, not a type pattern, so a template whose type derives from
        // BlockTextOperator or ET does not match. A template that is exactly a BlockTextOperator
        // selects both ET and BT operators.
        if (this.opForSelected?.GetType() != typeof(BlockTextOperator)
            && this.opForSelected?.GetType() != typeof(ET))
        {
            return;
        }

        this.Selected.Add(ET);
    }

    public void Visit(EMC EMC)
    {
        if (this.opForSelected is not EMC)
        {
            return;
        }

        this.Selected.Add(EMC);
    }

    public void Visit(EI EI)
    {
        if (this.opForSelected is not EI)
        {
            return;
        }

        this.Selected.Add(EI);
    }

    public void Visit(DP DP)
    {
        if (this.opForSelected is not DP)
        {
            return;
        }

        this.Selected.Add(DP);
    }

    /// <summary>
    /// Only the Do overload filters on more than type: after the type check the template's Name
    /// decides which Do operators are kept.
    /// </summary>
    public void Visit(Do Do)
    {
        if (this.opForSelected is not Do)
        {
            return;
        }

        // The cast cannot yield null here, because the preceding type check already returned for a
        // null template or one of another type.
        var selectedOperator = this.opForSelected as Do;

        // An empty or null template name acts as a wildcard, keeping every Do. Otherwise names
        // must be equal by ordinal string comparison: a template named "A" keeps a visited Do
        // named "A" and skips one named "B".
        if (string.IsNullOrEmpty(selectedOperator.Name))
        {
            this.Selected.Add(Do);
        }
        else if (selectedOperator.Name == Do.Name)
        {
            this.Selected.Add(Do);
        }
    }

    public void Visit(SetCharWidthBoundingBox d1)
    {
        if (this.opForSelected is not SetCharWidthBoundingBox)
        {
            return;
        }

        this.Selected.Add(d1);
    }

    public void Visit(SetCharWidth d0)
    {
        if (this.opForSelected is not SetCharWidth)
        {
            return;
        }

        this.Selected.Add(d0);
    }

    public void Visit(SetDash d)
    {
        if (this.opForSelected is not SetDash)
        {
            return;
        }

        this.Selected.Add(d);
    }

    public void Visit(SetColorSpaceStroke CS)
    {
        if (this.opForSelected is not SetColorSpaceStroke)
        {
            return;
        }

        this.Selected.Add(CS);
    }

    public void Visit(SetColorSpace cs)
    {
        if (this.opForSelected is not SetColorSpace)
        {
            return;
        }

        this.Selected.Add(cs);
    }

    public void Visit(ConcatenateMatrix cm)
    {
        if (this.opForSelected is not ConcatenateMatrix)
        {
            return;
        }

        this.Selected.Add(cm);
    }

    public void Visit(CurveTo c)
    {
        if (this.opForSelected is not CurveTo)
        {
            return;
        }

        this.Selected.Add(c);
    }

    public void Visit(BX BX)
    {
        if (this.opForSelected is not BX)
        {
            return;
        }

        this.Selected.Add(BX);
    }

    public void Visit(BT BT)
    {
        // Mirrors the ET overload: exact type comparison, with an exact BlockTextOperator template
        // selecting both ends of a text block.
        if (this.opForSelected?.GetType() != typeof(BlockTextOperator)
            && this.opForSelected?.GetType() != typeof(BT))
        {
            return;
        }

        this.Selected.Add(BT);
    }

    public void Visit(BMC BMC)
    {
        if (this.opForSelected is not BMC)
        {
            return;
        }

        this.Selected.Add(BMC);
    }

    public void Visit(BI BI)
    {
        if (this.opForSelected is not BI)
        {
            return;
        }

        this.Selected.Add(BI);
    }

    public void Visit(BDC BDC)
    {
        if (this.opForSelected is not BDC)
        {
            return;
        }

        this.Selected.Add(BDC);
    }

    public void Visit(FillStroke B)
    {
        if (this.opForSelected is not FillStroke)
        {
            return;
        }

        this.Selected.Add(B);
    }

    public void Visit(ClosePathFillStroke b)
    {
        if (this.opForSelected is not ClosePathFillStroke)
        {
            return;
        }

        this.Selected.Add(b);
    }

    public void Visit(EOFillStroke B_)
    {
        if (this.opForSelected is not EOFillStroke)
        {
            return;
        }

        this.Selected.Add(B_);
    }

    public void Visit(ClosePathEOFillStroke b_)
    {
        if (this.opForSelected is not ClosePathEOFillStroke)
        {
            return;
        }

        this.Selected.Add(b_);
    }

    /// <summary>
    /// Matches either a template of this type or any template for which Operator.IsTextShowOperator
    /// returns true. The same test appears in the three other overloads that call it, so such a
    /// template selects all four kinds at once.
    /// </summary>
    public void Visit(MoveToNextLineShowText a)
    {
        if (this.opForSelected is not MoveToNextLineShowText
            && !Operator.IsTextShowOperator(this.opForSelected))
        {
            return;
        }

        this.Selected.Add(a);
    }

    public void Visit(SetSpacingMoveToNextLineShowText __)
    {
        // Same rule as the overload above: its own type, or any template that IsTextShowOperator
        // accepts.
        if (this.opForSelected is not SetSpacingMoveToNextLineShowText
            && !Operator.IsTextShowOperator(this.opForSelected))
        {
            return;
        }

        this.Selected.Add(__);
    }

    public void Visit(EOFill f_)
    {
        if (this.opForSelected is not EOFill)
        {
            return;
        }

        this.Selected.Add(f_);
    }

    public void Visit(Fill f)
    {
        if (this.opForSelected is not Fill)
        {
            return;
        }

        this.Selected.Add(f);
    }

    public void Visit(ObsoleteFill F)
    {
        if (this.opForSelected is not ObsoleteFill)
        {
            return;
        }

        this.Selected.Add(F);
    }

    public void Visit(SetGray g)
    {
        if (this.opForSelected is not SetGray)
        {
            return;
        }

        this.Selected.Add(g);
    }

    public void Visit(SetGrayStroke G)
    {
        if (this.opForSelected is not SetGrayStroke)
        {
            return;
        }

        this.Selected.Add(G);
    }

    public void Visit(GS gs)
    {
        if (this.opForSelected is not GS)
        {
            return;
        }

        this.Selected.Add(gs);
    }

    public void Visit(ClosePath h)
    {
        if (this.opForSelected is not ClosePath)
        {
            return;
        }

        this.Selected.Add(h);
    }

    public void Visit(SetFlat i)
    {
        if (this.opForSelected is not SetFlat)
        {
            return;
        }

        this.Selected.Add(i);
    }

    public void Visit(ID ID)
    {
        if (this.opForSelected is not ID)
        {
            return;
        }

        this.Selected.Add(ID);
    }

    public void Visit(SetLineCap J)
    {
        if (this.opForSelected is not SetLineCap)
        {
            return;
        }

        this.Selected.Add(J);
    }

    public void Visit(SetCMYKColor k)
    {
        if (this.opForSelected is not SetCMYKColor)
        {
            return;
        }

        this.Selected.Add(k);
    }

    public void Visit(SetCMYKColorStroke K)
    {
        if (this.opForSelected is not SetCMYKColorStroke)
        {
            return;
        }

        this.Selected.Add(K);
    }

    public void Visit(LineTo l)
    {
        if (this.opForSelected is not LineTo)
        {
            return;
        }

        this.Selected.Add(l);
    }

    public void Visit(MoveTo m)
    {
        if (this.opForSelected is not MoveTo)
        {
            return;
        }

        this.Selected.Add(m);
    }

    public void Visit(SetMiterLimit M)
    {
        if (this.opForSelected is not SetMiterLimit)
        {
            return;
        }

        this.Selected.Add(M);
    }

    public void Visit(MP MP)
    {
        if (this.opForSelected is not MP)
        {
            return;
        }

        this.Selected.Add(MP);
    }

    public void Visit(EndPath n)
    {
        if (this.opForSelected is not EndPath)
        {
            return;
        }

        this.Selected.Add(n);
    }

    public void Visit(GSave q)
    {
        if (this.opForSelected is not GSave)
        {
            return;
        }

        this.Selected.Add(q);
    }

    public void Visit(GRestore Q)
    {
        if (this.opForSelected is not GRestore)
        {
            return;
        }

        this.Selected.Add(Q);
    }

    public void Visit(Re re)
    {
        if (this.opForSelected is not Re)
        {
            return;
        }

        this.Selected.Add(re);
    }

    public void Visit(SetRGBColor rg)
    {
        if (this.opForSelected is not SetRGBColor)
        {
            return;
        }

        this.Selected.Add(rg);
    }

    public void Visit(SetRGBColorStroke RG)
    {
        if (this.opForSelected is not SetRGBColorStroke)
        {
            return;
        }

        this.Selected.Add(RG);
    }

    public void Visit(SetColorRenderingIntent ri)
    {
        if (this.opForSelected is not SetColorRenderingIntent)
        {
            return;
        }

        this.Selected.Add(ri);
    }

    public void Visit(ClosePathStroke s)
    {
        if (this.opForSelected is not ClosePathStroke)
        {
            return;
        }

        this.Selected.Add(s);
    }

    public void Visit(Stroke S)
    {
        if (this.opForSelected is not Stroke)
        {
            return;
        }

        this.Selected.Add(S);
    }

    public void Visit(SetColor sc)
    {
        if (this.opForSelected is not SetColor)
        {
            return;
        }

        this.Selected.Add(sc);
    }

    public void Visit(SetColorStroke SC)
    {
        if (this.opForSelected is not SetColorStroke)
        {
            return;
        }

        this.Selected.Add(SC);
    }

    public void Visit(SetAdvancedColor scn)
    {
        if (this.opForSelected is not SetAdvancedColor)
        {
            return;
        }

        this.Selected.Add(scn);
    }

    public void Visit(SetAdvancedColorStroke SCN)
    {
        if (this.opForSelected is not SetAdvancedColorStroke)
        {
            return;
        }

        this.Selected.Add(SCN);
    }

    public void Visit(ShFill sh)
    {
        if (this.opForSelected is not ShFill)
        {
            return;
        }

        this.Selected.Add(sh);
    }

    /// <summary>
    /// A template that is a TextOperator, or derives from it, selects this operator as well as one
    /// of its own type.
    /// </summary>
    public void Visit(MoveToNextLine T_)
    {
        if (this.opForSelected is not TextOperator
            && this.opForSelected is not MoveToNextLine)
        {
            return;
        }

        this.Selected.Add(T_);
    }

    public void Visit(SetCharacterSpacing Tc)
    {
        // Part of the TextStateOperator group: a template of that type, or derived from it,
        // selects this overload and the other overloads that test TextStateOperator, each visit
        // adding one entry.
        if (this.opForSelected is not TextStateOperator
            && this.opForSelected is not SetCharacterSpacing)
        {
            return;
        }

        this.Selected.Add(Tc);
    }

    public void Visit(MoveTextPosition Td)
    {
        // Part of the TextPlaceOperator group: a template of that type or derived from it selects
        // this operator and the two other overloads that test TextPlaceOperator.
        if (this.opForSelected is not TextPlaceOperator
            && this.opForSelected is not MoveTextPosition)
        {
            return;
        }

        this.Selected.Add(Td);
    }

    public void Visit(MoveTextPositionSetLeading TD)
    {
        // Same TextPlaceOperator group rule; a template of exactly this type selects only this
        // kind.
        if (this.opForSelected is not TextPlaceOperator
            && this.opForSelected is not MoveTextPositionSetLeading)
        {
            return;
        }

        this.Selected.Add(TD);
    }

    public void Visit(SelectFont Tf)
    {
        if (this.opForSelected is not TextStateOperator
            && this.opForSelected is not SelectFont)
        {
            return;
        }

        this.Selected.Add(Tf);
    }

    public void Visit(ShowText Tj)
    {
        // Same text-show rule as the other overloads that call IsTextShowOperator.
        if (this.opForSelected is not ShowText
            && !Operator.IsTextShowOperator(this.opForSelected))
        {
            return;
        }

        this.Selected.Add(Tj);
    }

    public void Visit(SetGlyphsPositionShowText TJ)
    {
        // Same text-show rule; a template of this type alone selects only this kind unless
        // IsTextShowOperator also returns true for it.
        if (this.opForSelected is not SetGlyphsPositionShowText
            && !Operator.IsTextShowOperator(this.opForSelected))
        {
            return;
        }

        this.Selected.Add(TJ);
    }

    public void Visit(SetTextLeading TL)
    {
        // TextStateOperator group again, so one template of that group collects the whole set of
        // state-setting operators in visit order.
        if (this.opForSelected is not TextStateOperator
            && this.opForSelected is not SetTextLeading)
        {
            return;
        }

        this.Selected.Add(TL);
    }

    public void Visit(SetTextMatrix Tm)
    {
        // TextPlaceOperator group again.
        if (this.opForSelected is not TextPlaceOperator
            && this.opForSelected is not SetTextMatrix)
        {
            return;
        }

        this.Selected.Add(Tm);
    }

    public void Visit(SetTextRenderingMode Tr)
    {
        if (this.opForSelected is not TextStateOperator
            && this.opForSelected is not SetTextRenderingMode)
        {
            return;
        }

        this.Selected.Add(Tr);
    }

    public void Visit(SetTextRise Ts)
    {
        if (this.opForSelected is not TextStateOperator
            && this.opForSelected is not SetTextRise)
        {
            return;
        }

        this.Selected.Add(Ts);
    }

    public void Visit(SetWordSpacing Tw)
    {
        if (this.opForSelected is not TextStateOperator
            && this.opForSelected is not SetWordSpacing)
        {
            return;
        }

        this.Selected.Add(Tw);
    }

    public void Visit(SetHorizontalTextScaling Tz)
    {
        if (this.opForSelected is not TextStateOperator
            && this.opForSelected is not SetHorizontalTextScaling)
        {
            return;
        }

        this.Selected.Add(Tz);
    }

    /// <summary>
    /// Matches only on its own type and derived types; a CurveTo template selects it only if that
    /// type test succeeds for the template.
    /// </summary>
    public void Visit(CurveTo1 v)
    {
        if (this.opForSelected is not CurveTo1)
        {
            return;
        }

        this.Selected.Add(v);
    }

    /// <summary>
    /// EOClip and Clip are tested separately, so a template of one kind does not select the other
    /// unless the "is not" type test passes across them.
    /// </summary>
    public void Visit(EOClip W_)
    {
        if (this.opForSelected is not EOClip)
        {
            return;
        }

        this.Selected.Add(W_);
    }

    public void Visit(SetLineWidth w)
    {
        if (this.opForSelected is not SetLineWidth)
        {
            return;
        }

        this.Selected.Add(w);
    }

    public void Visit(Clip W)
    {
        if (this.opForSelected is not Clip)
        {
            return;
        }

        this.Selected.Add(W);
    }

    public void Visit(CurveTo2 y)
    {
        if (this.opForSelected is not CurveTo2)
        {
            return;
        }

        this.Selected.Add(y);
    }

    /// <summary>
    /// Handles operators passed with static type TextOperator; the template must be a TextOperator
    /// or a type derived from it.
    /// </summary>
    public void Visit(TextOperator textOperator)
    {
        if (this.opForSelected is not TextOperator)
        {
            return;
        }

        this.Selected.Add(textOperator);
    }
}
