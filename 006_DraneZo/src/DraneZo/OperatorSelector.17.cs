using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// Operator selector
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// The selector only appends to this list and never clears it. Running the same selector
        /// over several pages gathers all their matches, and an operator visited twice is added
        /// twice.
        /// </summary>
        internal List<Operator> MatchedOperators;

        // operator for selection
        private readonly Operator _operator;

        /// <summary>
        /// Leaves the sample null. Every "is" check then fails, so this selector collects nothing
        /// from those visits. The BT and ET visits select nothing without a sample as well.
        /// </summary>
        public OperatorSelector()
        {
            // Starts empty, so a page with no matching operator leaves Selected empty rather than
            // null.
            MatchedOperators = new List<Operator>();
        }

        /// <summary>
        /// Only the sample's type, its text category and, for Do, its Name are consulted. The
        /// sample is held as given and is not added to the results unless it is also visited.
        /// </summary>
        public OperatorSelector(Operator op)
        {
            MatchedOperators = new List<Operator>();
            _operator = op;
        }

        /// <summary>
        /// Returns the live list itself, not a copy. Matches appended through Selected land in
        /// MatchedOperators, and changes a caller makes to the returned list change the selector's
        /// result.
        /// </summary>
        public IList<Operator> Selected => MatchedOperators;

        /// <summary>
        /// Operator selection     j Set the line join style in the graphics state 
        /// </summary>
        /// <param name="j">The SetLineJoin object.</param>
        public void Visit(SetLineJoin j)
        {
            // "is" accepts the sample's exact type or any subtype. The same test in the non-text
            // visits below therefore also matches samples whose class derives from the visited
            // operator's class.
            if (_operator is SetLineJoin)
                Selected.Add(j);
        }

        /// <summary>
        /// Operator selection     EX End compatibility section
        /// </summary>
        /// <param name="EX">The EX object.</param>
        public void Visit(EX EX)
        {
            if (_operator is EX)
                Selected.Add(EX);
        }

        /// <summary>
        /// Operator selection     ET End text object
        /// </summary>
        /// <param name="ET">The ET object.</param>
        public void Visit(ET ET)
        {
            // Exact type comparison instead of "is", so a subclass of BlockTextOperator or of ET
            // is not taken as a match. A BlockTextOperator sample selects both BT and ET, so a
            // block sample yields the start and the end of every text object, in visit order. When
            // the sample is null, nothing is selected here or in the BT visit, as with the "is"
            // checks elsewhere.
            if (_operator?.GetType() == typeof(BlockTextOperator) || _operator?.GetType() == typeof(ET))
                Selected.Add(ET);
        }

        /// <summary>
        /// Operator selection     EMC End marked-content sequence
        /// </summary>
        /// <param name="EMC">The EMC object.</param>
        public void Visit(EMC EMC)
        {
            if (_operator is EMC)
                Selected.Add(EMC);
        }

        /// <summary>
        /// Operator selection     EI End inline image object
        /// </summary>
        /// <param name="EI">The EI object.</param>
        public void Visit(EI EI)
        {
            if (_operator is EI)
                Selected.Add(EI);
        }

        /// <summary>
        /// Operator selection     DP  Define marked-content point with property list
        /// </summary>
        /// <param name="DP">The DP object.</param>
        public void Visit(DP DP)
        {
            if (_operator is DP)
                Selected.Add(DP);
        }

        /// <summary>
        /// Operator selection     Do  Invoke named XObject
        /// </summary>
        /// <param name="Do">The Do object.</param>
        public void Visit(Do Do)
        {
            // A Do sample whose Name is null acts as a wildcard and selects every Do. Otherwise
            // only Do operators whose Name equals the sample's are taken, so one embedded object
            // can be picked out by name. A non-Do sample never matches, whatever its name.
            if (_operator is Do && ((_operator as Do).Name == null || (_operator as Do).Name == Do.Name))
                Selected.Add(Do);
        }

        /// <summary>
        /// Operator selection     d1  Set glyph width and bounding box in Type 3 font
        /// </summary>
        /// <param name="d1">The SetCharWidthBoundingBox object.</param>
        public void Visit(SetCharWidthBoundingBox d1)
        {
            if (_operator is SetCharWidthBoundingBox)
                Selected.Add(d1);
        }

        /// <summary>
        /// Operator selection     d0  Set glyph width in Type 3 font
        /// </summary>
        /// <param name="d0">The SetCharWidth object.</param>
        public void Visit(SetCharWidth d0)
        {
            if (_operator is SetCharWidth)
                Selected.Add(d0);
        }

        /// <summary>
        /// Operator selection     d   Set the line dash pattern in the graphics state 
        /// </summary>
        /// <param name="d">The SetDash object.</param>
        public void Visit(SetDash d)
        {
            if (_operator is SetDash)
                Selected.Add(d);
        }

        /// <summary>
        /// Operator selection     CS  Set color space for stroking operations 
        /// </summary>
        /// <param name="CS">The SetColorSpaceStroke object.</param>
        public void Visit(SetColorSpaceStroke CS)
        {
            if (_operator is SetColorSpaceStroke)
                Selected.Add(CS);
        }

        /// <summary>
        /// Operator selection     cs  Set color space for nonstroking operations 
        /// </summary>
        /// <param name="cs">The SetColorSpace object.</param>
        public void Visit(SetColorSpace cs)
        {
            if (_operator is SetColorSpace)
                Selected.Add(cs);
        }

        /// <summary>
        /// Operator selection     cm  Concatenate matrix to current transformation matrix 
        /// </summary>
        /// <param name="cm">The ConcatenateMatrix object.</param>
        public void Visit(ConcatenateMatrix cm)
        {
            if (_operator is ConcatenateMatrix)
                Selected.Add(cm);
        }

        /// <summary>
        /// Operator selection     c   Append curved segment to path (three control points) 
        /// </summary>
        /// <param name="c">The CurveTo object.</param>
        public void Visit(CurveTo c)
        {
            if (_operator is CurveTo)
                Selected.Add(c);
        }

        /// <summary>
        /// Operator selection     BX  Begin compatibility section 
        /// </summary>
        /// <param name="BX">The BX object.</param>
        public void Visit(BX BX)
        {
            if (_operator is BX)
                Selected.Add(BX);
        }

        /// <summary>
        /// Operator selection     BT  Begin text object 
        /// </summary>
        /// <param name="BT">The BT object.</param>
        public void Visit(BT BT)
        {
            // Paired with the ET visit: the same exact-type rule, so a BlockTextOperator sample
            // collects BT and ET together. A sample of a type derived from BT matches neither.
            if (_operator?.GetType() == typeof(BlockTextOperator) || _operator?.GetType() == typeof(BT))
                Selected.Add(BT);
        }

        /// <summary>
        /// Operator selection  BMC Begin marked-content sequence 
        /// </summary>
        /// <param name="BMC">The BMC object.</param>
        public void Visit(BMC BMC)
        {
            // BMC, BDC and EMC are matched by their own types only. A begin sample does not pull
            // in the closing EMC.
            if (_operator is BMC)
                Selected.Add(BMC);
        }

        /// <summary>
        /// Operator selection     BI  Begin inline image object 
        /// </summary>
        /// <param name="BI">The BI object.</param>
        public void Visit(BI BI)
        {
            // BI, ID and EI are separate operators. Selecting the begin of an inline image does
            // not bring along its data or end.
            if (_operator is BI)
                Selected.Add(BI);
        }

        /// <summary>
        /// Operator selection     BDC Begin marked-content sequence with property list 
        /// </summary>
        /// <param name="BDC">The BDC object.</param>
        public void Visit(BDC BDC)
        {
            if (_operator is BDC)
                Selected.Add(BDC);
        }

        /// <summary>
        /// Operator selection     B   Fill and stroke path (nonzero winding number rule) 
        /// </summary>
        /// <param name="B">The FillStroke object.</param>
        public void Visit(FillStroke B)
        {
            if (_operator is FillStroke)
                Selected.Add(B);
        }

        /// <summary>
        /// Operator selection     b   Close, fill, and stroke path (nonzero winding number rule) 
        /// </summary>
        /// <param name="b">The ClosePathFillStroke object.</param>
        public void Visit(ClosePathFillStroke b)
        {
            if (_operator is ClosePathFillStroke)
                Selected.Add(b);
        }

        /// <summary>
        /// Operator selection     B*  Fill and stroke path (even-odd rule) 
        /// </summary>
        /// <param name="B_">The EOFillStroke object.</param>
        public void Visit(EOFillStroke B_)
        {
            if (_operator is EOFillStroke)
                Selected.Add(B_);
        }

        /// <summary>
        /// Operator selection     b*  Close, fill, and stroke path (even-odd rule) 
        /// </summary>
        /// <param name="b_">The ClosePathEOFillStroke object.</param>
        public void Visit(ClosePathEOFillStroke b_)
        {
            if (_operator is ClosePathEOFillStroke)
                Selected.Add(b_);
        }

        /// <summary>
        /// Operator selection     '   Move to next line and show text 
        /// </summary>
        /// <param name="a">The MoveToNextLineShowText object.</param>
        public void Visit(MoveToNextLineShowText a)
        {
            // A sample of any text-showing kind selects all four showing operators (', ", Tj and
            // TJ). Matching a single showing operator by its own type alone would miss text drawn
            // by the other three.
            if (_operator is MoveToNextLineShowText || Operator.IsTextShowOperator(_operator))
                Selected.Add(a);
        }

        /// <summary>
        /// Operator selection     "   Set word and character spacing, move to next line, and show text 
        /// </summary>
        /// <param name="__">The SetSpacingMoveToNextLineShowText object.</param>
        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            // Same widening as for ': any text-showing sample takes this operator too, not only a
            // " sample.
            if (_operator is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(_operator))
                Selected.Add(__);
        }

        /// <summary>
        /// Operator selection     f*  Fill path (even-odd rule) 
        /// </summary>
        /// <param name="f_">The EOFill object.</param>
        public void Visit(EOFill f_)
        {
            if (_operator is EOFill)
                Selected.Add(f_);
        }

        /// <summary>
        /// Operator selection     f   Fill path (nonzero winding number rule) 
        /// </summary>
        /// <param name="f">The Fill object.</param>
        public void Visit(Fill f)
        {
            if (_operator is Fill)
                Selected.Add(f);
        }

        /// <summary>
        /// Operator selection     F   Fill path (nonzero winding number rule) 
        /// </summary>
        /// <param name="F">The ObsoleteFill object.</param>
        public void Visit(ObsoleteFill F)
        {
            // F and f are separate types here. A Fill sample selects F only if ObsoleteFill
            // derives from Fill, and an ObsoleteFill sample selects f only if Fill derives from
            // ObsoleteFill.
            if (_operator is ObsoleteFill)
                Selected.Add(F);
        }

        /// <summary>
        /// Operator selection     g   Set gray level for nonstroking operations 
        /// </summary>
        /// <param name="g">The SetGray object.</param>
        public void Visit(SetGray g)
        {
            if (_operator is SetGray)
                Selected.Add(g);
        }

        /// <summary>
        /// Operator selection     G   Set gray level for stroking operations 
        /// </summary>
        /// <param name="G">The SetGrayStroke object.</param>
        public void Visit(SetGrayStroke G)
        {
            if (_operator is SetGrayStroke)
                Selected.Add(G);
        }

        /// <summary>
        /// Operator selection     gs  Set parameters from graphics state parameter dictionary 
        /// </summary>
        /// <param name="gs">The GS object.</param>
        public void Visit(GS gs)
        {
            if (_operator is GS)
                Selected.Add(gs);
        }

        /// <summary>
        /// Operator selection     h   Close subpath 
        /// </summary>
        /// <param name="h">The ClosePath object.</param>
        public void Visit(ClosePath h)
        {
            if (_operator is ClosePath)
                Selected.Add(h);
        }

        /// <summary>
        /// Operator selection     i   Set flatness tolerance 
        /// </summary>
        /// <param name="i">The SetFlat object.</param>
        public void Visit(SetFlat i)
        {
            if (_operator is SetFlat)
                Selected.Add(i);
        }

        /// <summary>
        /// Operator selection     ID  Begin inline image data 
        /// </summary>
        /// <param name="ID">The ID object.</param>
        public void Visit(ID ID)
        {
            if (_operator is ID)
                Selected.Add(ID);
        }

        /// <summary>
        /// Operator selection     J   Set line cap style
        /// </summary>
        /// <param name="J">The SetLineCap object.</param>
        public void Visit(SetLineCap J)
        {
            if (_operator is SetLineCap)
                Selected.Add(J);
        }

        /// <summary>
        /// Operator selection     k   Set CMYK color for nonstroking operations
        /// </summary>
        /// <param name="k">The SetCMYKColor object.</param>
        public void Visit(SetCMYKColor k)
        {
            if (_operator is SetCMYKColor)
                Selected.Add(k);
        }

        /// <summary>
        /// Operator selection     K   Set CMYK color for stroking operations
        /// </summary>
        /// <param name="K">The SetCMYKColorStroke object.</param>
        public void Visit(SetCMYKColorStroke K)
        {
            if (_operator is SetCMYKColorStroke)
                Selected.Add(K);
        }

        /// <summary>
        /// Operator selection     l   Append straight line segment to path 
        /// </summary>
        /// <param name="l">The LineTo object.</param>
        public void Visit(LineTo l)
        {
            if (_operator is LineTo)
                Selected.Add(l);
        }

        /// <summary>
        /// Operator selection     m   Begin new subpath 
        /// </summary>
        /// <param name="m">The MoveTo object.</param>
        public void Visit(MoveTo m)
        {
            if (_operator is MoveTo)
                Selected.Add(m);
        }

        /// <summary>
        /// Operator selection     M   Set miter limit 
        /// </summary>
        /// <param name="M">The SetMiterLimit object.</param>
        public void Visit(SetMiterLimit M)
        {
            if (_operator is SetMiterLimit)
                Selected.Add(M);
        }

        /// <summary>
        /// Operator selection     MP  Define marked-content point 
        /// </summary>
        /// <param name="MP">The MP object.</param>
        public void Visit(MP MP)
        {
            if (_operator is MP)
                Selected.Add(MP);
        }

        /// <summary>
        /// Operator selection     n   End path without filling or stroking
        /// </summary>
        /// <param name="n">The EndPath object.</param>
        public void Visit(EndPath n)
        {
            if (_operator is EndPath)
                Selected.Add(n);
        }

        /// <summary>
        /// Operator selection     q   Save graphics state
        /// </summary>
        /// <param name="q">The GSave object.</param>
        public void Visit(GSave q)
        {
            // q and Q are matched separately, so a GSave sample returns saves without their
            // matching restores.
            if (_operator is GSave)
                Selected.Add(q);
        }

        /// <summary>
        /// Operator selection     Q  Restore graphics state
        /// </summary>
        /// <param name="Q">The GRestore object.</param>
        public void Visit(GRestore Q)
        {
            if (_operator is GRestore)
                Selected.Add(Q);
        }

        /// <summary>
        /// Operator selection     re  Append rectangle to path 
        /// </summary>
        /// <param name="re">The Re object.</param>
        public void Visit(Re re)
        {
            if (_operator is Re)
                Selected.Add(re);
        }

        /// <summary>
        /// Operator selection     rg  Set RGB color for nonstroking operations 
        /// </summary>
        /// <param name="rg">The SetRGBColor object.</param>
        public void Visit(SetRGBColor rg)
        {
            if (_operator is SetRGBColor)
                Selected.Add(rg);
        }

        /// <summary>
        /// Operator selection     RG  Set RGB color for stroking operations 
        /// </summary>
        /// <param name="RG">The SetRGBColorStroke object.</param>
        public void Visit(SetRGBColorStroke RG)
        {
            if (_operator is SetRGBColorStroke)
                Selected.Add(RG);
        }

        /// <summary>
        /// Operator selection     ri  Set color rendering intent 
        /// </summary>
        /// <param name="ri">The SetColorRenderingIntent object.</param>
        public void Visit(SetColorRenderingIntent ri)
        {
            if (_operator is SetColorRenderingIntent)
                Selected.Add(ri);
        }

        /// <summary>
        /// Operator selection     s   Close and stroke path 
        /// </summary>
        /// <param name="s">The ClosePathStroke object.</param>
        public void Visit(ClosePathStroke s)
        {
            if (_operator is ClosePathStroke)
                Selected.Add(s);
        }

        /// <summary>
        /// Operator selection     S   Stroke path 
        /// </summary>
        /// <param name="S">The Stroke object.</param>
        public void Visit(Stroke S)
        {
            if (_operator is Stroke)
                Selected.Add(S);
        }

        /// <summary>
        /// Operator selection     sc  Set color for nonstroking operations
        /// </summary>
        /// <param name="sc">The SetColor object.</param>
        public void Visit(SetColor sc)
        {
            if (_operator is SetColor)
                Selected.Add(sc);
        }

        /// <summary>
        /// Operator selection     SC  Set color for stroking operations
        /// </summary>
        /// <param name="SC">The SetColorStroke object.</param>
        public void Visit(SetColorStroke SC)
        {
            if (_operator is SetColorStroke)
                Selected.Add(SC);
        }

        /// <summary>
        /// Operator selection     scn  Set color for nonstroking operations
        /// </summary>
        /// <param name="scn">The SetAdvancedColor object.</param>
        public void Visit(SetAdvancedColor scn)
        {
            if (_operator is SetAdvancedColor)
                Selected.Add(scn);
        }

        /// <summary>
        /// Operator selection     SCN  Set color for stroking operations
        /// </summary>
        /// <param name="SCN">The SetAdvancedColorStroke object.</param>
        public void Visit(SetAdvancedColorStroke SCN)
        {
            if (_operator is SetAdvancedColorStroke)
                Selected.Add(SCN);
        }

        /// <summary>
        /// Operator selection     sh  Paint area defined by shading pattern 
        /// </summary>
        /// <param name="sh">The ShFill object.</param>
        public void Visit(ShFill sh)
        {
            if (_operator is ShFill)
                Selected.Add(sh);
        }

        /// <summary>
        /// Operator selection     T*  Move to start of next text line 
        /// </summary>
        /// <param name="T_">The MoveToNextLine object.</param>
        public void Visit(MoveToNextLine T_)
        {
            // T* matches a sample of any TextOperator kind, not only TextPlaceOperator like Td, TD
            // and Tm. A text-state or text-show sample that derives from TextOperator therefore
            // also selects T*.
            if (_operator is TextOperator || _operator is MoveToNextLine)
                Selected.Add(T_);
        }

        /// <summary>
        /// Operator selection     Tc  Set character spacing 
        /// </summary>
        /// <param name="Tc">The SetCharacterSpacing object.</param>
        public void Visit(SetCharacterSpacing Tc)
        {
            // Any TextStateOperator sample selects the whole text-state group: Tc, Tf, TL, Tr, Ts,
            // Tw and Tz. A Tf sample, for example, also returns every Tc and Tz on the page.
            if (_operator is TextStateOperator || _operator is SetCharacterSpacing)
                Selected.Add(Tc);
        }

        /// <summary>
        /// Operator selection     Td   Move text position
        /// </summary>
        /// <param name="Td">The MoveTextPosition object.</param>
        public void Visit(MoveTextPosition Td)
        {
            // A TextPlaceOperator sample selects Td, TD and Tm together. T* is handled by its own
            // broader TextOperator check.
            if (_operator is TextPlaceOperator || _operator is MoveTextPosition)
                Selected.Add(Td);
        }

        /// <summary>
        /// Operator selection     TD   Move text position and set leading
        /// </summary>
        /// <param name="TD">The MoveTextPositionSetLeading object.</param>
        public void Visit(MoveTextPositionSetLeading TD)
        {
            if (_operator is TextPlaceOperator || _operator is MoveTextPositionSetLeading)
                Selected.Add(TD);
        }

        /// <summary>
        /// Operator selection     Tf  Set text font and size 
        /// </summary>
        /// <param name="Tf">The SelectFont object.</param>
        public void Visit(SelectFont Tf)
        {
            if (_operator is TextStateOperator || _operator is SelectFont)
                Selected.Add(Tf);
        }

        /// <summary>
        /// Operator selection     Tj  Show text 
        /// </summary>
        /// <param name="Tj">The ShowText object.</param>
        public void Visit(ShowText Tj)
        {
            // Tj is taken for a Tj sample or for any sample that IsTextShowOperator accepts. This
            // mirrors ', " and TJ, so one showing sample yields every piece of shown text.
            if (_operator is ShowText || Operator.IsTextShowOperator(_operator))
                Selected.Add(Tj);
        }

        /// <summary>
        /// Operator selection     TJ  Show text, allowing individual glyph positioning 
        /// </summary>
        /// <param name="TJ">The SetGlyphsPositionShowText object.</param>
        public void Visit(SetGlyphsPositionShowText TJ)
        {
            // TJ follows the same rule as Tj. A Tj sample also selects TJ, and the reverse holds
            // as well.
            if (_operator is SetGlyphsPositionShowText || Operator.IsTextShowOperator(_operator))
                Selected.Add(TJ);
        }

        /// <summary>
        /// Operator selection     TL  Set text leading 
        /// </summary>
        /// <param name="TL">The SetTextLeading object.</param>
        public void Visit(SetTextLeading TL)
        {
            if (_operator is TextStateOperator || _operator is SetTextLeading)
                Selected.Add(TL);
        }

        /// <summary>
        /// Operator selection     Tm  Set text matrix and text line matrix 
        /// </summary>
        /// <param name="Tm">The SetTextMatrix object.</param>
        public void Visit(SetTextMatrix Tm)
        {
            if (_operator is TextPlaceOperator || _operator is SetTextMatrix)
                Selected.Add(Tm);
        }

        /// <summary>
        /// Operator selection     Tr  Set text rendering mode 
        /// </summary>
        /// <param name="Tr">The SetTextRenderingMode object.</param>
        public void Visit(SetTextRenderingMode Tr)
        {
            if (_operator is TextStateOperator || _operator is SetTextRenderingMode)
                Selected.Add(Tr);
        }

        /// <summary>
        /// Operator selection     Ts  Set text rise 
        /// </summary>
        /// <param name="Ts">The SetTextRise object.</param>
        public void Visit(SetTextRise Ts)
        {
            if (_operator is TextStateOperator || _operator is SetTextRise)
                Selected.Add(Ts);
        }

        /// <summary>
        /// Operator selection     Tw  Set word spacing 
        /// </summary>
        /// <param name="Tw">The SetWordSpacing object.</param>
        public void Visit(SetWordSpacing Tw)
        {
            if (_operator is TextStateOperator || _operator is SetWordSpacing)
                Selected.Add(Tw);
        }

        /// <summary>
        /// Operator selection     Tz  Set horizontal text scaling 
        /// </summary>
        /// <param name="Tz">The SetHorizontalTextScaling object.</param>
        public void Visit(SetHorizontalTextScaling Tz)
        {
            if (_operator is TextStateOperator || _operator is SetHorizontalTextScaling)
                Selected.Add(Tz);
        }

        /// <summary>
        /// Operator selection     v   Append curved segment to path (initial point replicated) 
        /// </summary>
        /// <param name="v">The CurveTo1 object.</param>
        public void Visit(CurveTo1 v)
        {
            if (_operator is CurveTo1)
                Selected.Add(v);
        }

        /// <summary>
        /// Operator selection     W*  Set clipping path (even-odd rule) 
        /// </summary>
        /// <param name="W_">The EOClip object.</param>
        public void Visit(EOClip W_)
        {
            if (_operator is EOClip)
                Selected.Add(W_);
        }

        /// <summary>
        /// Operator selection     w   Set line width 
        /// </summary>
        /// <param name="w">The SetLineWidth object.</param>
        public void Visit(SetLineWidth w)
        {
            if (_operator is SetLineWidth)
                Selected.Add(w);
        }

        /// <summary>
        /// Operator selection     W  Set clipping path (nonzero winding number rule) 
        /// </summary>
        /// <param name="W">The Clip object.</param>
        public void Visit(Clip W)
        {
            // W and W* are matched independently. A Clip sample does not take EOClip unless EOClip
            // derives from Clip.
            if (_operator is Clip)
                Selected.Add(W);
        }
        
        /// <summary>
        /// Operator selection     y   Append curved segment to path (final point replicated) 
        /// </summary>
        /// <param name="y">The CurveTo2 object.</param>
        public void Visit(CurveTo2 y)
        {
            if (_operator is CurveTo2)
                Selected.Add(y);
        }

        /// <summary>
        /// Operator Selection text operator like (MoveToNextLine, ShowText) and her derived objects.
        /// </summary>
        /// <param name="textOperator">Operator from content stream.</param>
        public void Visit(TextOperator textOperator)
        {
            // This catch-all overload takes any operator passed in as TextOperator, provided the
            // sample is itself a TextOperator. The more specific overloads above apply their own
            // narrower rules.
            if (_operator is TextOperator)
                Selected.Add(textOperator);
        }
    }
}
