/*
 * Filters a stream of page content operators down to the ones that match a single template
 * operator, working as a visitor. A caller passes the selector to each operator's visit dispatch,
 * and the matching Visit overload appends the visited operator to one shared list when the
 * template qualifies. Most overloads require the template to be the same operator type or a
 * subtype of it. Text operators also accept broader family templates, so one template, such as a
 * TextStateOperator, can select several kinds of text operator at once. Matches build up in visit
 * order in the list exposed by Selected, which nothing here ever clears.
 */
namespace DraneZo
{
    using System.Collections.Generic;

    using DraneZo.Operators;

    /// <summary>
    /// Selects a contents for page
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Holds every matched operator in the order its Visit was called. The Selected property
        /// hands out this same instance, so a change made through either one is seen by both.
        /// </summary>
        internal List<Operator> SelectedOperators;
        /// <summary>
        /// The operator that every Visit overload tests against. It is set only by the one-argument
        /// constructor and never changes afterwards.
        /// </summary>
        private Operator templateOperator;

        /// <summary>
        /// Leaves the template null, so every `is` test and every null-conditional type check below
        /// is false and those overloads add nothing. Only the text-show overloads, which also call
        /// Operator.IsTextShowOperator, depend on what that call returns for null.
        /// </summary>
        public OperatorSelector()
        {
            SelectedOperators = new List<Operator>();
        }

        /// <summary>
        /// A template of type MoveTo, for example, makes a later visiting pass select only MoveTo
        /// operators and operators whose types derive from MoveTo.
        /// </summary>
        public OperatorSelector(Operator op)
        {
            SelectedOperators = new List<Operator>();
            templateOperator = op;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller holding it also sees matches added
        /// by later Visit calls.
        /// </summary>
        public IList<Operator> Selected
        {
            get { return SelectedOperators; }
        }

        #region IOperatorSelector Members

        public void Visit(SetLineJoin j)
        {
            // The `is` test also accepts a template whose type derives from SetLineJoin. The same
            // holds for every overload here that uses `is`.
            if (templateOperator is SetLineJoin) Selected.Add(j);
        }

        public void Visit(EX EX)
        {
            if (templateOperator is EX)
                Selected.Add(EX);
        }

        public void Visit(ET ET)
        {
            // Uses exact type equality instead of `is`, so a template whose type merely derives
            // from BlockTextOperator or ET does not match. A template whose type is exactly
            // BlockTextOperator selects both ET here and BT in its own overload. The
            // null-conditional keeps a null template from throwing and simply yields no match.
            if (templateOperator?.GetType() == typeof(BlockTextOperator) || templateOperator?.GetType() == typeof(ET)) Selected.Add(ET);
        }

        public void Visit(EMC EMC)
        {
            if (templateOperator is EMC)
                Selected.Add(EMC);
        }

        public void Visit(EI EI)
        {
            if (templateOperator is EI)
                Selected.Add(EI);
        }

        public void Visit(DP DP)
        {
            if (templateOperator is DP)
                Selected.Add(DP);
        }

        public void Visit(Do Do)
        {
            // A Do template with a null Name acts as a wildcard and selects every Do. Otherwise
            // the names must be equal: a template named "A" selects a visited Do named "A" but
            // skips one named "B".
            if (templateOperator is Do && (((Do) templateOperator).Name == null || ((Do) templateOperator).Name == Do.Name))
                Selected.Add(Do);
        }

        public void Visit(SetCharWidthBoundingBox d1)
        {
            if (templateOperator is SetCharWidthBoundingBox)
                Selected.Add(d1);
        }

        public void Visit(SetCharWidth d0)
        {
            if (templateOperator is SetCharWidth)
                Selected.Add(d0);
        }

        public void Visit(SetDash d)
        {
            if (templateOperator is SetDash)
                Selected.Add(d);
        }

        public void Visit(SetColorSpaceStroke CS)
        {
            if (templateOperator is SetColorSpaceStroke)
                Selected.Add(CS);
        }

        public void Visit(SetColorSpace cs)
        {
            if (templateOperator is SetColorSpace)
                Selected.Add(cs);
        }

        public void Visit(ConcatenateMatrix cm)
        {
            if (templateOperator is ConcatenateMatrix)
                Selected.Add(cm);
        }

        public void Visit(CurveTo c)
        {
            if (templateOperator is CurveTo)
                Selected.Add(c);
        }

        public void Visit(BX BX)
        {
            if (templateOperator is BX)
                Selected.Add(BX);
        }

        public void Visit(BT BT)
        {
            // Mirrors the ET overload, so one BlockTextOperator template picks up both the BT and
            // the ET operators.
            if (templateOperator?.GetType() == typeof(BlockTextOperator) || templateOperator?.GetType() == typeof(BT)) Selected.Add(BT);
        }

        public void Visit(BMC BMC)
        {
            if (templateOperator is BMC)
                Selected.Add(BMC);
        }

        public void Visit(BI BI)
        {
            if (templateOperator is BI)
                Selected.Add(BI);
        }

        public void Visit(BDC BDC)
        {
            if (templateOperator is BDC)
                Selected.Add(BDC);
        }

        /// <summary>
        /// Each fill and stroke variant is tested against its own type only. A FillStroke template
        /// therefore selects ClosePathFillStroke or the even-odd forms only if those types derive
        /// from FillStroke.
        /// </summary>
        public void Visit(FillStroke B)
        {
            if (templateOperator is FillStroke) Selected.Add(B);
        }

        public void Visit(ClosePathFillStroke b)
        {
            if (templateOperator is ClosePathFillStroke) Selected.Add(b);
        }

        public void Visit(EOFillStroke B_)
        {
            if (templateOperator is EOFillStroke) Selected.Add(B_);
        }

        public void Visit(ClosePathEOFillStroke b_)
        {
            if (templateOperator is ClosePathEOFillStroke) Selected.Add(b_);
        }

        public void Visit(MoveToNextLineShowText a)
        {
            // Accepts a template of its own type or any template for which
            // Operator.IsTextShowOperator is true. That shared check lets one template select this
            // overload together with the SetSpacingMoveToNextLineShowText, ShowText and
            // SetGlyphsPositionShowText overloads.
            if ((templateOperator is MoveToNextLineShowText) || Operator.IsTextShowOperator(templateOperator))
                Selected.Add(a);
        }

        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            if ((templateOperator is SetSpacingMoveToNextLineShowText) || Operator.IsTextShowOperator(templateOperator))
                Selected.Add(__);
        }

