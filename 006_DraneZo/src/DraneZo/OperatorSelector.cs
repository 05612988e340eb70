using DraneZo.Operators;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Selects the operators that match the operator given to the constructor.
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// This is the backing list for Selected, and matches are appended in the order operators
        /// are visited. It is never cleared. Visiting the same operator twice adds it twice, and
        /// reusing one selector over several pages accumulates all of their matches.
        /// </summary>
        internal List<Operator> SelectedOperators;
        /// <summary>
        /// Only the sample's type decides a match, plus the name for Do, and no other operand is
        /// compared. For example, an RGB fill color sample with operands 1 0 0 selects every
        /// SetRGBColor visited, whatever its color. This field is null after the parameterless
        /// constructor.
        /// </summary>
        private Operator op;

        /// <summary>
        /// With no sample, every "is" test below is false and selects nothing. The BT and ET visits,
        /// which call GetType on the sample, also select nothing without one.
        /// </summary>
        public OperatorSelector()
        {
            this.SelectedOperators = new List<Operator>();
        }

        /// <summary>
        /// While visiting, only the sample's type is read, and for Do also its Name. A null sample
        /// behaves as with the parameterless constructor.
        /// </summary>
        public OperatorSelector(Operator op)
        {
            SelectedOperators = new List<Operator>();
            this.op = op;
        }

        /// <summary>
        /// This returns the backing list itself, not a copy. The Add calls below and any change a
        /// caller makes all go into the same list.
        /// </summary>
        public IList<Operator> Selected
        {
            get { return this.SelectedOperators; }
        }

        /// <summary>
        /// Selects the line join operator.
        /// </summary>
        /// <param name="j">Operator being visited.</param>
        public void Visit(SetLineJoin j)
        {
            // Here and in the similar visits below, "is" tests the sample, so a sample of a class
            // derived from SetLineJoin also matches. The visited operator is added without any
            // check of its operands.
            if (op is SetLineJoin)
            {
                Selected.Add(j);
            }
        }
        
        /// <summary>
        /// Selects the end compatibility section operator.
        /// </summary>
        /// <param name="EX">Operator being visited.</param>
        public void Visit(EX EX)
        {
            if (op is EX)
            {
                Selected.Add(EX);
            }
        }

        /// <summary>
        /// Selects the end text operator.
        /// </summary>
        /// <param name="ET">Operator being visited.</param>
        public void Visit(ET ET)
        {
            // The sample's exact runtime type is compared here, not tested with "is". Only a
            // sample that is exactly a BlockTextOperator or exactly an ET selects end-text
            // operators, and a sample of a class derived from either does not. Without a sample,
            // nothing is selected here. A
            // BlockTextOperator sample selects both ET here and BT in the begin-text visit.
            if (op != null && (op.GetType() == typeof(Pdf.Operators.BlockTextOperator) || op.GetType() == typeof(ET)))
            {
                Selected.Add(ET);
            }
        }

        /// <summary>
        /// Selects the end marked content operator.
        /// </summary>
        /// <param name="EMC">Operator being visited.</param>
        public void Visit(EMC EMC)
        {
            if (op is EMC)
            {
                Selected.Add(EMC);
            }
        }

        /// <summary>
        /// Selects the end inline image operator.
        /// </summary>
        /// <param name="EI">Operator being visited.</param>
        public void Visit(EI EI)
        {
            if (op is EI)
            {
                Selected.Add(EI);
            }
        }

        /// <summary>
        /// Selects the marked-content point operator.
        /// </summary>
        /// <param name="DP">Operator being visited.</param>
        public void Visit(DP DP)
        {
            if (op is DP)
            {
                Selected.Add(DP);
            }
        }

        /// <summary>
        /// Selects the operator that invokes a named XObject, if the names match or no name is given.
        /// </summary>
        /// <param name="Do">Operator being visited.</param>
        public void Visit(Do Do)
        {
            // Here a matching kind is not enough on its own, because the name test below also has
            // to pass.
            if (op is Do)
            {
                // A Do sample with a null or empty Name acts as a wildcard and selects every
                // XObject call. Otherwise the names must be equal under ordinal, case-sensitive
                // string comparison. For example, a sample named "Im1" selects "Im1" but not "im1"
                // or "Im10".
                if (string.IsNullOrEmpty((op as Do).Name) || (op as Do).Name == Do.Name)
                {
                    Selected.Add(Do);
                }
            }
        }

        /// <summary>
        /// Selects the operator that sets the character advance width and bounding box.
        /// </summary>
        /// <param name="d1">Operator being visited.</param>
        public void Visit(SetCharWidthBoundingBox d1)
        {
            if (op is SetCharWidthBoundingBox)
            {
                Selected.Add(d1);
            }
        }

        /// <summary>
        /// Selects the operator that sets the glyph width in a Type 3 font.
        /// </summary>
        /// <param name="d0">Operator being visited.</param>
        public void Visit(SetCharWidth d0)
        {
            if (op is SetCharWidth)
            {
                Selected.Add(d0);
            }
        }

        /// <summary>
        /// Selects the line dash pattern operator.
        /// </summary>
        /// <param name="d">Operator being visited.</param>
        public void Visit(SetDash d)
        {
            if (op is SetDash)
            {
                Selected.Add(d);
            }
        }

        /// <summary>
        /// Selects the operator that sets the color space for stroking operations.
        /// </summary>
        /// <param name="CS">Operator being visited.</param>
        public void Visit(SetColorSpaceStroke CS)
        {
            if (op is SetColorSpaceStroke)
            {
                Selected.Add(CS);
            }
        }

        /// <summary>
        /// Selects the operator that sets the color space for nonstroking operations.
        /// </summary>
        /// <param name="cs">Operator being visited.</param>
        public void Visit(SetColorSpace cs)
        {
            if (op is SetColorSpace)
            {
                Selected.Add(cs);
            }
        }

        /// <summary>
        /// Selects the concatenate matrix operator.
        /// </summary>
        /// <param name="cm">Operator being visited.</param>
        public void Visit(ConcatenateMatrix cm)
        {
            if (op is ConcatenateMatrix)
            {
                Selected.Add(cm);
            }
        }

        /// <summary>
        /// Selects the Bezier curve operator.
        /// </summary>
        /// <param name="c">Operator being visited.</param>
        public void Visit(CurveTo c)
        {
            if (op is CurveTo)
            {
                Selected.Add(c);
            }
        }

        /// <summary>
        /// Selects the begin compatibility section operator.
        /// </summary>
        /// <param name="BX">Operator being visited.</param>
        public void Visit(BX BX)
        {
            if (op is BX)
            {
                Selected.Add(BX);
            }
        }

        /// <summary>
        /// Selects the begin text operator.
        /// </summary>
        /// <param name="BT">Operator being visited.</param>
        public void Visit(BT BT)
        {
            // This uses the same exact-type rule as the end-text visit. A BlockTextOperator sample
            // collects every BT and every ET, so the selection brackets each text block. A sample
            // of a class derived from BlockTextOperator or BT matches neither. Without a sample,
            // this visit selects nothing.
            if (op != null && (op.GetType() == typeof(Pdf.Operators.BlockTextOperator)
                || op.GetType() == typeof(BT)))
            {
                Selected.Add(BT);
            }
        }

        /// <summary>
        /// Selects the begin marked content operator.
        /// </summary>
        /// <param name="BMC">Operator being visited.</param>
        public void Visit(BMC BMC)
        {
            if (op is BMC)
            {
                Selected.Add(BMC);
            }
        }

        /// <summary>
        /// Selects the begin inline image operator.
        /// </summary>
        /// <param name="BI">Operator being visited.</param>
        public void Visit(BI BI)
        {
            // BI, ID and EI are matched separately. A BI sample selects only the begin markers,
            // not the image data or end operators.
            if (op is BI)
            {
                Selected.Add(BI);
            }
        }

        /// <summary>
        /// Selects the operator that begins a marked-content sequence with a property list.
        /// </summary>
        /// <param name="BDC">Operator being visited.</param>
        public void Visit(BDC BDC)
        {
            // BDC and BMC are distinct kinds here. A BDC sample selects neither BMC nor the EMC
            // operators that close the sequence.
            if (op is BDC)
            {
                Selected.Add(BDC);
            }
        }

        /// <summary>
        /// Selects the fill and stroke path operator.
        /// </summary>
        /// <param name="B">Operator being visited.</param>
        public void Visit(Pdf.Operators.FillStroke B)
        {
            if (op is Pdf.Operators.FillStroke)
            {
                Selected.Add(B);
            }
        }

        /// <summary>
        /// Selects the close, fill and stroke path operator using the nonzero winding number rule.
        /// </summary>
        /// <param name="b">Operator being visited.</param>
        public void Visit(ClosePathFillStroke b)
        {
            if (op is ClosePathFillStroke)
            {
                Selected.Add(b);
            }
        }

        /// <summary>
        /// Selects the operator that fills the path with the even-odd rule and strokes it.
        /// </summary>
        /// <param name="B_">Operator being visited.</param>
        public void Visit(EOFillStroke B_)
        {
            if (op is EOFillStroke)
            {
                Selected.Add(B_);
            }
        }

        /// <summary>
        /// Selects the close, fill and stroke path operator using the even-odd rule.
        /// </summary>
        /// <param name="b_">Operator being visited.</param>
        public void Visit(ClosePathEOFillStroke b_)
        {
            if (op is ClosePathEOFillStroke)
            {
                Selected.Add(b_);
            }
        }

        /// <summary>
        /// Selects the operator that moves to the next line and shows text, also when any text showing operator is searched.
        /// </summary>
        /// <param name="a">Operator being visited.</param>
        public void Visit(MoveToNextLineShowText a)
        {
            // There are two ways to match: the sample is this kind, or Operator.IsTextShowOperator
            // accepts the sample. In the second case the sample's own kind does not matter, so one
            // text-showing sample can gather every kind whose visit carries this test.
            if (op is MoveToNextLineShowText || Operator.IsTextShowOperator(op))
            {
                Selected.Add(a);
            }
        }

        /// <summary>
        /// Selects the operator that sets word and character spacing, moves to the next line and shows text, also when any text showing operator is searched.
        /// </summary>
        /// <param name="__">Operator being visited.</param>
        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            // This uses the same widening as the other text-showing visits. Any sample that
            // IsTextShowOperator accepts also selects this operator, whatever its own kind.
            if (op is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(op))
            {
                Selected.Add(__);
            }
        }

        /// <summary>
        /// Selects the operator that fills the path using the even-odd rule.
        /// </summary>
        /// <param name="f_">Operator being visited.</param>
        public void Visit(EOFill f_)
        {
            if (op is EOFill)
            {
                Selected.Add(f_);
            }
        }

        /// <summary>
        /// Selects the operator that fills the path using the nonzero winding number rule.
        /// </summary>
        /// <param name="f">Operator being visited.</param>
        public void Visit(Pdf.Operators.Fill f)
        {
            if (op is Pdf.Operators.Fill)
            {
                Selected.Add(f);
            }
        }

        /// <summary>
        /// Selects the obsolete fill path operator.
        /// </summary>
        /// <param name="F">Operator being visited.</param>
        public void Visit(Pdf.Operators.ObsoleteFill F)
        {
            if (op is Pdf.Operators.ObsoleteFill)
            {
                Selected.Add(F);
            }
        }

        /// <summary>
        /// Selects the operator that sets the gray level for nonstroking operations.
        /// </summary>
        /// <param name="g">Operator being visited.</param>
        public void Visit(SetGray g)
        {
            if (op is SetGray)
            {
                Selected.Add(g);
            }
        }

        /// <summary>
        /// Selects the operator that sets the gray level for stroking operations.
        /// </summary>
        /// <param name="G">Operator being visited.</param>
        public void Visit(SetGrayStroke G)
        {
            if (op is SetGrayStroke)
            {
                Selected.Add(G);
            }
        }

        /// <summary>
        /// Selects the set graphics state operator.
        /// </summary>
        /// <param name="gs">Operator being visited.</param>
        public void Visit(Pdf.Operators.GS gs)
        {
            if (op is Pdf.Operators.GS)
            {
                Selected.Add(gs);
            }
        }

        /// <summary>
        /// Selects the close path operator.
        /// </summary>
        /// <param name="h">Operator being visited.</param>
        public void Visit(Pdf.Operators.ClosePath h)
        {
            if (op is Pdf.Operators.ClosePath)
            {
                Selected.Add(h);
            }
        }

        /// <summary>
        /// Selects the set flatness operator.
        /// </summary>
        /// <param name="i">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetFlat i)
        {
            if (op is Pdf.Operators.SetFlat)
            {
                Selected.Add(i);
            }
        }

        /// <summary>
        /// Selects the operator that starts the inline image data.
        /// </summary>
        /// <param name="ID">Operator being visited.</param>
        public void Visit(Pdf.Operators.ID ID)
        {
            if (op is Pdf.Operators.ID)
            {
                Selected.Add(ID);
            }
        }

        /// <summary>
        /// Selects the line cap operator.
        /// </summary>
        /// <param name="J">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetLineCap J)
        {
            if (op is Pdf.Operators.SetLineCap)
            {
                Selected.Add(J);
            }
        }

        /// <summary>
        /// Selects the operator that sets a CMYK color for nonstroking operations.
        /// </summary>
        /// <param name="k">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetCMYKColor k)
        {
            if (op is Pdf.Operators.SetCMYKColor)
            {
                Selected.Add(k);
            }
        }

        /// <summary>
        /// Selects the operator that sets a CMYK color for stroking operations.
        /// </summary>
        /// <param name="K">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetCMYKColorStroke K)
        {
            if (op is Operators.SetCMYKColorStroke)
            {
                Selected.Add(K);
            }
        }

        /// <summary>
        /// Selects the line to operator.
        /// </summary>
        /// <param name="l">Operator being visited.</param>
        public void Visit(Pdf.Operators.LineTo l)
        {
            if (op is Pdf.Operators.LineTo)
            {
                Selected.Add(l);
            }
        }

        /// <summary>
        /// Selects the move to operator.
        /// </summary>
        /// <param name="m">Operator being visited.</param>
        public void Visit(Pdf.Operators.MoveTo m)
        {
            if (op is Pdf.Operators.MoveTo)
            {
                Selected.Add(m);
            }
        }

        /// <summary>
        /// Selects the miter limit operator.
        /// </summary>
        /// <param name="M">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetMiterLimit M)
        {
            if (op is Pdf.Operators.SetMiterLimit)
            {
                Selected.Add(M);
            }
        }

        /// <summary>
        /// Selects the marked-content point operator without a property list.
        /// </summary>
        /// <param name="MP">Operator being visited.</param>
        public void Visit(Pdf.Operators.MP MP)
        {
            if (op is Pdf.Operators.MP)
            {
                Selected.Add(MP);
            }
        }

        /// <summary>
        /// Selects the end path operator.
        /// </summary>
        /// <param name="n">Operator being visited.</param>
        public void Visit(Pdf.Operators.EndPath n)
        {
            if (op is Pdf.Operators.EndPath)
            {
                Selected.Add(n);
            }
        }

        /// <summary>
        /// Selects the save graphics state operator.
        /// </summary>
        /// <param name="q">Operator being visited.</param>
        public void Visit(Pdf.Operators.GSave q)
        {
            if (op is Pdf.Operators.GSave)
            {
                Selected.Add(q);
            }
        }

        /// <summary>
        /// Selects the restore graphics state operator.
        /// </summary>
        /// <param name="Q">Operator being visited.</param>
        public void Visit(Pdf.Operators.GRestore Q)
        {
            if (op is Pdf.Operators.GRestore)
            {
                Selected.Add(Q);
            }
        }

        /// <summary>
        /// Selects the rectangle operator.
        /// </summary>
        /// <param name="re">Operator being visited.</param>
        public void Visit(Pdf.Operators.Re re)
        {
            if (op is Pdf.Operators.Re)
            {
                Selected.Add(re);
            }
        }

        /// <summary>
        /// Selects the operator that sets an RGB color for nonstroking operations.
        /// </summary>
        /// <param name="rg">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetRGBColor rg)
        {
            if (op is Pdf.Operators.SetRGBColor)
            {
                Selected.Add(rg);
            }
        }

        /// <summary>
        /// Selects the operator that sets an RGB color for stroking operations.
        /// </summary>
        /// <param name="RG">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetRGBColorStroke RG)
        {
            if (op is Pdf.Operators.SetRGBColorStroke)
            {
                Selected.Add(RG);
            }
        }

        /// <summary>
        /// Selects the color rendering intent operator.
        /// </summary>
        /// <param name="ri">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetColorRenderingIntent ri)
        {
            if (op is Pdf.Operators.SetColorRenderingIntent)
            {
                Selected.Add(ri);
            }
        }

        /// <summary>
        /// Selects the close and stroke path operator.
        /// </summary>
        /// <param name="s">Operator being visited.</param>
        public void Visit(Pdf.Operators.ClosePathStroke s)
        {
            if (op is Pdf.Operators.ClosePathStroke)
            {
                Selected.Add(s);
            }
        }

        /// <summary>
        /// Selects the stroke path operator.
        /// </summary>
        /// <param name="S">Operator being visited.</param>
        public void Visit(Pdf.Operators.Stroke S)
        {
            if (op is Pdf.Operators.Stroke)
            {
                Selected.Add(S);
            }
        }

        /// <summary>
        /// Selects the operator that sets the color for nonstroking operations.
        /// </summary>
        /// <param name="sc">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetColor sc)
        {
            if (op is Pdf.Operators.SetColor)
            {
                Selected.Add(sc);
            }
        }

        /// <summary>
        /// Selects the operator that sets the color for stroking operations.
        /// </summary>
        /// <param name="SC">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetColorStroke SC)
        {
            if (op is Pdf.Operators.SetColorStroke)
            {
                Selected.Add(SC);
            }
        }

        /// <summary>
        /// Selects the operator that sets an advanced color for nonstroking operations.
        /// </summary>
        /// <param name="scn">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetAdvancedColor scn)
        {
            if (op is Pdf.Operators.SetAdvancedColor)
            {
                Selected.Add(scn);
            }
        }

        /// <summary>
        /// Selects the operator that sets an advanced color for stroking operations.
        /// </summary>
        /// <param name="SCN">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetAdvancedColorStroke SCN)
        {
            if (op is Pdf.Operators.SetAdvancedColorStroke)
            {
                Selected.Add(SCN);
            }
        }

        /// <summary>
        /// Selects the shading fill operator.
        /// </summary>
        /// <param name="sh">Operator being visited.</param>
        public void Visit(Pdf.Operators.ShFill sh)
        {
            if (op is Pdf.Operators.ShFill)
            {
                Selected.Add(sh);
            }
        }

        /// <summary>
        /// Selects the move to next line operator, also when any text operator is searched.
        /// </summary>
        /// <param name="T_">Operator being visited.</param>
        public void Visit(Pdf.Operators.MoveToNextLine T_)
        {
            // A sample of any TextOperator type selects this operator, not only a MoveToNextLine
            // sample.
            if (op is TextOperator || op is MoveToNextLine)
            {
                Selected.Add(T_);
            }
        }

        /// <summary>
        /// Selects the character spacing operator, also when any text state operator is searched.
        /// </summary>
        /// <param name="Tc">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetCharacterSpacing Tc)
        {
            // This is a group match: any sample that is a TextStateOperator selects
            // SetCharacterSpacing. The SetTextLeading, SetTextRenderingMode, SetTextRise,
            // SetWordSpacing, SetHorizontalTextScaling and SelectFont visits use the same group
            // test, so one such sample gathers all of them.
            if (op is TextStateOperator || op is SetCharacterSpacing)
            {
                Selected.Add(Tc);
            }
        }

        /// <summary>
        /// Selects the move text position operator, also when any text placing operator is searched.
        /// </summary>
        /// <param name="Td">Operator being visited.</param>
        public void Visit(Pdf.Operators.MoveTextPosition Td)
        {
            // This is a group match: a TextPlaceOperator sample selects MoveTextPosition. The
            // MoveTextPositionSetLeading and SetTextMatrix visits share this test, so one such
            // sample gathers all three kinds.
            if (op is TextPlaceOperator || op is MoveTextPosition)
            {
                Selected.Add(Td);
            }
        }

        /// <summary>
        /// Selects the operator that moves the text position and sets the leading, also when any text placing operator is searched.
        /// </summary>
        /// <param name="TD">Operator being visited.</param>
        public void Visit(Pdf.Operators.MoveTextPositionSetLeading TD)
        {
            if (op is TextPlaceOperator || op is MoveTextPositionSetLeading)
            {
                Selected.Add(TD);
            }
        }

        /// <summary>
        /// Selects the select font operator, also when any text state operator is searched.
        /// </summary>
        /// <param name="Tf">Operator being visited.</param>
        public void Visit(Pdf.Operators.SelectFont Tf)
        {
            if (op is TextStateOperator || op is SelectFont)
            {
                Selected.Add(Tf);
            }
        }

        /// <summary>
        /// Selects the show text operator, also when any text showing operator is searched.
        /// </summary>
        /// <param name="Tj">Operator being visited.</param>
        public void Visit(Pdf.Operators.ShowText Tj)
        {
            // The direct ShowText test and the IsTextShowOperator test are alternatives, so a
            // sample accepted by either one selects every ShowText.
            if (op is ShowText || Operator.IsTextShowOperator(op))
            {
                Selected.Add(Tj);
            }
        }

        /// <summary>
        /// Selects the operator that shows text with glyph positioning, also when any text showing operator is searched.
        /// </summary>
        /// <param name="TJ">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetGlyphsPositionShowText TJ)
        {
            // Whenever IsTextShowOperator accepts the sample, this operator is gathered together
            // with ShowText, MoveToNextLineShowText and SetSpacingMoveToNextLineShowText, because
            // all four visits share that test.
            if (op is SetGlyphsPositionShowText || Operator.IsTextShowOperator(op))
            {
                Selected.Add(TJ);
            }
        }

        /// <summary>
        /// Selects the text leading operator, also when any text state operator is searched.
        /// </summary>
        /// <param name="TL">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetTextLeading TL)
        {
            if (op is TextStateOperator || op is SetTextLeading)
            {
                Selected.Add(TL);
            }
        }

        /// <summary>
        /// Selects the text matrix operator, also when any text placing operator is searched.
        /// </summary>
        /// <param name="Tm">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetTextMatrix Tm)
        {
            if (op is TextPlaceOperator || op is SetTextMatrix)
            {
                Selected.Add(Tm);
            }
        }

        /// <summary>
        /// Selects the text rendering mode operator, also when any text state operator is searched.
        /// </summary>
        /// <param name="Tr">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetTextRenderingMode Tr)
        {
            if (op is TextStateOperator || op is SetTextRenderingMode)
            {
                Selected.Add(Tr);
            }
        }

        /// <summary>
        /// Selects the text rise operator, also when any text state operator is searched.
        /// </summary>
        /// <param name="Ts">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetTextRise Ts)
        {
            if (op is TextStateOperator || op is SetTextRise)
            {
                Selected.Add(Ts);
            }
        }

        /// <summary>
        /// Selects the word spacing operator, also when any text state operator is searched.
        /// </summary>
        /// <param name="Tw">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetWordSpacing Tw)
        {
            if (op is TextStateOperator || op is SetWordSpacing)
            {
                Selected.Add(Tw);
            }
        }

        /// <summary>
        /// Selects the horizontal text scaling operator, also when any text state operator is searched.
        /// </summary>
        /// <param name="Tz">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetHorizontalTextScaling Tz)
        {
            if (op is TextStateOperator || op is SetHorizontalTextScaling)
            {
                Selected.Add(Tz);
            }
        }

        /// <summary>
        /// Selects the Bezier curve operator whose first control point is the current point.
        /// </summary>
        /// <param name="v">Operator being visited.</param>
        public void Visit(Pdf.Operators.CurveTo1 v)
        {
            if (op is Pdf.Operators.CurveTo1)
            {
                Selected.Add(v);
            }
        }

        /// <summary>
        /// Selects the operator that sets the clipping path using the even-odd rule.
        /// </summary>
        /// <param name="W_">Operator being visited.</param>
        public void Visit(Pdf.Operators.EOClip W_)
        {
            if (op is Pdf.Operators.EOClip)
            {
                Selected.Add(W_);
            }
        }

        /// <summary>
        /// Selects the line width operator.
        /// </summary>
        /// <param name="w">Operator being visited.</param>
        public void Visit(Pdf.Operators.SetLineWidth w)
        {
            if (op is Pdf.Operators.SetLineWidth)
            {
                Selected.Add(w);
            }
        }

        /// <summary>
        /// Selects the operator that sets the clipping path.
        /// </summary>
        /// <param name="W">Operator being visited.</param>
        public void Visit(Pdf.Operators.Clip W)
        {
            if (op is Pdf.Operators.Clip)
            {
                Selected.Add(W);
            }
        }

        /// <summary>
        /// Selects the Bezier curve operator whose second control point is the end point.
        /// </summary>
        /// <param name="y">Operator being visited.</param>
        public void Visit(Pdf.Operators.CurveTo2 y)
        {
            if (op is Pdf.Operators.CurveTo2)
            {
                Selected.Add(y);
            }
        }

        /// <summary>
        /// Selects a text operator when a text operator is searched.
        /// </summary>
        /// <param name="textOperator">Operator being visited.</param>
        public void Visit(Pdf.Operators.TextOperator textOperator)
        {
            // This adds the visited operator whenever the sample is any TextOperator. The visited
            // operator's own kind is not checked.
            if (op is TextOperator)
            {
                Selected.Add(textOperator);
            }
        }
    }
}
