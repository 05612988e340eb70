namespace DraneZo
{
    using System.Collections.Generic;

    using DraneZo.Operators;

    /// <summary>
    /// Selects Operator.
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Each Visit overload receives one operator of its kind and appends it here when the
        /// pattern in _nodeOperator matches. Matches are kept in the order the operators are
        /// visited. This class never clears the list, so visiting a second sequence with the same
        /// selector appends to the earlier results, and an operator visited twice is listed twice.
        /// </summary>
        internal List<Operator> _filteredOperatorList;
        /// <summary>
        /// This is the pattern that visited operators are matched against. Only its runtime type is
        /// consulted, plus its Name when it is a Do. It stays null after the parameterless
        /// constructor. In that case every "is" test fails and those visits add nothing, and
        /// Visit(ET) and Visit(BT) add nothing either.
        /// </summary>
        private readonly Operator _nodeOperator;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorSelector"/> class.
        /// </summary>
        public OperatorSelector()
        {
            // This leaves the pattern null; see _nodeOperator for what that means for each visit.
            _filteredOperatorList = new List<Operator>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorSelector"/> class.
        /// </summary>
        /// <param name="op">Operator which we want to select.</param>
        public OperatorSelector(Operator op)
        {
            _filteredOperatorList = new List<Operator>();
            this._nodeOperator = op;
        }

        /// <summary>
        /// Gets list of selected operators.
        /// </summary>
        public IList<Operator> Selected
        {
            // This returns the live internal list, not a copy. Items added by later visits appear
            // in a list already handed out, and changes a caller makes to it are seen by later
            // visits.
            get { return this._filteredOperatorList; }
        }

        /// <summary>
        /// Selects SetLineJoin.
        /// </summary>
        /// <param name="j">operator</param>
        public void Visit(SetLineJoin j)
        {
            // "is" also matches patterns whose type derives from the named kind. This holds for
            // every visit below that tests with "is".
            if (this._nodeOperator is SetLineJoin)
            {
                Selected.Add(j);
            }
        }

        /// <summary>
        /// Selects EX.
        /// </summary>
        /// <param name="EX">operator</param>
        public void Visit(EX EX)
        {
            if (this._nodeOperator is EX)
            {
                Selected.Add(EX);
            }
        }

        /// <summary>
        /// Selects ET.
        /// </summary>
        /// <param name="ET">operator</param>
        public void Visit(ET ET)
        {
            // This compares exact runtime types instead of using "is", so a pattern whose type
            // only derives from BlockTextOperator or ET does not match, unlike the "is" tests
            // elsewhere. A BlockTextOperator pattern selects both ET and BT, which gathers both
            // ends of each text block with one pattern. A null pattern selects nothing here.
            if (this._nodeOperator != null && (this._nodeOperator.GetType() == typeof(BlockTextOperator) || this._nodeOperator.GetType() == typeof(ET)))
            {
                Selected.Add(ET);
            }
        }
        
        /// <summary>
        /// Selects EMC.
        /// </summary>
        /// <param name="EMC">operator</param>
        public void Visit(EMC EMC)
        {
            if (this._nodeOperator is EMC)
            {
                Selected.Add(EMC);
            }
        }
        
        /// <summary>
        /// Selects EI.
        /// </summary>
        /// <param name="EI">operator</param>
        public void Visit(EI EI)
        {
            if (this._nodeOperator is EI)
            {
                Selected.Add(EI);
            }
        }
        
        /// <summary>
        /// Selects DP.
        /// </summary>
        /// <param name="DP">operator</param>
        public void Visit(DP DP)
        {
            if (this._nodeOperator is DP)
            {
                Selected.Add(DP);
            }
        }

        /// <summary>
        /// Selects Do.
        /// </summary>
        /// <param name="Do">operator</param>
        public void Visit(Do Do)
        {
            // A Do operator is selected only when the pattern is also a Do and the pattern's Name
            // is either null or empty, or equal to this operator's Name. The == comparison is
            // ordinal and case-sensitive. A pattern named "Im1" picks only Do operators named
            // exactly "Im1". A pattern with no name picks every Do.
            if (this._nodeOperator is Do &&
               (string.IsNullOrEmpty((this._nodeOperator as Do).Name) ||
               ((this._nodeOperator as Do).Name == Do.Name)))
            {
                Selected.Add(Do);
            }
        }
        
        /// <summary>
        /// Selects SetCharWidthBoundingBox.
        /// </summary>
        /// <param name="d1">operator</param>
        public void Visit(SetCharWidthBoundingBox d1)
        {
            if (this._nodeOperator is SetCharWidthBoundingBox)
            {
                Selected.Add(d1);
            }
        }

        /// <summary>
        /// Selects SetCharWidth.
        /// </summary>
        /// <param name="d0">operator</param>
        public void Visit(SetCharWidth d0)
        {
            if (this._nodeOperator is SetCharWidth)
            {
                Selected.Add(d0);
            }
        }

        /// <summary>
        /// Selects SetDash.
        /// </summary>
        /// <param name="d">operator</param>
        public void Visit(SetDash d)
        {
            if (this._nodeOperator is SetDash)
            {
                Selected.Add(d);
            }
        }

        /// <summary>
        /// Selects SetColorSpaceStroke.
        /// </summary>
        /// <param name="CS">operator</param>
        public void Visit(SetColorSpaceStroke CS)
        {
            if (this._nodeOperator is SetColorSpaceStroke)
            {
                Selected.Add(CS);
            }
        }

        /// <summary>
        /// Selects SetColorSpace.
        /// </summary>
        /// <param name="cs">operator</param>
        public void Visit(SetColorSpace cs)
        {
            if (this._nodeOperator is SetColorSpace)
            {
                Selected.Add(cs);
            }
        }
        /// <summary>
        /// Selects ConcatenateMatrix.
        /// </summary>
        /// <param name="cm">operator</param>
        public void Visit(ConcatenateMatrix cm)
        {
            if (this._nodeOperator is ConcatenateMatrix)
            {
                Selected.Add(cm);
            }
        }

        /// <summary>
        /// Selects CurveTo.
        /// </summary>
        /// <param name="c">operator</param>
        public void Visit(CurveTo c)
        {
            if (this._nodeOperator is CurveTo)
            {
                Selected.Add(c);
            }
        }

        /// <summary>
        /// Selects BX.
        /// </summary>
        /// <param name="BX">operator</param>
        public void Visit(BX BX)
        {
            if (this._nodeOperator is BX)
            {
                Selected.Add(BX);
            }
        }

        /// <summary>
        /// Selects BT.
        /// </summary>
        /// <param name="BT">operator</param>
        public void Visit(BT BT)
        {
            // This uses the same exact-type rule as Visit(ET): the pattern must be exactly
            // BlockTextOperator or exactly BT, and a null pattern selects nothing.
            if (this._nodeOperator != null && (this._nodeOperator.GetType() == typeof(BlockTextOperator) || this._nodeOperator.GetType() == typeof(BT)))
            {
                Selected.Add(BT);
            }
        }
        
        /// <summary>
        /// Selects BMC.
        /// </summary>
        /// <param name="BMC">operator</param>
        public void Visit(BMC BMC)
        {
            if (this._nodeOperator is BMC)
            {
                Selected.Add(BMC);
            }
        }
        
        /// <summary>
        /// Selects BI.
        /// </summary>
        /// <param name="BI">operator</param>
        public void Visit(BI BI)
        {
            if (this._nodeOperator is BI)
            {
                Selected.Add(BI);
            }
        }
        
        /// <summary>
        /// Selects BDC.
        /// </summary>
        /// <param name="BDC">operator</param>
        public void Visit(BDC BDC)
        {
            if (this._nodeOperator is BDC)
            {
                Selected.Add(BDC);
            }
        }

        /// <summary>
        /// Selects FillStroke.
        /// </summary>
        /// <param name="B">operator</param>
        public void Visit(FillStroke B)
        {
            if (this._nodeOperator is FillStroke)
            {
                Selected.Add(B);
            }
        }
        
        /// <summary>
        /// Selects ClosePathFillStroke.
        /// </summary>
        /// <param name="b">operator</param>
        public void Visit(ClosePathFillStroke b)
        {
            if (this._nodeOperator is ClosePathFillStroke)
            {
                Selected.Add(b);
            }
        }
        
        /// <summary>
        /// Selects EOFillStroke.
        /// </summary>
        /// <param name="B_">operator</param>
        public void Visit(EOFillStroke B_)
        {
            if (this._nodeOperator is EOFillStroke)
            {
                Selected.Add(B_);
            }
        }
        
        /// <summary>
        /// Selects ClosePathEOFillStroke.
        /// </summary>
        /// <param name="b_">operator</param>
        public void Visit(ClosePathEOFillStroke b_)
        {
            if (this._nodeOperator is ClosePathEOFillStroke)
            {
                Selected.Add(b_);
            }
        }
        
        /// <summary>
        /// Selects MoveToNextLineShowText.
        /// </summary>
        /// <param name="a">operator</param>
        public void Visit(MoveToNextLineShowText a)
        {
            // This matches either this exact kind or any pattern that Operator.IsTextShowOperator
            // accepts. The visits for SetSpacingMoveToNextLineShowText, ShowText and
            // SetGlyphsPositionShowText use the same test, so one text-showing pattern selects all
            // four show-text operators together.
            if (this._nodeOperator is MoveToNextLineShowText || Operator.IsTextShowOperator(this._nodeOperator))
            {
                Selected.Add(a);
            }
        }

        /// <summary>
        /// Selects SetSpacingMoveToNextLineShowText.
        /// </summary>
        /// <param name="__">operator</param>
        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            // This is part of the show-text group described in Visit(MoveToNextLineShowText).
            if (this._nodeOperator is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(this._nodeOperator))
            {
                Selected.Add(__);
            }
        }
        
        /// <summary>
        /// Selects EOFill.
        /// </summary>
        /// <param name="f_">operator</param>
        public void Visit(EOFill f_)
        {
            if (this._nodeOperator is EOFill)
            {
                Selected.Add(f_);
            }
        }
        
        /// <summary>
        /// Selects Fill.
        /// </summary>
        /// <param name="f">operator</param>
        public void Visit(Fill f)
        {
            if (this._nodeOperator is Fill)
            {
                Selected.Add(f);
            }
        }
        /// <summary>
        /// Selects ObsoleteFill.
        /// </summary>
        /// <param name="F">operator</param>
        public void Visit(ObsoleteFill F)
        {
            if (this._nodeOperator is ObsoleteFill)
            {
                Selected.Add(F);
            }
        }

        /// <summary>
        /// Selects SetGray.
        /// </summary>
        /// <param name="g">operator</param>
        public void Visit(SetGray g)
        {
            if (this._nodeOperator is SetGray)
            {
                Selected.Add(g);
            }
        }

        /// <summary>
        /// Selects SetGrayStroke.
        /// </summary>
        /// <param name="G">operator</param>
        public void Visit(SetGrayStroke G)
        {
            if (this._nodeOperator is SetGrayStroke)
            {
                Selected.Add(G);
            }
        }

        /// <summary>
        /// Selects GS.
        /// </summary>
        /// <param name="gs">operator</param>
        public void Visit(GS gs)
        {
            if (this._nodeOperator is GS)
            {
                Selected.Add(gs);
            }
        }

        /// <summary>
        /// Selects ClosePath.
        /// </summary>
        /// <param name="h">operator</param>
        public void Visit(ClosePath h)
        {
            if (this._nodeOperator is ClosePath)
            {
                Selected.Add(h);
            }
        }

        /// <summary>
        /// Selects SetFlat.
        /// </summary>
        /// <param name="i">operator</param>
        public void Visit(SetFlat i)
        {
            if (this._nodeOperator is SetFlat)
            {
                Selected.Add(i);
            }
        }

        /// <summary>
        /// Selects ID.
        /// </summary>
        /// <param name="ID">operator</param>
        public void Visit(ID ID)
        {
            if (this._nodeOperator is ID)
            {
                Selected.Add(ID);
            }
        }
        
        /// <summary>
        /// Selects SetLineCap.
        /// </summary>
        /// <param name="J">operator</param>
        public void Visit(SetLineCap J)
        {
            if (this._nodeOperator is SetLineCap)
            {
                Selected.Add(J);
            }
        }
        
        /// <summary>
        /// Selects SetCMYKColor.
        /// </summary>
        /// <param name="k">operator</param>
        public void Visit(SetCMYKColor k)
        {
            if (this._nodeOperator is SetCMYKColor)
            {
                Selected.Add(k);
            }
        }
        
        /// <summary>
        /// Selects SetCMYKColorStroke.
        /// </summary>
        /// <param name="K">operator</param>
        public void Visit(SetCMYKColorStroke K)
        {
            if (this._nodeOperator is SetCMYKColorStroke)
            {
                Selected.Add(K);
            }
        }

        /// <summary>
        /// Selects LineTo.
        /// </summary>
        /// <param name="l">operator</param>
        public void Visit(LineTo l)
        {
            if (this._nodeOperator is LineTo)
            {
                Selected.Add(l);
            }
        }

        /// <summary>
        /// Selects MoveTo.
        /// </summary>
        /// <param name="m">operator</param>
        public void Visit(MoveTo m)
        {
            if (this._nodeOperator is MoveTo)
            {
                Selected.Add(m);
            }
        }
        
        /// <summary>
        /// Selects SetMiterLimit.
        /// </summary>
        /// <param name="M">operator</param>
        public void Visit(SetMiterLimit M)
        {
            if (this._nodeOperator is SetMiterLimit)
            {
                Selected.Add(M);
            }
        }
        
        /// <summary>
        /// Selects MP.
        /// </summary>
        /// <param name="MP">operator</param>
        public void Visit(MP MP)
        {
            if (this._nodeOperator is MP)
            {
                Selected.Add(MP);
            }
        }
        
        /// <summary>
        /// Selects EndPath.
        /// </summary>
        /// <param name="n">operator</param>
        public void Visit(EndPath n)
        {
            if (this._nodeOperator is EndPath)
            {
                Selected.Add(n);
            }
        }

        /// <summary>
        /// Selects GSave.
        /// </summary>
        /// <param name="q">operator</param>
        public void Visit(GSave q)
        {
            if (this._nodeOperator is GSave)
            {
                Selected.Add(q);
            }
        }
        
        /// <summary>
        /// Selects GRestore.
        /// </summary>
        /// <param name="Q">operator</param>
        public void Visit(GRestore Q)
        {
            if (this._nodeOperator is GRestore)
            {
                Selected.Add(Q);
            }
        }
        
        /// <summary>
        /// Selects Re.
        /// </summary>
        /// <param name="re">operator</param>
        public void Visit(Re re)
        {
            if (this._nodeOperator is Re)
            {
                Selected.Add(re);
            }
        }

        /// <summary>
        /// Selects SetRGBColor.
        /// </summary>
        /// <param name="rg">operator</param>
        public void Visit(SetRGBColor rg)
        {
            if (this._nodeOperator is SetRGBColor)
            {
                Selected.Add(rg);
            }
        }

        /// <summary>
        /// Selects SetRGBColorStroke.
        /// </summary>
        /// <param name="RG">operator</param>
        public void Visit(SetRGBColorStroke RG)
        {
            if (this._nodeOperator is SetRGBColorStroke)
            {
                Selected.Add(RG);
            }
        }

        /// <summary>
        /// Selects SetColorRenderingIntent.
        /// </summary>
        /// <param name="ri">operator</param>
        public void Visit(SetColorRenderingIntent ri)
        {
            if (this._nodeOperator is SetColorRenderingIntent)
            {
                Selected.Add(ri);
            }
        }

        /// <summary>
        /// Selects ClosePathStroke.
        /// </summary>
        /// <param name="s">operator</param>
        public void Visit(ClosePathStroke s)
        {
            if (this._nodeOperator is ClosePathStroke)
            {
                Selected.Add(s);
            }
        }

        /// <summary>
        /// Selects Stroke.
        /// </summary>
        /// <param name="S">operator</param>
        public void Visit(Stroke S)
        {
            if (this._nodeOperator is Stroke)
            {
                Selected.Add(S);
            }
        }

        /// <summary>
        /// Selects SetColor.
        /// </summary>
        /// <param name="sc">operator</param>
        public void Visit(SetColor sc)
        {
            if (this._nodeOperator is SetColor)
            {
                Selected.Add(sc);
            }
        }

        /// <summary>
        /// Selects SetColorStroke.
        /// </summary>
        /// <param name="SC">operator</param>
        public void Visit(SetColorStroke SC)
        {
            if (this._nodeOperator is SetColorStroke)
            {
                Selected.Add(SC);
            }
        }

        /// <summary>
        /// Selects SetAdvancedColor.
        /// </summary>
        /// <param name="scn">operator</param>
        public void Visit(SetAdvancedColor scn)
        {
            if (this._nodeOperator is SetAdvancedColor)
            {
                Selected.Add(scn);
            }
        }

        /// <summary>
        /// Selects SetAdvancedColorStroke.
        /// </summary>
        /// <param name="SCN">operator</param>
        public void Visit(SetAdvancedColorStroke SCN)
        {
            if (this._nodeOperator is SetAdvancedColorStroke)
            {
                Selected.Add(SCN);
            }
        }

        /// <summary>
        /// Selects ShFill.
        /// </summary>
        /// <param name="sh">operator</param>
        public void Visit(ShFill sh)
        {
            if (this._nodeOperator is ShFill)
            {
                Selected.Add(sh);
            }
        }

        /// <summary>
        /// Selects MoveToNextLine.
        /// </summary>
        /// <param name="T_">operator</param>
        public void Visit(MoveToNextLine T_)
        {
            // Any pattern that is a TextOperator, or derives from it, selects MoveToNextLine. This
            // is wider than the TextPlaceOperator group used for MoveTextPosition,
            // MoveTextPositionSetLeading and SetTextMatrix.
            if (this._nodeOperator is TextOperator || this._nodeOperator is MoveToNextLine)
            {
                Selected.Add(T_);
            }
        }

        /// <summary>
        /// Selects SetCharacterSpacing.
        /// </summary>
        /// <param name="Tc">operator</param>
        public void Visit(SetCharacterSpacing Tc)
        {
            // This is part of the text-state group. A TextStateOperator pattern selects
            // SetCharacterSpacing, SelectFont, SetTextLeading, SetTextRenderingMode, SetTextRise,
            // SetWordSpacing and SetHorizontalTextScaling together. A pattern of one of these
            // kinds selects only that kind and its derived types.
            if (this._nodeOperator is TextStateOperator || this._nodeOperator is SetCharacterSpacing)
            {
                Selected.Add(Tc);
            }
        }

        /// <summary>
        /// Selects MoveTextPosition.
        /// </summary>
        /// <param name="Td">operator</param>
        public void Visit(MoveTextPosition Td)
        {
            // This is part of the text-placement group. A TextPlaceOperator pattern selects
            // MoveTextPosition, MoveTextPositionSetLeading and SetTextMatrix together.
            if (this._nodeOperator is TextPlaceOperator || this._nodeOperator is MoveTextPosition)
            {
                Selected.Add(Td);
            }
        }

        /// <summary>
        /// Selects MoveTextPositionSetLeading.
        /// </summary>
        /// <param name="TD">operator</param>
        public void Visit(MoveTextPositionSetLeading TD)
        {
            // This is part of the text-placement group described in Visit(MoveTextPosition).
            if (this._nodeOperator is TextPlaceOperator || this._nodeOperator is MoveTextPositionSetLeading)
            {
                Selected.Add(TD);
            }
        }

        /// <summary>
        /// Selects SelectFont.
        /// </summary>
        /// <param name="Tf">operator</param>
        public void Visit(SelectFont Tf)
        {
            if (this._nodeOperator is TextStateOperator || this._nodeOperator is SelectFont)
            {
                Selected.Add(Tf);
            }
        }

        /// <summary>
        /// Selects ShowText.
        /// </summary>
        /// <param name="Tj">operator</param>
        public void Visit(ShowText Tj)
        {
            // This is part of the show-text group described in Visit(MoveToNextLineShowText).
            if (this._nodeOperator is ShowText || Operator.IsTextShowOperator(this._nodeOperator))
            {
                Selected.Add(Tj);
            }
        }

        /// <summary>
        /// Selects SetGlyphsPositionShowText.
        /// </summary>
        /// <param name="TJ">operator</param>
        public void Visit(SetGlyphsPositionShowText TJ)
        {
            // This is part of the show-text group described in Visit(MoveToNextLineShowText).
            if (this._nodeOperator is SetGlyphsPositionShowText || Operator.IsTextShowOperator(this._nodeOperator))
            {
                Selected.Add(TJ);
            }
        }

        /// <summary>
        /// Selects SetTextLeading.
        /// </summary>
        /// <param name="TL">operator</param>
        public void Visit(SetTextLeading TL)
        {
            if (this._nodeOperator is TextStateOperator || this._nodeOperator is SetTextLeading)
            {
                Selected.Add(TL);
            }
        }

        /// <summary>
        /// Selects SetTextMatrix.
        /// </summary>
        /// <param name="Tm">operator</param>
        public void Visit(SetTextMatrix Tm)
        {
            // This is part of the text-placement group described in Visit(MoveTextPosition).
            if (this._nodeOperator is TextPlaceOperator || this._nodeOperator is SetTextMatrix)
            {
                Selected.Add(Tm);
            }
        }

        /// <summary>
        /// Selects Tr.
        /// </summary>
        /// <param name="Tr">operator</param>
        public void Visit(SetTextRenderingMode Tr)
        {
            if (this._nodeOperator is TextStateOperator || this._nodeOperator is SetTextRenderingMode)
            {
                Selected.Add(Tr);
            }
        }

        /// <summary>
        /// Selects SetTextRise.
        /// </summary>
        /// <param name="Ts">operator</param>
        public void Visit(SetTextRise Ts)
        {
            if (this._nodeOperator is TextStateOperator || this._nodeOperator is SetTextRise)
            {
                Selected.Add(Ts);
            }
        }

        /// <summary>
        /// Selects SetWordSpacing.
        /// </summary>
        /// <param name="Tw">operator</param>
        public void Visit(SetWordSpacing Tw)
        {
            if (this._nodeOperator is TextStateOperator || this._nodeOperator is SetWordSpacing)
            {
                Selected.Add(Tw);
            }
        }

        /// <summary>
        /// Selects SetHorizontalTextScaling.
        /// </summary>
        /// <param name="Tz">operator</param>
        public void Visit(SetHorizontalTextScaling Tz)
        {
            if (this._nodeOperator is TextStateOperator || this._nodeOperator is SetHorizontalTextScaling)
            {
                Selected.Add(Tz);
            }
        }

        /// <summary>
        /// Selects CurveTo1.
        /// </summary>
        /// <param name="v">operator</param>
        public void Visit(CurveTo1 v)
        {
            if (this._nodeOperator is CurveTo1)
            {
                Selected.Add(v);
            }
        }

        /// <summary>
        /// Selects EOClip.
        /// </summary>
        /// <param name="W_">operator</param>
        public void Visit(EOClip W_)
        {
            if (this._nodeOperator is EOClip)
            {
                Selected.Add(W_);
            }
        }

        /// <summary>
        /// Selects SetLineWidth.
        /// </summary>
        /// <param name="w">operator</param>
        public void Visit(SetLineWidth w)
        {
            if (this._nodeOperator is SetLineWidth)
            {
                Selected.Add(w);
            }
        }

        /// <summary>
        /// Selects Clip.
        /// </summary>
        /// <param name="W">operator</param>
        public void Visit(Clip W)
        {
            if (this._nodeOperator is Clip)
            {
                Selected.Add(W);
            }
        }

        /// <summary>
        /// Selects CurveTo2.
        /// </summary>
        /// <param name="y">operator</param>
        public void Visit(CurveTo2 y)
        {
            if (this._nodeOperator is CurveTo2)
            {
                Selected.Add(y);
            }
        }
        /// <summary>
        /// Selects TextOperator.
        /// </summary>
        /// <param name="textOperator">operator</param>
        public void Visit(TextOperator textOperator)
        {
            // The visited operator is added whenever the pattern is any TextOperator, whatever the
            // visited operator's own concrete kind.
            if (this._nodeOperator is TextOperator)
            {
                Selected.Add(textOperator);
            }
        }
    }
}