        public void Visit(EOFill f_)
        {
            if (templateOperator is EOFill) Selected.Add(f_);
        }

        public void Visit(Fill f)
        {
            if (templateOperator is Fill) Selected.Add(f);
        }

        public void Visit(ObsoleteFill F)
        {
            if (templateOperator is ObsoleteFill) Selected.Add(F);
        }

        public void Visit(SetGray g)
        {
            if (templateOperator is SetGray) Selected.Add(g);
        }

        public void Visit(SetGrayStroke G)
        {
            if (templateOperator is SetGrayStroke)
                Selected.Add(G);
        }

        public void Visit(GS gs)
        {
            if (templateOperator is GS) Selected.Add(gs);
        }

        public void Visit(ClosePath h)
        {
            if (templateOperator is ClosePath) Selected.Add(h);
        }

        public void Visit(SetFlat i)
        {
            if (templateOperator is SetFlat)
                Selected.Add(i);
        }

        public void Visit(ID ID)
        {
            if (templateOperator is ID)
                Selected.Add(ID);
        }

        public void Visit(SetLineCap J)
        {
            if (templateOperator is SetLineCap) Selected.Add(J);
        }

        public void Visit(SetCMYKColor k)
        {
            if (templateOperator is SetCMYKColor)
                Selected.Add(k);
        }

        public void Visit(SetCMYKColorStroke K)
        {
            if (templateOperator is SetCMYKColorStroke) Selected.Add(K);
        }

        public void Visit(LineTo l)
        {
            if (templateOperator is LineTo)
                Selected.Add(l);
        }

        public void Visit(MoveTo m)
        {
            if (templateOperator is MoveTo) Selected.Add(m);
        }

        public void Visit(SetMiterLimit M)
        {
            if (templateOperator is SetMiterLimit)
                Selected.Add(M);
        }

        public void Visit(MP MP)
        {
            if (templateOperator is MP) Selected.Add(MP);
        }

        public void Visit(EndPath n)
        {
            if (templateOperator is EndPath)
                Selected.Add(n);
        }

        public void Visit(GSave q)
        {
            if (templateOperator is GSave)
                Selected.Add(q);
        }

        public void Visit(GRestore Q)
        {
            if (templateOperator is GRestore)
                Selected.Add(Q);
        }

        public void Visit(Re re)
        {
            if (templateOperator is Re)
                Selected.Add(re);
        }

        public void Visit(SetRGBColor rg)
        {
            if (templateOperator is SetRGBColor) Selected.Add(rg);
        }

        public void Visit(SetRGBColorStroke RG)
        {
            if (templateOperator is SetRGBColorStroke)
                Selected.Add(RG);
        }

        public void Visit(SetColorRenderingIntent ri)
        {
            if (templateOperator is SetColorRenderingIntent) Selected.Add(ri);
        }

        public void Visit(ClosePathStroke s)
        {
            if (templateOperator is ClosePathStroke) Selected.Add(s);
        }

        public void Visit(Stroke S)
        {
            if (templateOperator is Stroke) Selected.Add(S);
        }

        public void Visit(SetColor sc)
        {
            if (templateOperator is SetColor) Selected.Add(sc);
        }

