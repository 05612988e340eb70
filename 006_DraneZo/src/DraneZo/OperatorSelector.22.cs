using DraneZo.Operators;

using System.Collections.Generic;

namespace DraneZo;

/// <summary>
///     Operators selector.
///     Is used in <see cref="ContentsEditor" />.<see cref="ContentsEditor.Eliminate" /> to remove all operators extept
///     selected in this class.
/// </summary>
public sealed class OperatorSelector : IOperatorSelector
{
    /// <summary>
    /// The selector collects the operators that the visitor passes in, never the sample itself.
    /// Matching goes by the sample's runtime type through `is`, so a sample of a derived type also
    /// satisfies the test for its base type. Entries are appended in visit order, and nothing here
    /// removes or deduplicates them. Running one selector over several passes therefore accumulates
    /// the results of all passes in this list.
    /// </summary>
    internal List<Operator> SelectedOperators;
    /// <summary>
    /// This is null when the parameterless constructor is used. In that case every `is` test fails
    /// and those visits select nothing.
    /// </summary>
    private Operator selectorOperator;

    /// <summary>
    ///     Initializes new instance of the <see cref="OperatorSelector" /> object.
    /// </summary>
    public OperatorSelector()
    {
        // The list starts empty. It is filled only by the Visit methods, so a page with no
        // matching operators leaves it empty.
        SelectedOperators = new List<Operator>();
    }

    /// <summary>
    ///     Initializes new instance of the <see cref="OperatorSelector" /> object which selects operators like the given one.
    /// </summary>
    /// <param name="op">Operator used as a selection sample.</param>
    public OperatorSelector(Operator op)
    {
        SelectedOperators = new List<Operator>();
        // The sample is held by reference. Only its type is consulted, plus its Name for Do. Its
        // operands are never compared.
        selectorOperator = op;
    }

