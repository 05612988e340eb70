/*
 * Collects operators that match a template operator fixed at construction time. Callers pass
 * visited operators to the Visit overload for their type, and each overload adds the visited
 * operator to the shared Found list when the template matches. Most overloads use an "is" test, so
 * a template of the same type or a derived type matches. Some overloads also accept a broader
 * category template, such as TextStateOperator or TextPlaceOperator. Results build up across all
 * visits, so reading Selected after a walk yields every match in visit order.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Holds every operator that has matched so far, in the order the Visit calls were made; it
        /// is never cleared here, so reusing one selector for a second walk appends to the earlier
        /// results.
        /// </summary>
        internal List<Operator> Found;
        /// <summary>
        /// Sets the matching rule for every Visit call; it is readonly and set only by the
        /// one-argument constructor, so it stays fixed for the life of the selector.
        /// </summary>
        private readonly Operator _operator;

        /// <summary>
        /// Leaves the template null. An "is" test on null is false and the BT and ET checks test
        /// for null first, so this instance selects nothing.
        /// </summary>
        public OperatorSelector() { Found = new System.Collections.Generic.List<Operator>(); }

        /// <summary>
        /// Passing null here has the same effect as the parameterless constructor: no overload will
        /// match.
        /// </summary>
        public OperatorSelector(Operator op)
        {

            Found = new System.Collections.Generic.List<Operator>(); _operator = op;
        }

        /// <summary>
        /// Returns the Found list itself, not a copy, so anything added or removed through Selected
        /// changes Found and the reverse.
        /// </summary>
        public System.Collections.Generic.IList<Operator> Selected { get { return Found; } }

        /// <summary>
        /// Shows the usual pattern: the visited operator is added only when the template is an
        /// instance of the same operator type or a subclass of it.
        /// </summary>
        public void Visit(SetLineJoin j) {
            if (_operator is SetLineJoin)
                Selected.Add(j);
        }
        public void Visit(EX EX)
        { if (_operator is EX) Selected.Add(EX); }

        public void Visit(ET ET)
        {
            // Uses exact runtime type equality, so a subclass of ET or of BlockTextOperator as
            // template does not match. The null test comes first because GetType on a null
            // template would throw. A BlockTextOperator template matches both this and the BT
            // overload, so it selects both ends.
            if (_operator != null && (_operator.GetType() == typeof(BlockTextOperator) || _operator.GetType() == typeof(ET)))
                Selected.Add(ET);
        }

        public void Visit(EMC EMC)
        {
            if (_operator is EMC)
                Selected.Add(EMC);
        }

        public void Visit(EI EI) { if (_operator is EI) Selected.Add(EI); }

        public void Visit(DP DP) { if (_operator is DP) Selected.Add(DP); }

        public void Visit(Do Do)
        {
            // A Do template with a null Name acts as a wildcard and selects every Do visited.
            // Otherwise the names must be equal: a template named "X" selects a visited Do named
            // "X" but not one named "Y".
            if (_operator is Do && (((Do)_operator).Name == null
                                || ((Do)_operator).Name == Do.Name))
                Selected.Add(Do);
        }

        public void Visit(SetCharWidthBoundingBox d1)
        {
            if (_operator is SetCharWidthBoundingBox)
                Selected.Add(d1);
        }

        public void Visit(SetCharWidth d0)
        {
            if (_operator is SetCharWidth)
                Selected.Add(d0);
        }

        public void Visit(SetDash d)
        {
            if (_operator is SetDash)
                Selected.Add(d);
        }

        public void Visit(SetColorSpaceStroke CS)
        {
            if (_operator is SetColorSpaceStroke)
                Selected.Add(CS);
        }

        public void Visit(SetColorSpace cs)
        {
            if (_operator is SetColorSpace)
                Selected.Add(cs);
        }

        public void Visit(ConcatenateMatrix cm)
        { if (_operator is ConcatenateMatrix) Selected.Add(cm); }

        public void Visit(CurveTo c)
        { if (_operator is CurveTo) Selected.Add(c); }

        public void Visit(BX BX)
        {
            if (_operator is BX)
                Selected.Add(BX);
        }

        public void Visit(BT BT)
        {
            // Mirrors the ET check with the same exact-type and null rules, so one
            // BlockTextOperator template collects BT and ET operators together.
            if (_operator != null && (_operator.GetType() == typeof(BlockTextOperator) || _operator.GetType() == typeof(BT)))
                Selected.Add(BT);
        }

        public void Visit(BMC BMC)
        {
            if (_operator is BMC)
                Selected.Add(BMC);
        }

        public void Visit(BI BI) { if (_operator is BI) Selected.Add(BI); }

        public void Visit(BDC BDC)
        {
            if (_operator is BDC)
                Selected.Add(BDC);
        }

        public void Visit(FillStroke B)
        {
            if (_operator is FillStroke)
                Selected.Add(B);
        }

        public void Visit(ClosePathFillStroke b)
        { if (_operator is ClosePathFillStroke) Selected.Add(b); }

        public void Visit(EOFillStroke B_)
        { if (_operator is EOFillStroke) Selected.Add(B_); }

        public void Visit(ClosePathEOFillStroke b_)
        {
            if (_operator is ClosePathEOFillStroke)
                Selected.Add(b_);
        }

        public void Visit(MoveToNextLineShowText a)
        {
            // Besides its own type, this overload accepts any template for which
            // Operator.IsTextShowOperator returns true. The ShowText, SetGlyphsPositionShowText
            // and SetSpacingMoveToNextLineShowText overloads use the same helper, so one such
            // template can select all four.
            if (_operator is MoveToNextLineShowText || Operator.IsTextShowOperator(_operator))
                Selected.Add(a);
        }

        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            if (_operator is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(_operator))
                Selected.Add(__);
        }

        public void Visit(EOFill f_) { if (_operator is EOFill) Selected.Add(f_); }

        public void Visit(Fill f)
        {
            if (_operator is Fill)
                Selected.Add(f);
        }

        public void Visit(ObsoleteFill F)
        { if (_operator is ObsoleteFill) Selected.Add(F); }

        public void Visit(SetGray g)
        {
            if (_operator is SetGray)
                Selected.Add(g);
        }

        public void Visit(SetGrayStroke G)
        {
            if (_operator is SetGrayStroke)
                Selected.Add(G);
        }

        public void Visit(GS gs)
        { if (_operator is GS) Selected.Add(gs); }

        public void Visit(ClosePath h)
        {
            if (_operator is ClosePath)
                Selected.Add(h);
        }

        public void Visit(SetFlat i)
        {
            if (_operator is SetFlat)
                Selected.Add(i);
        }

        public void Visit(ID ID)
        {
            if (_operator is ID)
                Selected.Add(ID);
        }

        public void Visit(SetLineCap J)
        {
            if (_operator is SetLineCap)
                Selected.Add(J);
        }

        public void Visit(SetCMYKColor k)
        {
            if (_operator is SetCMYKColor)
                Selected.Add(k);
        }

        public void Visit(SetCMYKColorStroke K)
        {
            if (_operator is SetCMYKColorStroke)
                Selected.Add(K);
        }

        public void Visit(LineTo l)
        {
            if (_operator is LineTo)
                Selected.Add(l);
        }

        public void Visit(MoveTo m)
        {
            if (_operator is MoveTo)
                Selected.Add(m);
        }

        public void Visit(SetMiterLimit M)
        { if (_operator is SetMiterLimit) Selected.Add(M); }

        public void Visit(MP MP) { if (_operator is MP) Selected.Add(MP); }

        public void Visit(EndPath n)
        { if (_operator is EndPath) Selected.Add(n); }

        public void Visit(GSave q)
        { if (_operator is GSave) Selected.Add(q); }

        public void Visit(GRestore Q)
        {
            if (_operator is GRestore)
                Selected.Add(Q);
        }

        public void Visit(Re re)
        {
            if (_operator is Re)
                Selected.Add(re);
        }

        public void Visit(SetRGBColor rg)
        {
            if (_operator is SetRGBColor)
                Selected.Add(rg);
        }

        public void Visit(SetRGBColorStroke RG)
        {
            if (_operator is SetRGBColorStroke)
                Selected.Add(RG);
        }

        public void Visit(SetColorRenderingIntent ri)
        {
            if (_operator is SetColorRenderingIntent)
                Selected.Add(ri);
        }

        public void Visit(ClosePathStroke s)
        { if (_operator is ClosePathStroke) Selected.Add(s); }

        public void Visit(Stroke S)
        {
            if (_operator is Stroke)
                Selected.Add(S);
        }

        public void Visit(SetColor sc)
        {
            if (_operator is SetColor)
                Selected.Add(sc);
        }

        public void Visit(SetColorStroke SC)
        {
            if (_operator is SetColorStroke)
                Selected.Add(SC);
        }

        public void Visit(SetAdvancedColor scn)
        {
            if (_operator is SetAdvancedColor)
                Selected.Add(scn);
        }

        public void Visit(SetAdvancedColorStroke SCN)
        {
            if (_operator is SetAdvancedColorStroke)
                Selected.Add(SCN);
        }

        public void Visit(ShFill sh)
        {
            if (_operator is ShFill)
                Selected.Add(sh);
        }

        public void Visit(MoveToNextLine T_)
        {
            // A TextOperator template selects MoveToNextLine too. With "is" semantics, any
            // template whose type derives from TextOperator also passes this check.
            if (_operator is TextOperator || _operator is MoveToNextLine)
                Selected.Add(T_);
        }

        public void Visit(SetCharacterSpacing Tc)
        {
            // A TextStateOperator template selects this operator. The same rule is used for
            // SelectFont, SetTextLeading, SetTextRenderingMode, SetTextRise, SetWordSpacing and
            // SetHorizontalTextScaling, so one such template collects all seven.
            if (_operator is TextStateOperator || _operator is SetCharacterSpacing)
                Selected.Add(Tc);
        }

        public void Visit(MoveTextPosition Td)
        {
            // A TextPlaceOperator template selects this operator, and it does the same for
            // MoveTextPositionSetLeading and SetTextMatrix. For example, a walk visiting Td, Tf
            // and Tm with a TextPlaceOperator template adds Td and Tm only.
            if (_operator is TextPlaceOperator || _operator is MoveTextPosition)
                Selected.Add(Td);
        }

        public void Visit(MoveTextPositionSetLeading TD)
        {
            if (_operator is TextPlaceOperator || _operator is MoveTextPositionSetLeading)
                Selected.Add(TD);
        }

        public void Visit(SelectFont Tf)
        {
            if (_operator is TextStateOperator || _operator is SelectFont)
                Selected.Add(Tf);
        }

        public void Visit(ShowText Tj)
        {
            // The same text-show rule as MoveToNextLineShowText: the exact type or a template the
            // helper classifies as text showing.
            if (_operator is ShowText || Operator.IsTextShowOperator(_operator))
                Selected.Add(Tj);
        }

        public void Visit(SetGlyphsPositionShowText TJ)
        {
            if (_operator is SetGlyphsPositionShowText || Operator.IsTextShowOperator(_operator))
                Selected.Add(TJ);
        }
        public void Visit(SetTextLeading TL)
        {
            if (_operator is TextStateOperator || _operator is SetTextLeading)
                Selected.Add(TL);
        }

        public void Visit(SetTextMatrix Tm)
        {
            // Follows the TextPlaceOperator category rule, so a SetTextMatrix template selects
            // only SetTextMatrix unless it derives from TextPlaceOperator.
            if (_operator is TextPlaceOperator || _operator is SetTextMatrix)
                Selected.Add(Tm);
        }

        public void Visit(SetTextRenderingMode Tr)
        {
            if (_operator is TextStateOperator || _operator is SetTextRenderingMode)
                Selected.Add(Tr);
        }

        public void Visit(SetTextRise Ts)
        {
            if (_operator is TextStateOperator || _operator is SetTextRise)
                Selected.Add(Ts);
        }

        public void Visit(SetWordSpacing Tw)
        {
            if (_operator is TextStateOperator || _operator is SetWordSpacing)
                Selected.Add(Tw);
        }

        public void Visit(SetHorizontalTextScaling Tz)
        {
            if (_operator is TextStateOperator || _operator is SetHorizontalTextScaling)
                Selected.Add(Tz);
        }

        /// <summary>
        /// Follows the plain same-type rule, so a CurveTo template does not select CurveTo1 or
        /// CurveTo2 unless they derive from CurveTo.
        /// </summary>
        public void Visit(CurveTo1 v)
        { if (_operator is CurveTo1) Selected.Add(v); }

        public void Visit(EOClip W_)
        { if (_operator is EOClip) Selected.Add(W_); }

        public void Visit(SetLineWidth w)
        {
            if (_operator is SetLineWidth)
                Selected.Add(w);
        }

        public void Visit(Clip W)
        {
            if (_operator is Clip)
                Selected.Add(W);
        }

        public void Visit(CurveTo2 y)
        { if (_operator is CurveTo2) Selected.Add(y); }

        /// <summary>
        /// Handles a visited operator passed with a static type of TextOperator; the template must
        /// itself be a TextOperator or a subclass.
        /// </summary>
        public void Visit(TextOperator textOperator)
        {
            if (_operator is TextOperator)
                Selected.Add(textOperator);
        }
    }
}
