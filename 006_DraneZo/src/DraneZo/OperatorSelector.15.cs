/*
 * Gathers, from operators passed to it one at a time through its Visit overloads, those that match
 * a sample operator given at construction. Each overload tests the sample against the visited
 * operator's kind. On a match it appends the visited operator, not the sample, to one list exposed
 * as Selected, so results build up in visit order across calls. Most overloads match with `is`,
 * which also accepts a sample of a type derived from the tested one. Several text overloads also
 * accept a whole category of sample, BT and ET compare exact types, and Do also compares names.
 */
using DraneZo.Operators;
using System.Collections.Generic;

namespace DraneZo
{
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Matches build up here in visit order. Nothing in this class clears the list, so reusing
        /// one selector across runs keeps earlier matches, and an operator visited twice is added
        /// twice.
        /// </summary>
        internal List<Operator> selected;
        /// <summary>
        /// The sample that every overload tests against; it is fixed once set, and null when the
        /// parameterless constructor is used.
        /// </summary>
        private readonly Operator op;

        /// <summary>
        /// With no sample, op stays null, so each overload that tests only with `is` or GetType
        /// adds nothing. The four text-show overloads then depend on what
        /// Operator.IsTextShowOperator returns for null.
        /// </summary>
        public OperatorSelector()
        {
            selected = new List<Operator>();
        }

        /// <summary>
        /// Only the sample's runtime type drives matching, except in the Do overload, which also
        /// compares the sample's Name.
        /// </summary>
        public OperatorSelector(Operator op)
        {
            selected = new List<Operator>();
            this.op = op;
        }

        /// <summary>
        /// Returns the field itself, so clearing or adding through this property changes the list
        /// that later visits append to.
        /// </summary>
        public IList<Operator> Selected => selected;

        /// <summary>
        /// Each overload appends its own argument, so the caller gets the instances found while
        /// visiting, not copies of the sample.
        /// </summary>
        public void Visit(SetLineJoin j)
        {
            if (op is SetLineJoin)
            {
                Selected.Add(j);
            }
        }

        /// <summary>
        /// Plain type match; because `is` admits derived types, a sample of any subclass of EX also
        /// selects here.
        /// </summary>
        public void Visit(EX EX)
        {
            if (op is EX)
            {
                Selected.Add(EX);
            }
        }

        public void Visit(ET ET)
        {
            // Exact type comparison, not `is`: a sample of a subclass of BlockTextOperator or ET
            // does not match here. As with the `is` tests elsewhere, a null sample matches
            // nothing. A BlockTextOperator sample collects both ET and BT, which
            // lets a whole text block be gathered from one sample.
            if ((op?.GetType() == typeof(BlockTextOperator)) || (op?.GetType() == typeof(ET)))
            {
                Selected.Add(ET);
            }
        }

        public void Visit(EMC EMC)
        {
            if (op is EMC)
            {
                Selected.Add(EMC);
            }
        }

        public void Visit(EI EI)
        {
            if (op is EI)
            {
                Selected.Add(EI);
            }
        }

        public void Visit(DP DP)
        {
            if (op is DP)
            {
                Selected.Add(DP);
            }
        }

        /// <summary>
        /// A sample Do whose Name is null acts as a wildcard and gathers every Do visited. A sample
        /// with a Name gathers only those whose Name is == to it; for example, a sample named N
        /// skips a visited Do named M.
        /// </summary>
        public void Visit(Do Do)
        {
            if ((op is Do) && (((op as Do).Name == null) || ((op as Do).Name == Do.Name)))
            {
                Selected.Add(Do);
            }
        }

        public void Visit(SetCharWidthBoundingBox d1)
        {
            if (op is SetCharWidthBoundingBox)
            {
                Selected.Add(d1);
            }
        }

        public void Visit(SetCharWidth d0)
        {
            if (op is SetCharWidth)
            {
                Selected.Add(d0);
            }
        }

        public void Visit(SetDash d)
        {
            if (op is SetDash)
            {
                Selected.Add(d);
            }
        }

