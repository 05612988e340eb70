using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// Selects operators
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Gets the selected operators
        /// </summary>
        public IList<Operator> Selected
        {
            get
            {
                // This returns the live list, not a copy. Matches pile up in visit order across
                // every visit and are never cleared, and an operator visited twice appears twice.
                return this.SelectedOperators;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public OperatorSelector()
        {
            // With no filter the fence stays null. Every "is" test is false on null, so this
            // selector collects nothing from any visit.
            this.SelectedOperators = new List<Operator>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="op">Operator whose type determines which operators are selected.</param>
        public OperatorSelector(Operator op)
        {
            this.SelectedOperators = new List<Operator>();
            // Only the filter's type matters, plus its Name in the Do case. Its operands play no
            // part in matching.
            this.fence = op;
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetLineJoin j)
        {
            // The single-type visitors all follow this pattern. They add the operator when the
            // fence is that type or derives from it, so a fence of a derived type also matches.
            if (this.fence is SetLineJoin)
                this.Selected.Add(j);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(EX EX)
        {
            if (this.fence is EX)
                this.Selected.Add(EX);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ET ET)
        {
            // This compares exact types, not "is". A BlockTextOperator fence selects both BT and
            // ET, and an ET fence selects only ET. A fence whose type merely derives from either
            // selects nothing here. The null check is required because GetType on a null fence
            // would throw.
            if (this.fence != null && (this.fence.GetType() == typeof(BlockTextOperator) || this.fence.GetType() == typeof(ET)))
                this.Selected.Add(ET);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(EMC EMC)
        {
            if (this.fence is EMC)
                this.Selected.Add(EMC);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(EI EI)
        {
            if (this.fence is EI)
                this.Selected.Add(EI);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(DP DP)
        {
            if (this.fence is DP)
                this.Selected.Add(DP);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(Do Do)
        {
            if (this.fence is Do)
            {
                // A Do filter with a non-empty Name selects only Do operators whose Name is equal
                // to it, compared ordinally and case-sensitively. A null or empty Name selects
                // every Do.
                if (!string.IsNullOrEmpty((this.fence as Do).Name))
                {
                    if ((this.fence as Do).Name == Do.Name)
                    {
                        this.Selected.Add(Do);
                    }
                }
                else
                    this.Selected.Add(Do);
            }
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetCharWidthBoundingBox d1)
        {
            if (this.fence is SetCharWidthBoundingBox)
                this.Selected.Add(d1);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetCharWidth d0)
        {
            if (this.fence is SetCharWidth)
                this.Selected.Add(d0);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetDash d)
        {
            if (this.fence is SetDash)
                this.Selected.Add(d);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetColorSpaceStroke CS)
        {
            if (this.fence is SetColorSpaceStroke)
                this.Selected.Add(CS);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetColorSpace cs)
        {
            if (this.fence is SetColorSpace)
                this.Selected.Add(cs);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ConcatenateMatrix cm)
        {
            if (this.fence is ConcatenateMatrix)
                this.Selected.Add(cm);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(CurveTo c)
        {
            if (this.fence is CurveTo)
                this.Selected.Add(c);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(BX BX)
        {
            if (this.fence is BX)
                this.Selected.Add(BX);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(BT BT)
        {
            // This uses the same exact-type rule as ET. A BlockTextOperator fence selects BT and
            // ET together, a BT fence only BT, and a null fence is rejected before GetType is
            // called.
            if (this.fence != null && (this.fence.GetType() == typeof(BlockTextOperator) || this.fence.GetType() == typeof(BT)))
                this.Selected.Add(BT);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(BMC BMC)
        {
            if (this.fence is BMC)
                this.Selected.Add(BMC);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(BI BI)
        {
            if (this.fence is BI)
                this.Selected.Add(BI);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(BDC BDC)
        {
            if (this.fence is BDC)
                this.Selected.Add(BDC);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(FillStroke B)
        {
            if (this.fence is FillStroke)
                this.Selected.Add(B);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ClosePathFillStroke b)
        {
            if (this.fence is ClosePathFillStroke)
                this.Selected.Add(b);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(EOFillStroke B_)
        {
            if (this.fence is EOFillStroke)
                this.Selected.Add(B_);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ClosePathEOFillStroke b_)
        {
            if (this.fence is ClosePathEOFillStroke)
                this.Selected.Add(b_);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(MoveToNextLineShowText a)
        {
            // Besides its own type, any fence that Operator.IsTextShowOperator accepts also
            // selects this operator. The same clause appears in the ShowText,
            // SetGlyphsPositionShowText and SetSpacingMoveToNextLineShowText visitors, so one such
            // fence collects all four show-text kinds together.
            if (this.fence is MoveToNextLineShowText || Operator.IsTextShowOperator(this.fence))
                this.Selected.Add(a);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            // Like the other show-text visitors, this also matches any fence that
            // Operator.IsTextShowOperator accepts.
            if (this.fence is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(this.fence))
                this.Selected.Add(__);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(EOFill f_)
        {
            if (this.fence is EOFill)
                this.Selected.Add(f_);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(Fill f)
        {
            if (this.fence is Fill)
                this.Selected.Add(f);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ObsoleteFill F)
        {
            if (this.fence is ObsoleteFill)
                this.Selected.Add(F);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetGray g)
        {
            if (this.fence is SetGray)
                this.Selected.Add(g);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetGrayStroke G)
        {
            if (this.fence is SetGrayStroke)
                this.Selected.Add(G);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(GS gs)
        {
            if (this.fence is GS)
                this.Selected.Add(gs);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ClosePath h)
        {
            if (this.fence is ClosePath)
                this.Selected.Add(h);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetFlat i)
        {
            if (this.fence is SetFlat)
                this.Selected.Add(i);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ID ID)
        {
            if (this.fence is ID)
                this.Selected.Add(ID);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetLineCap J)
        {
            if (this.fence is SetLineCap)
                this.Selected.Add(J);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetCMYKColor k)
        {
            if (this.fence is SetCMYKColor)
                this.Selected.Add(k);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetCMYKColorStroke K)
        {
            if (this.fence is SetCMYKColorStroke)
                this.Selected.Add(K);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(LineTo l)
        {
            if (this.fence is LineTo)
                this.Selected.Add(l);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(MoveTo m)
        {
            if (this.fence is MoveTo)
                this.Selected.Add(m);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetMiterLimit M)
        {
            if (this.fence is SetMiterLimit)
                this.Selected.Add(M);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(MP MP)
        {
            if (this.fence is MP)
                this.Selected.Add(MP);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(EndPath n)
        {
            if (this.fence is EndPath)
                this.Selected.Add(n);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(GSave q)
        {
            if (this.fence is GSave)
                this.Selected.Add(q);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(GRestore Q)
        {
            if (this.fence is GRestore)
                this.Selected.Add(Q);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(Re re)
        {
            if (this.fence is Re)
                this.Selected.Add(re);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetRGBColor rg)
        {
            if (this.fence is SetRGBColor)
                this.Selected.Add(rg);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetRGBColorStroke RG)
        {
            if (this.fence is SetRGBColorStroke)
                this.Selected.Add(RG);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetColorRenderingIntent ri)
        {
            if (this.fence is SetColorRenderingIntent)
                this.Selected.Add(ri);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ClosePathStroke s)
        {
            if (this.fence is ClosePathStroke)
                this.Selected.Add(s);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(Stroke S)
        {
            if (this.fence is Stroke)
                this.Selected.Add(S);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetColor sc)
        {
            if (this.fence is SetColor)
                this.Selected.Add(sc);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetColorStroke SC)
        {
            if (this.fence is SetColorStroke)
                this.Selected.Add(SC);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetAdvancedColor scn)
        {
            if (this.fence is SetAdvancedColor)
                this.Selected.Add(scn);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetAdvancedColorStroke SCN)
        {
            if (this.fence is SetAdvancedColorStroke)
                this.Selected.Add(SCN);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ShFill sh)
        {
            if (this.fence is ShFill)
                this.Selected.Add(sh);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(MoveToNextLine T_)
        {
            // The broad TextOperator check applies here. So a TextOperator fence picks up
            // MoveToNextLine along with anything routed through Visit(TextOperator).
            if (this.fence is TextOperator || this.fence is MoveToNextLine)
                this.Selected.Add(T_);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetCharacterSpacing Tc)
        {
            // A TextStateOperator fence selects every visitor that tests for it: character
            // spacing, word spacing, font, leading, rendering mode, rise and horizontal scaling. A
            // fence of this exact type selects only this one.
            if (this.fence is TextStateOperator || this.fence is SetCharacterSpacing)
                this.Selected.Add(Tc);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(MoveTextPosition Td)
        {
            // A TextPlaceOperator fence selects MoveTextPosition, MoveTextPositionSetLeading and
            // SetTextMatrix together. A MoveTextPosition fence selects only this one.
            if (this.fence is TextPlaceOperator || this.fence is MoveTextPosition)
                this.Selected.Add(Td);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(MoveTextPositionSetLeading TD)
        {
            // A TextPlaceOperator fence matches here too, not just a MoveTextPositionSetLeading
            // fence.
            if (this.fence is TextPlaceOperator || this.fence is MoveTextPositionSetLeading)
                this.Selected.Add(TD);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SelectFont Tf)
        {
            // A TextStateOperator fence matches here as well as a SelectFont fence, so font
            // changes are collected together with the other text-state setters.
            if (this.fence is TextStateOperator || this.fence is SelectFont)
                this.Selected.Add(Tf);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(ShowText Tj)
        {
            // Any fence that Operator.IsTextShowOperator accepts selects this operator, not only a
            // ShowText fence.
            if (this.fence is ShowText || Operator.IsTextShowOperator(this.fence))
                this.Selected.Add(Tj);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetGlyphsPositionShowText TJ)
        {
            // Any fence that Operator.IsTextShowOperator accepts selects this operator as well.
            if (this.fence is SetGlyphsPositionShowText || Operator.IsTextShowOperator(this.fence))
                this.Selected.Add(TJ);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetTextLeading TL)
        {
            // A TextStateOperator fence matches here along with a SetTextLeading fence.
            if (this.fence is TextStateOperator || this.fence is SetTextLeading)
                this.Selected.Add(TL);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetTextMatrix Tm)
        {
            // A TextPlaceOperator fence matches here along with a SetTextMatrix fence.
            if (this.fence is TextPlaceOperator || this.fence is SetTextMatrix)
                this.Selected.Add(Tm);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetTextRenderingMode Tr)
        {
            if (this.fence is TextStateOperator || this.fence is SetTextRenderingMode)
                this.Selected.Add(Tr);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetTextRise Ts)
        {
            if (this.fence is TextStateOperator || this.fence is SetTextRise)
                this.Selected.Add(Ts);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetWordSpacing Tw)
        {
            if (this.fence is TextStateOperator || this.fence is SetWordSpacing)
                this.Selected.Add(Tw);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetHorizontalTextScaling Tz)
        {
            if (this.fence is TextStateOperator || this.fence is SetHorizontalTextScaling)
                this.Selected.Add(Tz);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(CurveTo1 v)
        {
            if (this.fence is CurveTo1)
                this.Selected.Add(v);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(EOClip W_)
        {
            if (this.fence is EOClip)
                this.Selected.Add(W_);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(SetLineWidth w)
        {
            if (this.fence is SetLineWidth)
                this.Selected.Add(w);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(Clip W)
        {
            if (this.fence is Clip)
                this.Selected.Add(W);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(CurveTo2 y)
        {
            if (this.fence is CurveTo2)
                this.Selected.Add(y);
        }

        /// <summary>
        /// The visitor method.
        /// </summary>
        public void Visit(TextOperator textOperator)
        {
            // This is the catch-all for operators dispatched as TextOperator. Any TextOperator
            // fence selects them, whatever its more specific type.
            if (this.fence is TextOperator)
                this.Selected.Add(textOperator);
        }

        /// <summary>
        /// All selected operators.
        /// </summary>
        internal List<Operator> SelectedOperators;

        /// <summary>
        /// Operator whose type determines which operators are selected.
        /// </summary>
        private Operator fence;
    }
}