    /// <summary>
    ///     Getter of a list of all stored <See cref="Operator" />.
    /// </summary>
    public IList<Operator> Selected
    {
        get
        {
            // This returns the same list object as SelectedOperators, not a copy. Changes made by
            // a caller show up in later visits and in the editor that reads it.
            return SelectedOperators;
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetLineJoin)" /> interface method.
    /// </summary>
    /// <param name="j">Operator SetLineJoin.</param>
    public void Visit(SetLineJoin j)
    {
        if (selectorOperator is SetLineJoin)
        {
            // Only the kind of operator matters, not its operands. For example, a SetLineJoin
            // sample with one join style selects every SetLineJoin on the page, whatever style
            // each one sets.
            Selected.Add(j);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(EX)" /> interface method.
    /// </summary>
    /// <param name="EX">Operator EX.</param>
    public void Visit(EX EX)
    {
        if (selectorOperator is EX)
        {
            Selected.Add(EX);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ET)" /> interface method.
    /// </summary>
    /// <param name="ET">Operator ET.</param>
    public void Visit(ET ET)
    {
        // This uses an exact runtime type comparison, unlike the `is` tests elsewhere, so a sample
        // whose type only derives from BlockTextOperator or ET does not match. A BlockTextOperator
        // sample selects both BT and ET, which keeps the opening and closing of every text block
        // together. When no sample was given, this visit selects nothing, as the `is` tests do.
        if (selectorOperator != null && (selectorOperator.GetType() == typeof(BlockTextOperator) || selectorOperator.GetType() == typeof(ET)))
        {
            Selected.Add(ET);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(EMC)" /> interface method.
    /// </summary>
    /// <param name="EMC">Operator EMC.</param>
    public void Visit(EMC EMC)
    {
        if (selectorOperator is EMC)
        {
            Selected.Add(EMC);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(EI)" /> interface method.
    /// </summary>
    /// <param name="EI">Operator EI.</param>
    public void Visit(EI EI)
    {
        if (selectorOperator is EI)
        {
            Selected.Add(EI);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(DP)" /> interface method.
    /// </summary>
    /// <param name="DP">Operator DP.</param>
    public void Visit(DP DP)
    {
        if (selectorOperator is DP)
        {
            Selected.Add(DP);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(Do)" /> interface method.
    /// </summary>
    /// <param name="Do">Operator Do.</param>
    public void Visit(Do Do)
    {
        // Returning early here means both casts below always produce a non-null Do.
        if (!(selectorOperator is Do))
        {
            return;
        }

        // A sample Do with a null Name acts as a wildcard and selects every Do visited. A sample
        // with a Name selects only a Do whose Name compares equal. For example, a sample named
        // "Im1" keeps an "Im1" draw and drops an "Im2" draw.
        if ((selectorOperator as Do).Name == null || (selectorOperator as Do).Name == Do.Name)
        {
            // The visited Do is added, so its own Name, not the sample's, is what is kept.
            Selected.Add(Do);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetCharWidthBoundingBox)" /> interface method.
    /// </summary>
    /// <param name="d1">Operator SetCharWidthBoundingBox.</param>
    public void Visit(SetCharWidthBoundingBox d1)
    {
        if (selectorOperator is SetCharWidthBoundingBox)
        {
            Selected.Add(d1);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetCharWidth)" /> interface method.
    /// </summary>
    /// <param name="d0">Operator SetCharWidth.</param>
    public void Visit(SetCharWidth d0)
    {
        if (selectorOperator is SetCharWidth)
        {
            Selected.Add(d0);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetDash)" /> interface method.
    /// </summary>
    /// <param name="d">Operator SetDash.</param>
    public void Visit(SetDash d)
    {
        if (selectorOperator is SetDash)
        {
            Selected.Add(d);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetColorSpaceStroke)" /> interface method.
    /// </summary>
    /// <param name="CS">Operator SetColorSpaceStroke.</param>
    public void Visit(SetColorSpaceStroke CS)
    {
        if (selectorOperator is SetColorSpaceStroke)
        {
            Selected.Add(CS);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetColorSpace)" /> interface method.
    /// </summary>
    /// <param name="cs">Operator SetColorSpace.</param>
    public void Visit(SetColorSpace cs)
    {
        if (selectorOperator is SetColorSpace)
        {
            Selected.Add(cs);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ConcatenateMatrix)" /> interface method.
    /// </summary>
    /// <param name="cm">Operator ConcatenateMatrix.</param>
    public void Visit(ConcatenateMatrix cm)
    {
        if (selectorOperator is ConcatenateMatrix)
        {
            Selected.Add(cm);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(CurveTo)" /> interface method.
    /// </summary>
    /// <param name="c">Operator CurveTo.</param>
    public void Visit(CurveTo c)
    {
        if (selectorOperator is CurveTo)
        {
            Selected.Add(c);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(BX)" /> interface method.
    /// </summary>
    /// <param name="BX">Operator BX.</param>
    public void Visit(BX BX)
    {
        if (selectorOperator is BX)
        {
            Selected.Add(BX);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(BT)" /> interface method.
    /// </summary>
    /// <param name="BT">Operator BT.</param>
    public void Visit(BT BT)
    {
        // This mirrors the ET visit: an exact type check against BlockTextOperator or BT, so BT
        // and ET are always selected as a pair when the sample is a BlockTextOperator. Like the ET
        // visit, it selects nothing when no sample was given.
        if (selectorOperator != null && (selectorOperator.GetType() == typeof(BlockTextOperator) || selectorOperator.GetType() == typeof(BT)))
        {
            Selected.Add(BT);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(BMC)" /> interface method.
    /// </summary>
    /// <param name="BMC">Operator BMC.</param>
    public void Visit(BMC BMC)
    {
        if (selectorOperator is BMC)
        {
            Selected.Add(BMC);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(BI)" /> interface method.
    /// </summary>
    /// <param name="BI">Operator BI.</param>
    public void Visit(BI BI)
    {
        if (selectorOperator is BI)
        {
            Selected.Add(BI);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(BDC)" /> interface method.
    /// </summary>
    /// <param name="BDC">Operator BDC.</param>
    public void Visit(BDC BDC)
    {
        if (selectorOperator is BDC)
        {
            Selected.Add(BDC);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(FillStroke)" /> interface method.
    /// </summary>
    /// <param name="B">Operator FillStroke.</param>
    public void Visit(FillStroke B)
    {
        if (selectorOperator is FillStroke)
        {
            Selected.Add(B);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ClosePathFillStroke)" /> interface method.
    /// </summary>
    /// <param name="b">Operator ClosePathFillStroke.</param>
    public void Visit(ClosePathFillStroke b)
    {
        if (selectorOperator is ClosePathFillStroke)
        {
            Selected.Add(b);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(EOFillStroke)" /> interface method.
    /// </summary>
    /// <param name="B_">Operator EOFillStroke.</param>
    public void Visit(EOFillStroke B_)
    {
        if (selectorOperator is EOFillStroke)
        {
            Selected.Add(B_);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ClosePathEOFillStroke)" /> interface method.
    /// </summary>
    /// <param name="b_">Operator ClosePathEOFillStroke.</param>
    public void Visit(ClosePathEOFillStroke b_)
    {
        if (selectorOperator is ClosePathEOFillStroke)
        {
            Selected.Add(b_);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(MoveToNextLineShowText)" /> interface method.
    /// </summary>
    /// <param name="a">MoveToNextLineShowText operator.</param>
    public void Visit(MoveToNextLineShowText a)
    {
        // This is a family match. The visited operator is kept when the sample is of this exact
        // kind, or when Operator.IsTextShowOperator accepts the sample. The same rule appears in
        // the MoveToNextLineShowText, SetSpacingMoveToNextLineShowText, ShowText and
        // SetGlyphsPositionShowText visits, so any text-showing sample keeps all four kinds.
        if (selectorOperator is MoveToNextLineShowText || Operator.IsTextShowOperator(selectorOperator))
        {
            Selected.Add(a);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetSpacingMoveToNextLineShowText)" /> interface method.
    /// </summary>
    /// <param name="__">SetSpacingMoveToNextLineShowText operator.</param>
    public void Visit(SetSpacingMoveToNextLineShowText __)
    {
        // This uses the same text-showing family rule as the MoveToNextLineShowText visit.
        if (selectorOperator is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(selectorOperator))
        {
            Selected.Add(__);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(EOFill)" /> interface method.
    /// </summary>
    /// <param name="f_">EOFill operator.</param>
    public void Visit(EOFill f_)
    {
        if (selectorOperator is EOFill)
        {
            Selected.Add(f_);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(Fill)" /> interface method.
    /// </summary>
    /// <param name="f">Fill operator.</param>
    public void Visit(Fill f)
    {
        if (selectorOperator is Fill)
        {
            Selected.Add(f);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ObsoleteFill)" /> interface method.
    /// </summary>
    /// <param name="F">ObsoleteFill operator.</param>
    public void Visit(ObsoleteFill F)
    {
        if (selectorOperator is ObsoleteFill)
        {
            Selected.Add(F);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetGray)" /> interface method.
    /// </summary>
    /// <param name="g">SetGray operator.</param>
    public void Visit(SetGray g)
    {
        if (selectorOperator is SetGray)
        {
            Selected.Add(g);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetGrayStroke)" /> interface method.
    /// </summary>
    /// <param name="G">SetGrayStroke operator.</param>
    public void Visit(SetGrayStroke G)
    {
        if (selectorOperator is SetGrayStroke)
        {
            Selected.Add(G);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(GS)" /> interface method.
    /// </summary>
    /// <param name="gs">GS operator.</param>
    public void Visit(GS gs)
    {
        if (selectorOperator is GS)
        {
            Selected.Add(gs);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ClosePath)" /> interface method.
    /// </summary>
    /// <param name="h">ClosePath operator.</param>
    public void Visit(ClosePath h)
    {
        if (selectorOperator is ClosePath)
        {
            Selected.Add(h);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetFlat)" /> interface method.
    /// </summary>
    /// <param name="i">SetFlat operator.</param>
    public void Visit(SetFlat i)
    {
        if (selectorOperator is SetFlat)
        {
            Selected.Add(i);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ID)" /> interface method.
    /// </summary>
    /// <param name="ID">ID operator.</param>
    public void Visit(ID ID)
    {
        if (selectorOperator is ID)
        {
            Selected.Add(ID);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetLineCap)" /> interface method.
    /// </summary>
    /// <param name="J">SetLineCap operator.</param>
    public void Visit(SetLineCap J)
    {
        if (selectorOperator is SetLineCap)
        {
            Selected.Add(J);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetCMYKColor)" /> interface method.
    /// </summary>
    /// <param name="k">SetCMYKColor operator.</param>
    public void Visit(SetCMYKColor k)
    {
        if (selectorOperator is SetCMYKColor)
        {
            Selected.Add(k);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetCMYKColorStroke)" /> interface method.
    /// </summary>
    /// <param name="K">SetCMYKColorStroke operator.</param>
    public void Visit(SetCMYKColorStroke K)
    {
        if (selectorOperator is SetCMYKColorStroke)
        {
            Selected.Add(K);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(LineTo)" /> interface method.
    /// </summary>
    /// <param name="l">LineTo operator.</param>
    public void Visit(LineTo l)
    {
        if (selectorOperator is LineTo)
        {
            Selected.Add(l);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(MoveTo)" /> interface method.
    /// </summary>
    /// <param name="m">MoveTo operator.</param>
    public void Visit(MoveTo m)
    {
        if (selectorOperator is MoveTo)
        {
            Selected.Add(m);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetMiterLimit)" /> interface method.
    /// </summary>
    /// <param name="M">SetMiterLimit operator.</param>
    public void Visit(SetMiterLimit M)
    {
        if (selectorOperator is SetMiterLimit)
        {
            Selected.Add(M);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(MP)" /> interface method.
    /// </summary>
    /// <param name="MP">MP operator.</param>
    public void Visit(MP MP)
    {
        if (selectorOperator is MP)
        {
            Selected.Add(MP);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(EndPath)" /> interface method.
    /// </summary>
    /// <param name="n">EndPath operator.</param>
    public void Visit(EndPath n)
    {
        if (selectorOperator is EndPath)
        {
            Selected.Add(n);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(GSave)" /> interface method.
    /// </summary>
    /// <param name="q">GSave operator.</param>
    public void Visit(GSave q)
    {
        if (selectorOperator is GSave)
        {
            Selected.Add(q);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(GRestore)" /> interface method.
    /// </summary>
    /// <param name="Q">GRestore operator.</param>
    public void Visit(GRestore Q)
    {
        if (selectorOperator is GRestore)
        {
            Selected.Add(Q);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(Re)" /> interface method.
    /// </summary>
    /// <param name="re">Re operator.</param>
    public void Visit(Re re)
    {
        if (selectorOperator is Re)
        {
            Selected.Add(re);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetRGBColor)" /> interface method.
    /// </summary>
    /// <param name="rg">SetRGBColor operator.</param>
    public void Visit(SetRGBColor rg)
    {
        if (selectorOperator is SetRGBColor)
        {
            Selected.Add(rg);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetRGBColorStroke)" /> interface method.
    /// </summary>
    /// <param name="RG">SetRGBColorStroke operator.</param>
    public void Visit(SetRGBColorStroke RG)
    {
        if (selectorOperator is SetRGBColorStroke)
        {
            Selected.Add(RG);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetColorRenderingIntent)" /> interface method.
    /// </summary>
    /// <param name="ri">SetColorRenderingIntent operator.</param>
    public void Visit(SetColorRenderingIntent ri)
    {
        if (selectorOperator is SetColorRenderingIntent)
        {
            Selected.Add(ri);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ClosePathStroke)" /> interface method.
    /// </summary>
    /// <param name="s">ClosePathStroke operator.</param>
    public void Visit(ClosePathStroke s)
    {
        if (selectorOperator is ClosePathStroke)
        {
            Selected.Add(s);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(Stroke)" /> interface method.
    /// </summary>
    /// <param name="S">Stroke operator.</param>
    public void Visit(Stroke S)
    {
        if (selectorOperator is Stroke)
        {
            Selected.Add(S);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetColor)" /> interface method.
    /// </summary>
    /// <param name="sc">SetColor operator.</param>
    public void Visit(SetColor sc)
    {
        if (selectorOperator is SetColor)
        {
            Selected.Add(sc);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetColorStroke)" /> interface method.
    /// </summary>
    /// <param name="SC">SetColorStroke operator.</param>
    public void Visit(SetColorStroke SC)
    {
        if (selectorOperator is SetColorStroke)
        {
            Selected.Add(SC);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetAdvancedColor)" /> interface method.
    /// </summary>
    /// <param name="scn">SetAdvancedColor operator.</param>
    public void Visit(SetAdvancedColor scn)
    {
        if (selectorOperator is SetAdvancedColor)
        {
            Selected.Add(scn);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetAdvancedColorStroke)" /> interface method.
    /// </summary>
    /// <param name="SCN">SetAdvancedColorStroke operator.</param>
    public void Visit(SetAdvancedColorStroke SCN)
    {
        if (selectorOperator is SetAdvancedColorStroke)
        {
            Selected.Add(SCN);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ShFill)" /> interface method.
    /// </summary>
    /// <param name="sh">ShFill operator.</param>
    public void Visit(ShFill sh)
    {
        if (selectorOperator is ShFill)
        {
            Selected.Add(sh);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(MoveToNextLine)" /> interface method.
    /// </summary>
    /// <param name="T_">MoveToNextLine operator.</param>
    public void Visit(MoveToNextLine T_)
    {
        // This is the broadest text rule in the class. Any sample that is a TextOperator selects
        // MoveToNextLine, not only a MoveToNextLine sample.
        if (selectorOperator is TextOperator || selectorOperator is MoveToNextLine)
        {
            Selected.Add(T_);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetCharacterSpacing)" /> interface method.
    /// </summary>
    /// <param name="Tc">SetCharacterSpacing operator.</param>
    public void Visit(SetCharacterSpacing Tc)
    {
        // This is the text-state family. A TextStateOperator sample selects character spacing,
        // text leading, rendering mode, text rise, word spacing and horizontal scaling alike.
        if (selectorOperator is TextStateOperator || selectorOperator is SetCharacterSpacing)
        {
            Selected.Add(Tc);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(MoveTextPosition)" /> interface method.
    /// </summary>
    /// <param name="Td">MoveTextPosition operator.</param>
    public void Visit(MoveTextPosition Td)
    {
        // This is the text-placement family. A TextPlaceOperator sample selects MoveTextPosition,
        // MoveTextPositionSetLeading and SetTextMatrix together, while a sample of one of those
        // exact kinds also selects its own kind.
        if (selectorOperator is TextPlaceOperator || selectorOperator is MoveTextPosition)
        {
            Selected.Add(Td);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(MoveTextPositionSetLeading)" /> interface method.
    /// </summary>
    /// <param name="TD">MoveTextPositionSetLeading operator.</param>
    public void Visit(MoveTextPositionSetLeading TD)
    {
        // This uses the same text-placement family rule as MoveTextPosition.
        if (selectorOperator is TextPlaceOperator || selectorOperator is MoveTextPositionSetLeading)
        {
            Selected.Add(TD);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SelectFont)" /> interface method.
    /// </summary>
    /// <param name="Tf">SelectFont operator.</param>
    public void Visit(SelectFont Tf)
    {
        if (selectorOperator is TextStateOperator || selectorOperator is SelectFont)
        {
            Selected.Add(Tf);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(ShowText)" /> interface method.
    /// </summary>
    /// <param name="Tj">ShowText operator.</param>
    public void Visit(ShowText Tj)
    {
        // This uses the same text-showing family rule. A ShowText sample also keeps TJ, ' and "
        // operators whenever IsTextShowOperator accepts it.
        if (selectorOperator is ShowText || Operator.IsTextShowOperator(selectorOperator))
        {
            Selected.Add(Tj);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetGlyphsPositionShowText)" /> interface method.
    /// </summary>
    /// <param name="TJ">SetGlyphsPositionShowText operator.</param>
    public void Visit(SetGlyphsPositionShowText TJ)
    {
        // This uses the same text-showing family rule as the other show-text visits.
        if (selectorOperator is SetGlyphsPositionShowText || Operator.IsTextShowOperator(selectorOperator))
        {
            Selected.Add(TJ);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetTextLeading)" /> interface method.
    /// </summary>
    /// <param name="TL">SetTextLeading operator.</param>
    public void Visit(SetTextLeading TL)
    {
        // This uses the same text-state family rule as SetCharacterSpacing.
        if (selectorOperator is TextStateOperator || selectorOperator is SetTextLeading)
        {
            Selected.Add(TL);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetTextMatrix)" /> interface method.
    /// </summary>
    /// <param name="Tm">SetTextMatrix operator.</param>
    public void Visit(SetTextMatrix Tm)
    {
        // This uses the same text-placement family rule as MoveTextPosition.
        if (selectorOperator is TextPlaceOperator || selectorOperator is SetTextMatrix)
        {
            Selected.Add(Tm);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetTextRenderingMode)" /> interface method.
    /// </summary>
    /// <param name="Tr">SetTextRenderingMode operator.</param>
    public void Visit(SetTextRenderingMode Tr)
    {
        // This uses the same text-state family rule as SetCharacterSpacing.
        if (selectorOperator is TextStateOperator || selectorOperator is SetTextRenderingMode)
        {
            Selected.Add(Tr);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetTextRise)" /> interface method.
    /// </summary>
    /// <param name="Ts">SetTextRise operator.</param>
    public void Visit(SetTextRise Ts)
    {
        // This uses the same text-state family rule as SetCharacterSpacing.
        if (selectorOperator is TextStateOperator || selectorOperator is SetTextRise)
        {
            Selected.Add(Ts);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetWordSpacing)" /> interface method.
    /// </summary>
    /// <param name="Tw">SetWordSpacing operator.</param>
    public void Visit(SetWordSpacing Tw)
    {
        // This uses the same text-state family rule as SetCharacterSpacing.
        if (selectorOperator is TextStateOperator || selectorOperator is SetWordSpacing)
        {
            Selected.Add(Tw);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetHorizontalTextScaling)" /> interface method.
    /// </summary>
    /// <param name="Tz">SetHorizontalTextScaling operator.</param>
    public void Visit(SetHorizontalTextScaling Tz)
    {
        // This uses the same text-state family rule as SetCharacterSpacing.
        if (selectorOperator is TextStateOperator || selectorOperator is SetHorizontalTextScaling)
        {
            Selected.Add(Tz);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(CurveTo1)" /> interface method.
    /// </summary>
    /// <param name="v">CurveTo1 operator.</param>
    public void Visit(CurveTo1 v)
    {
        if (selectorOperator is CurveTo1)
        {
            Selected.Add(v);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(EOClip)" /> interface method.
    /// </summary>
    /// <param name="W_">EOClip operator.</param>
    public void Visit(EOClip W_)
    {
        if (selectorOperator is EOClip)
        {
            Selected.Add(W_);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(SetLineWidth)" /> interface method.
    /// </summary>
    /// <param name="w">SetLineWidth operator.</param>
    public void Visit(SetLineWidth w)
    {
        if (selectorOperator is SetLineWidth)
        {
            Selected.Add(w);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(Clip)" /> interface method.
    /// </summary>
    /// <param name="W">Clip operator.</param>
    public void Visit(Clip W)
    {
        if (selectorOperator is Clip)
        {
            Selected.Add(W);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(CurveTo2)" /> interface method.
    /// </summary>
    /// <param name="y">CurveTo2 operator.</param>
    public void Visit(CurveTo2 y)
    {
        if (selectorOperator is CurveTo2)
        {
            Selected.Add(y);
        }
    }

    /// <summary>
    ///     Implementation of <see cref="IOperatorSelector.Visit(TextOperator)" /> interface method.
    /// </summary>
    /// <param name="textOperator">TextOperator operator.</param>
    public void Visit(TextOperator textOperator)
    {
        // Any TextOperator sample selects a visited TextOperator, so a sample of a derived text
        // kind also keeps these.
        if (selectorOperator is TextOperator)
        {
            Selected.Add(textOperator);
        }
    }
}