        /// <summary>
        /// The stroking and non-stroking variants are separate parameter types, so a sample of one
        /// kind does not gather the other unless one type derives from the other.
        /// </summary>
        public void Visit(SetColorSpaceStroke CS)
        {
            if (op is SetColorSpaceStroke)
            {
                Selected.Add(CS);
            }
        }

        public void Visit(SetColorSpace cs)
        {
            if (op is SetColorSpace)
            {
                Selected.Add(cs);
            }
        }

        public void Visit(ConcatenateMatrix cm)
        {
            if (op is ConcatenateMatrix)
            {
                Selected.Add(cm);
            }
        }

        /// <summary>
        /// Because `is` admits derived samples, a sample of any subclass of CurveTo would also be
        /// gathered by this overload.
        /// </summary>
        public void Visit(CurveTo c)
        {
            if (op is CurveTo)
            {
                Selected.Add(c);
            }
        }

        public void Visit(BX BX)
        {
            if (op is BX)
            {
                Selected.Add(BX);
            }
        }

        /// <summary>
        /// Pairs with the ET overload. A BT sample gathers only BT, while a BlockTextOperator
        /// sample gathers BT and ET interleaved in the order they are visited.
        /// </summary>
        public void Visit(BT BT)
        {
            if ((op?.GetType() == typeof(BlockTextOperator)) || (op?.GetType() == typeof(BT)))
            {
                Selected.Add(BT);
            }
        }

        public void Visit(BMC BMC)
        {
            if (op is BMC)
            {
                Selected.Add(BMC);
            }
        }

        public void Visit(BI BI)
        {
            if (op is BI)
            {
                Selected.Add(BI);
            }
        }

        public void Visit(BDC BDC)
        {
            if (op is BDC)
            {
                Selected.Add(BDC);
            }
        }

        public void Visit(FillStroke B)
        {
            if (op is FillStroke)
            {
                Selected.Add(B);
            }
        }

        public void Visit(ClosePathFillStroke b)
        {
            if (op is ClosePathFillStroke)
            {
                Selected.Add(b);
            }
        }

        public void Visit(EOFillStroke B_)
        {
            if (op is EOFillStroke)
            {
                Selected.Add(B_);
            }
        }

        public void Visit(ClosePathEOFillStroke b_)
        {
            if (op is ClosePathEOFillStroke)
            {
                Selected.Add(b_);
            }
        }

        /// <summary>
        /// Matches a sample of its own type, or any sample that Operator.IsTextShowOperator
        /// accepts. Any sample that method accepts is gathered by all four overloads that call it:
        /// this one, the spacing variant, ShowText and SetGlyphsPositionShowText.
        /// </summary>
        public void Visit(MoveToNextLineShowText a)
        {
            if ((op is MoveToNextLineShowText) || Operator.IsTextShowOperator(op))
            {
                Selected.Add(a);
            }
        }

