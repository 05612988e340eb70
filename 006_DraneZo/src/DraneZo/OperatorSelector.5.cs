/*
 * Collects, from a series of visited operators, those that match one template operator given at
 * construction. Each Visit overload is called with one operator, tests operatorForSelect, and
 * appends the visited instance to the shared list when it matches. Most overloads match by an `is`
 * test on one type. Some also accept a broader category (text state, text placement, text
 * showing), and the Do overload also filters by name. The list only grows: nothing here clears or
 * deduplicates it, so a reused selector keeps earlier matches and adds a repeated visit twice.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Selected below returns this same list object, so items added through Selected are what
        /// internal readers of this field see.
        /// </summary>
        internal List<Operator> SelectedOperators;
        /// <summary>
        /// This is the template for matching. After the parameterless constructor it is null, and
        /// then every `is` test and every `?.GetType()` comparison below is false. Only the
        /// text-show overloads could add anything then, depending on what
        /// Operator.IsTextShowOperator returns for null.
        /// </summary>
        private readonly Operator operatorForSelect;
        
        /// <summary>
        /// Leaves operatorForSelect null; see that field for what this means for matching.
        /// </summary>
        public OperatorSelector()
        {
            SelectedOperators = new List<Operator>();
        }
        
        /// <summary>
        /// op is stored once and cannot be replaced, because the field is readonly; every later
        /// Visit call compares against it.
        /// </summary>
        public OperatorSelector(Operator op)
        {
            SelectedOperators = new List<Operator>();
            operatorForSelect = op;
        }

        /// <summary>
        /// Exposed as IList, so callers can also add, remove or clear entries on the live list that
        /// the Visit methods append to.
        /// </summary>
        public IList<Operator> Selected => SelectedOperators;

        /// <summary>
        /// `is` also succeeds when the template's type derives from SetLineJoin, so a subclass
        /// instance used as template still selects plain SetLineJoin visits; the same holds for
        /// every overload that uses `is`.
        /// </summary>
        public void Visit(SetLineJoin j)
        {
            if (operatorForSelect is SetLineJoin)
                Selected.Add(j);
        }

        public void Visit(EX EX)
        {
            if(operatorForSelect is EX)
                Selected.Add(EX);
        }

        public void Visit(ET ET)
        {
            // Unlike the `is` tests elsewhere, this compares exact runtime types, so a template
            // whose type only derives from ET or BlockTextOperator does not match. A
            // BlockTextOperator template therefore selects both ET and BT visits.
            if (operatorForSelect?.GetType() == typeof(BlockTextOperator) || operatorForSelect?.GetType() == typeof(ET))
                Selected.Add(ET);
        }

        public void Visit(EMC EMC)
        {
            if (operatorForSelect is EMC)
                Selected.Add(EMC);
        }

        public void Visit(EI EI)
        {
            if (operatorForSelect is EI)
                Selected.Add(EI);
        }

        public void Visit(DP DP)
        {
            if (operatorForSelect is DP)
                Selected.Add(DP);
        }

        public void Visit(Do Do)
        {
            // The parameter is named Do, so the type is written as Operators.Do here. A null or
            // empty Name on the template acts as a wildcard selecting every Do. Otherwise `==`
            // compares the names ordinally and case-sensitively: a template named "Im1" keeps a Do
            // named "Im1" but skips "im1" and one whose Name is null.
            if (operatorForSelect is Operators.Do)
                if (string.IsNullOrEmpty((operatorForSelect as Operators.Do).Name) ||
                    (operatorForSelect as Operators.Do).Name == Do.Name)
                    Selected.Add(Do);
        }

        public void Visit(SetCharWidthBoundingBox d1)
        {
            if (operatorForSelect is SetCharWidthBoundingBox)
                Selected.Add(d1);
        }

        public void Visit(SetCharWidth d0)
        {
            if (operatorForSelect is SetCharWidth)
                Selected.Add(d0);
        }

        public void Visit(SetDash d)
        {
            if (operatorForSelect is SetDash)
                Selected.Add(d);
        }

        public void Visit(SetColorSpaceStroke CS)
        {
            if (operatorForSelect is SetColorSpaceStroke)
                Selected.Add(CS);
        }

        public void Visit(SetColorSpace cs)
        {
            if (operatorForSelect is SetColorSpace)
                Selected.Add(cs);
        }

        public void Visit(ConcatenateMatrix cm)
        {
            if (operatorForSelect is ConcatenateMatrix)
                Selected.Add(cm);
        }

        public void Visit(CurveTo c)
        {
            if (operatorForSelect is CurveTo)
                Selected.Add(c);
        }

        public void Visit(BX BX)
        {
            if (operatorForSelect is BX)
                Selected.Add(BX);
        }

        public void Visit(BT BT)
        {
            // This uses the same exact-type rule as the ET overload: a BlockTextOperator template
            // picks up both BT and ET visits, while a template whose type derives from BT does
            // not.
            if (operatorForSelect?.GetType() == typeof(BlockTextOperator) || operatorForSelect?.GetType() == typeof(BT))
                Selected.Add(BT);
        }

        public void Visit(BMC BMC)
        {
            if (operatorForSelect is BMC)
                Selected.Add(BMC);
        }

        public void Visit(BI BI)
        {
            if (operatorForSelect is BI)
                Selected.Add(BI);
        }

        public void Visit(BDC BDC)
        {
            if(operatorForSelect is BDC)
                Selected.Add(BDC);
        }

        public void Visit(FillStroke B)
        {
            if (operatorForSelect is FillStroke)
                Selected.Add(B);
        }

        /// <summary>
        /// FillStroke, EOFillStroke and their close-path forms are tested separately, so a template
        /// of one kind picks up another only if that kind's type derives from it.
        /// </summary>
        public void Visit(ClosePathFillStroke b)
        {
            if (operatorForSelect is ClosePathFillStroke)
                Selected.Add(b);
        }

        public void Visit(EOFillStroke B_)
        {
            if (operatorForSelect is EOFillStroke)
                Selected.Add(B_);
        }

        public void Visit(ClosePathEOFillStroke b_)
        {
            if (operatorForSelect is ClosePathEOFillStroke)
                Selected.Add(b_);
        }

        public void Visit(MoveToNextLineShowText a)
        {
            // This matches either this exact kind or any template that Operator.IsTextShowOperator
            // accepts. Such a template collects all four text-showing visits: this one, the
            // spacing variant, ShowText and SetGlyphsPositionShowText.
            if ((operatorForSelect is MoveToNextLineShowText || Operator.IsTextShowOperator(operatorForSelect)))
                Selected.Add(a);
        }

        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            // This is the same two-way test as the overload above, so a template need not be this
            // spacing variant to select it.
            if (operatorForSelect is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(operatorForSelect))
                Selected.Add(__);
        }

        public void Visit(EOFill f_)
        {
            if (operatorForSelect is EOFill)
                Selected.Add(f_);
        }

        public void Visit(Fill f)
        {
            if (operatorForSelect is Fill)
                Selected.Add(f);
        }

        public void Visit(ObsoleteFill F)
        {
            if (operatorForSelect is ObsoleteFill)
                Selected.Add(F);
        }

        public void Visit(SetGray g)
        {
            if (operatorForSelect is SetGray)
                Selected.Add(g);
        }

        public void Visit(SetGrayStroke G)
        {
            if (operatorForSelect is SetGrayStroke)
                Selected.Add(G);
        }

        public void Visit(GS gs)
        {
            if (operatorForSelect is GS)
                Selected.Add(gs);
        }

        public void Visit(ClosePath h)
        {
            if (operatorForSelect is ClosePath)
                Selected.Add(h);
        }

        public void Visit(SetFlat i)
        {
            if (operatorForSelect is SetFlat)
                Selected.Add(i);
        }

        public void Visit(ID ID)
        {
            if (operatorForSelect is ID)
                Selected.Add(ID);
        }

        public void Visit(SetLineCap J)
        {
            if (operatorForSelect is SetLineCap)
                Selected.Add(J);
        }

        public void Visit(SetCMYKColor k)
        {
            if (operatorForSelect is SetCMYKColor)
                Selected.Add(k);
        }

        public void Visit(SetCMYKColorStroke K)
        {
            if (operatorForSelect is SetCMYKColorStroke)
                Selected.Add(K);
        }

        public void Visit(LineTo l)
        {
            if (operatorForSelect is LineTo)
                Selected.Add(l);
        }

        public void Visit(MoveTo m)
        {
            if (operatorForSelect is MoveTo)
                Selected.Add(m);
        }

        public void Visit(SetMiterLimit M)
        {
            if (operatorForSelect is SetMiterLimit)
                Selected.Add(M);
        }

        public void Visit(MP MP)
        {
            if (operatorForSelect is MP)
                Selected.Add(MP);
        }

        public void Visit(EndPath n)
        {
            if (operatorForSelect is EndPath)
                Selected.Add(n);
        }

        public void Visit(GSave q)
        {
            if (operatorForSelect is GSave)
                Selected.Add(q);
        }

        public void Visit(GRestore Q)
        {
            if (operatorForSelect is GRestore)
                Selected.Add(Q);
        }

        public void Visit(Re re)
        {
            if (operatorForSelect is Re)
                Selected.Add(re);
        }

        public void Visit(SetRGBColor rg)
        {
            if (operatorForSelect is SetRGBColor)
                Selected.Add(rg);
        }

        public void Visit(SetRGBColorStroke RG)
        {
            if (operatorForSelect is SetRGBColorStroke)
                Selected.Add(RG);
        }

        public void Visit(SetColorRenderingIntent ri)
        {
            if (operatorForSelect is SetColorRenderingIntent)
                Selected.Add(ri);
        }

        public void Visit(ClosePathStroke s)
        {
            if (operatorForSelect is ClosePathStroke)
                Selected.Add(s);
        }

        public void Visit(Stroke S)
        {
            if (operatorForSelect is Stroke)
                Selected.Add(S);
        }

        public void Visit(SetColor sc)
        {
            if (operatorForSelect is SetColor)
                Selected.Add(sc);
        }

        public void Visit(SetColorStroke SC)
        {
            if (operatorForSelect is SetColorStroke)
                Selected.Add(SC);
        }

        public void Visit(SetAdvancedColor scn)
        {
            if (operatorForSelect is SetAdvancedColor)
                Selected.Add(scn);
        }

        public void Visit(SetAdvancedColorStroke SCN)
        {
            if (operatorForSelect is SetAdvancedColorStroke)
                Selected.Add(SCN);
        }

        public void Visit(ShFill sh)
        {
            if (operatorForSelect is ShFill)
                Selected.Add(sh);
        }

        public void Visit(MoveToNextLine T_)
        {
            // A template of TextOperator type selects MoveToNextLine visits even when it is not
            // itself a MoveToNextLine.
            if (operatorForSelect is TextOperator || operatorForSelect is MoveToNextLine)
                Selected.Add(T_);
        }

        public void Visit(SetCharacterSpacing Tc)
        {
            // A template whose type is or derives from TextStateOperator collects the visits of
            // all seven text-state overloads together: Tc, Tf, TL, Tr, Ts, Tw and Tz.
            if (operatorForSelect is TextStateOperator || operatorForSelect is SetCharacterSpacing)
                Selected.Add(Tc);
        }

        public void Visit(MoveTextPosition Td)
        {
            // Placement is grouped the same way: a template that is a TextPlaceOperator selects
            // Td, TD and Tm visits at once.
            if (operatorForSelect is TextPlaceOperator || operatorForSelect is MoveTextPosition)
                Selected.Add(Td);
        }

        public void Visit(MoveTextPositionSetLeading TD)
        {
            if (operatorForSelect is TextPlaceOperator || operatorForSelect is MoveTextPositionSetLeading)
                Selected.Add(TD);
        }

        public void Visit(SelectFont Tf)
        {
            if (operatorForSelect is TextStateOperator || operatorForSelect is SelectFont)
                Selected.Add(Tf);
        }

        public void Visit(ShowText Tj)
        {
            // ShowText joins the text-show group described at the MoveToNextLineShowText overload,
            // through the same helper call.
            if (operatorForSelect is ShowText || Operator.IsTextShowOperator(operatorForSelect))
                Selected.Add(Tj);
        }

        public void Visit(SetGlyphsPositionShowText TJ)
        {
            if (operatorForSelect is SetGlyphsPositionShowText || Operator.IsTextShowOperator(operatorForSelect))
                Selected.Add(TJ);
        }

        public void Visit(SetTextLeading TL)
        {
            if (operatorForSelect is TextStateOperator || operatorForSelect is SetTextLeading)
                Selected.Add(TL);
        }

        public void Visit(SetTextMatrix Tm)
        {
            if (operatorForSelect is TextPlaceOperator || operatorForSelect is SetTextMatrix)
                Selected.Add(Tm);
        }

        public void Visit(SetTextRenderingMode Tr)
        {
            if (operatorForSelect is TextStateOperator || operatorForSelect is SetTextRenderingMode)
                Selected.Add(Tr);
        }

        public void Visit(SetTextRise Ts)
        {
            if (operatorForSelect is TextStateOperator || operatorForSelect is SetTextRise)
                Selected.Add(Ts);
        }

        public void Visit(SetWordSpacing Tw)
        {
            if (operatorForSelect is TextStateOperator || operatorForSelect is SetWordSpacing)
                Selected.Add(Tw);
        }

        public void Visit(SetHorizontalTextScaling Tz)
        {
            if (operatorForSelect is TextStateOperator || operatorForSelect is SetHorizontalTextScaling)
                Selected.Add(Tz);
        }

        /// <summary>
        /// CurveTo1 and CurveTo2 are tested as their own types, so a CurveTo template selects them
        /// only if their types derive from CurveTo.
        /// </summary>
        public void Visit(CurveTo1 v)
        {
            if (operatorForSelect is CurveTo1)
                Selected.Add(v);
        }

        public void Visit(EOClip W_)
        {
            if (operatorForSelect is EOClip)
                Selected.Add(W_);
        }

        public void Visit(SetLineWidth w)
        {
            if (operatorForSelect is SetLineWidth)
                Selected.Add(w);
        }

        /// <summary>
        /// Clip and EOClip are tested separately, so a Clip template picks up EOClip visits only if
        /// EOClip derives from Clip.
        /// </summary>
        public void Visit(Clip W)
        {
            if (operatorForSelect is Clip)
                Selected.Add(W);
        }

        public void Visit(CurveTo2 y)
        {
            if (operatorForSelect is CurveTo2)
                Selected.Add(y);
        }

        /// <summary>
        /// C# picks overloads by compile-time type, so this overload runs when the argument is
        /// typed as TextOperator and no closer overload fits. It then adds the visited instance for
        /// any TextOperator template, whatever its concrete kind.
        /// </summary>
        public void Visit(TextOperator textOperator)
        {
            if (operatorForSelect is TextOperator)
                Selected.Add(textOperator);
        }
    }
}