        public void Visit(SetColorStroke SC)
        {
            if (templateOperator is SetColorStroke) Selected.Add(SC);
        }

        public void Visit(SetAdvancedColor scn)
        {
            if (templateOperator is SetAdvancedColor) Selected.Add(scn);
        }

        public void Visit(SetAdvancedColorStroke SCN)
        {
            if (templateOperator is SetAdvancedColorStroke)
                Selected.Add(SCN);
        }

        public void Visit(ShFill sh)
        {
            if (templateOperator is ShFill) Selected.Add(sh);
        }

        public void Visit(MoveToNextLine T_)
        {
            // Unlike the other text-positioning overloads, this one keys on TextOperator rather
            // than TextPlaceOperator. A TextOperator template therefore selects MoveToNextLine as
            // well as whatever the TextOperator overload at the end adds.
            if (templateOperator is TextOperator || templateOperator is MoveToNextLine)
                Selected.Add(T_);
        }

        public void Visit(SetCharacterSpacing Tc)
        {
            // A TextStateOperator template selects this overload together with the font, leading,
            // rendering mode, rise, word spacing and horizontal scaling overloads below. Each of
            // those overloads also accepts a template of its own type.
            if (templateOperator is TextStateOperator || templateOperator is SetCharacterSpacing)
                Selected.Add(Tc);
        }

        public void Visit(MoveTextPosition Td)
        {
            // A TextPlaceOperator template selects this overload together with the
            // MoveTextPositionSetLeading and SetTextMatrix overloads.
            if (templateOperator is TextPlaceOperator || templateOperator is MoveTextPosition)
                Selected.Add(Td);
        }

        public void Visit(MoveTextPositionSetLeading TD)
        {
            if (templateOperator is TextPlaceOperator || templateOperator is MoveTextPositionSetLeading)
                Selected.Add(TD);
        }

        public void Visit(SelectFont Tf)
        {
            if (templateOperator is TextStateOperator || templateOperator is SelectFont)
                Selected.Add(Tf);
        }

        public void Visit(ShowText Tj)
        {
            // Matches either its own type or any template that Operator.IsTextShowOperator
            // accepts, the same rule the other text-showing overloads use.
            if (templateOperator is ShowText || Operator.IsTextShowOperator(templateOperator))
                Selected.Add(Tj);
        }

        public void Visit(SetGlyphsPositionShowText TJ)
        {
            if (templateOperator is SetGlyphsPositionShowText || Operator.IsTextShowOperator(templateOperator))
                Selected.Add(TJ);
        }

        public void Visit(SetTextLeading TL)
        {
            if (templateOperator is TextStateOperator || templateOperator is SetTextLeading)
                Selected.Add(TL);
        }

        public void Visit(SetTextMatrix Tm)
        {
            if (templateOperator is TextPlaceOperator || templateOperator is SetTextMatrix)
                Selected.Add(Tm);
        }

        public void Visit(SetTextRenderingMode Tr)
        {
            if (templateOperator is TextStateOperator || templateOperator is SetTextRenderingMode)
                Selected.Add(Tr);
        }

        public void Visit(SetTextRise Ts)
        {
            if (templateOperator is TextStateOperator || templateOperator is SetTextRise)
                Selected.Add(Ts);
        }

        public void Visit(SetWordSpacing Tw)
        {
            if (templateOperator is TextStateOperator || templateOperator is SetWordSpacing)
                Selected.Add(Tw);
        }

        public void Visit(SetHorizontalTextScaling Tz)
        {
            if (templateOperator is TextStateOperator || templateOperator is SetHorizontalTextScaling)
                Selected.Add(Tz);
        }

        /// <summary>
        /// CurveTo, CurveTo1 and CurveTo2 are each tested against their own type. Unless those
        /// types derive from one another, collecting all three kinds needs a separate selector for
        /// each template type.
        /// </summary>
        public void Visit(CurveTo1 v)
        {
            if (templateOperator is CurveTo1)
                Selected.Add(v);
        }

        /// <summary>
        /// EOClip and Clip are matched independently of each other, in the same way as the fill
        /// pairs above.
        /// </summary>
        public void Visit(EOClip W_)
        {
            if (templateOperator is EOClip)
                Selected.Add(W_);
        }

        public void Visit(SetLineWidth w)
        {
            if (templateOperator is SetLineWidth) Selected.Add(w);
        }

        public void Visit(Clip W)
        {
            if (templateOperator is Clip) Selected.Add(W);
        }

        public void Visit(CurveTo2 y)
        {
            if (templateOperator is CurveTo2)
                Selected.Add(y);
        }

        /// <summary>
        /// Handles operators dispatched as the general TextOperator type and adds them only when
        /// the template is a TextOperator or a subtype of it.
        /// </summary>
        public void Visit(TextOperator textOperator)
        {
            if (templateOperator is TextOperator)
                Selected.Add(textOperator);
        }

        #endregion
    }
}