        /// <summary>
        /// Same rule as the overload above: its own type, or any sample accepted by
        /// Operator.IsTextShowOperator.
        /// </summary>
        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            if ((op is SetSpacingMoveToNextLineShowText) || Operator.IsTextShowOperator(op))
            {
                Selected.Add(__);
            }
        }

        public void Visit(EOFill f_)
        {
            if (op is EOFill)
            {
                Selected.Add(f_);
            }
        }

        public void Visit(Fill f)
        {
            if (op is Fill)
            {
                Selected.Add(f);
            }
        }

        public void Visit(ObsoleteFill F)
        {
            if (op is ObsoleteFill)
            {
                Selected.Add(F);
            }
        }

        public void Visit(SetGray g)
        {
            if (op is SetGray)
            {
                Selected.Add(g);
            }
        }

        public void Visit(SetGrayStroke G)
        {
            if (op is SetGrayStroke)
            {
                Selected.Add(G);
            }
        }

        /// <summary>
        /// Plain `is` match on the sample; the visited operator's operands are never compared.
        /// </summary>
        public void Visit(GS gs)
        {
            if (op is GS)
            {
                Selected.Add(gs);
            }
        }

        public void Visit(ClosePath h)
        {
            if (op is ClosePath)
            {
                Selected.Add(h);
            }
        }

        public void Visit(SetFlat i)
        {
            if (op is SetFlat)
            {
                Selected.Add(i);
            }
        }

        public void Visit(ID ID)
        {
            if (op is ID)
            {
                Selected.Add(ID);
            }
        }

        public void Visit(SetLineCap J)
        {
            if (op is SetLineCap)
            {
                Selected.Add(J);
            }
        }

        public void Visit(SetCMYKColor k)
        {
            if (op is SetCMYKColor)
            {
                Selected.Add(k);
            }
        }

        public void Visit(SetCMYKColorStroke K)
        {
            if (op is SetCMYKColorStroke)
            {
                Selected.Add(K);
            }
        }

        public void Visit(LineTo l)
        {
            if (op is LineTo)
            {
                Selected.Add(l);
            }
        }

        public void Visit(MoveTo m)
        {
            if (op is MoveTo)
            {
                Selected.Add(m);
            }
        }

        public void Visit(SetMiterLimit M)
        {
            if (op is SetMiterLimit)
            {
                Selected.Add(M);
            }
        }

        public void Visit(MP MP)
        {
            if (op is MP)
            {
                Selected.Add(MP);
            }
        }

        public void Visit(EndPath n)
        {
            if (op is EndPath)
            {
                Selected.Add(n);
            }
        }

        /// <summary>
        /// Save and restore are separate types, so one sample does not gather both halves of a
        /// pair.
        /// </summary>
        public void Visit(GSave q)
        {
            if (op is GSave)
            {
                Selected.Add(q);
            }
        }

        public void Visit(GRestore Q)
        {
            if (op is GRestore)
            {
                Selected.Add(Q);
            }
        }

        public void Visit(Re re)
        {
            if (op is Re)
            {
                Selected.Add(re);
            }
        }

        public void Visit(SetRGBColor rg)
        {
            if (op is SetRGBColor)
            {
                Selected.Add(rg);
            }
        }

        public void Visit(SetRGBColorStroke RG)
        {
            if (op is SetRGBColorStroke)
            {
                Selected.Add(RG);
            }
        }

        public void Visit(SetColorRenderingIntent ri)
        {
            if (op is SetColorRenderingIntent)
            {
                Selected.Add(ri);
            }
        }

        public void Visit(ClosePathStroke s)
        {
            if (op is ClosePathStroke)
            {
                Selected.Add(s);
            }
        }

        public void Visit(Stroke S)
        {
            if (op is Stroke)
            {
                Selected.Add(S);
            }
        }

        public void Visit(SetColor sc)
        {
            if (op is SetColor)
            {
                Selected.Add(sc);
            }
        }

        public void Visit(SetColorStroke SC)
        {
            if (op is SetColorStroke)
            {
                Selected.Add(SC);
            }
        }

        public void Visit(SetAdvancedColor scn)
        {
            if (op is SetAdvancedColor)
            {
                Selected.Add(scn);
            }
        }

        public void Visit(SetAdvancedColorStroke SCN)
        {
            if (op is SetAdvancedColorStroke)
            {
                Selected.Add(SCN);
            }
        }

        public void Visit(ShFill sh)
        {
            if (op is ShFill)
            {
                Selected.Add(sh);
            }
        }

        /// <summary>
        /// This is the widest text match: any sample that is a TextOperator gathers this operator,
        /// whatever narrower kind the sample is.
        /// </summary>
        public void Visit(MoveToNextLine T_)
        {
            if ((op is TextOperator) || (op is MoveToNextLine))
            {
                Selected.Add(T_);
            }
        }

        /// <summary>
        /// Category match: a TextStateOperator sample gathers this operator, and so does each
        /// overload that tests that category, namely Tf, TL, Tr, Ts, Tw and Tz.
        /// </summary>
        public void Visit(SetCharacterSpacing Tc)
        {
            if ((op is TextStateOperator) || (op is SetCharacterSpacing))
            {
                Selected.Add(Tc);
            }
        }

        /// <summary>
        /// Placement category: a TextPlaceOperator sample gathers this operator, and also TD and
        /// Tm, which use the same test.
        /// </summary>
        public void Visit(MoveTextPosition Td)
        {
            if ((op is TextPlaceOperator) || (op is MoveTextPosition))
            {
                Selected.Add(Td);
            }
        }

        public void Visit(MoveTextPositionSetLeading TD)
        {
            if ((op is TextPlaceOperator) || (op is MoveTextPositionSetLeading))
            {
                Selected.Add(TD);
            }
        }

        public void Visit(SelectFont Tf)
        {
            if ((op is TextStateOperator) || (op is SelectFont))
            {
                Selected.Add(Tf);
            }
        }

        /// <summary>
        /// As with the other text-show overloads, a category sample accepted by
        /// Operator.IsTextShowOperator selects this operator too.
        /// </summary>
        public void Visit(ShowText Tj)
        {
            if ((op is ShowText) || Operator.IsTextShowOperator(op))
            {
                Selected.Add(Tj);
            }
        }

        public void Visit(SetGlyphsPositionShowText TJ)
        {
            if ((op is SetGlyphsPositionShowText) || Operator.IsTextShowOperator(op))
            {
                Selected.Add(TJ);
            }
        }

        public void Visit(SetTextLeading TL)
        {
            if ((op is TextStateOperator) || (op is SetTextLeading))
            {
                Selected.Add(TL);
            }
        }

        /// <summary>
        /// A text-matrix sample gathers this kind. A TextPlaceOperator sample also gathers Td and
        /// TD alongside it.
        /// </summary>
        public void Visit(SetTextMatrix Tm)
        {
            if ((op is TextPlaceOperator) || (op is SetTextMatrix))
            {
                Selected.Add(Tm);
            }
        }

        public void Visit(SetTextRenderingMode Tr)
        {
            if ((op is TextStateOperator) || (op is SetTextRenderingMode))
            {
                Selected.Add(Tr);
            }
        }

        public void Visit(SetTextRise Ts)
        {
            if ((op is TextStateOperator) || (op is SetTextRise))
            {
                Selected.Add(Ts);
            }
        }

        public void Visit(SetWordSpacing Tw)
        {
            if ((op is TextStateOperator) || (op is SetWordSpacing))
            {
                Selected.Add(Tw);
            }
        }

        public void Visit(SetHorizontalTextScaling Tz)
        {
            if ((op is TextStateOperator) || (op is SetHorizontalTextScaling))
            {
                Selected.Add(Tz);
            }
        }

        /// <summary>
        /// A separate type from CurveTo, so it is gathered only by a sample that is a CurveTo1 or
        /// derives from it.
        /// </summary>
        public void Visit(CurveTo1 v)
        {
            if (op is CurveTo1)
            {
                Selected.Add(v);
            }
        }

        public void Visit(EOClip W_)
        {
            if (op is EOClip)
            {
                Selected.Add(W_);
            }
        }

        public void Visit(SetLineWidth w)
        {
            if (op is SetLineWidth)
            {
                Selected.Add(w);
            }
        }

        /// <summary>
        /// Clip and EOClip are distinct types here, so a sample of one kind does not select the
        /// other unless they are related by inheritance.
        /// </summary>
        public void Visit(Clip W)
        {
            if (op is Clip)
            {
                Selected.Add(W);
            }
        }

        public void Visit(CurveTo2 y)
        {
            if (op is CurveTo2)
            {
                Selected.Add(y);
            }
        }

        /// <summary>
        /// Overload resolution picks this method by the argument's static type, so a more specific
        /// operator reaches it only when the caller passes it typed as TextOperator.
        /// </summary>
        public void Visit(TextOperator textOperator)
        {
            if (op is TextOperator)
            {
                Selected.Add(textOperator);
            }
        }
    }
}
