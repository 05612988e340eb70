namespace DraneZo
{
    /// <summary>
    /// Operator selector without parameter checking
    /// Created for fast search on first occurrence and selection of any operator in the page content
    /// </summary>
    public sealed class OperatorSelector
        : IOperatorSelector
    {
        /// <summary>
        /// This is the same list that Selected returns. Matches are appended in the order the Visit
        /// methods are called and are never removed here. The earliest visited match is therefore
        /// at index 0, and visiting content again with the same instance adds to the earlier
        /// results.
        /// </summary>
        internal System.Collections.Generic.List<Operator> SelectedOperators;

        /// <summary>
        /// The type of this sample decides which operators are selected, and only the Do method
        /// reads a value from it. It stays null when the parameterless constructor is used.
        /// </summary>
        private Operator searchOperator;

        /// <summary>
        /// Basic constructor
        /// </summary>
        public OperatorSelector()
        {
            // Each instance gets its own empty list, so separate selectors never share results.
            SelectedOperators = new System.Collections.Generic.List<Pdf.Operator>();
        }

        /// <summary>
        /// Constructor for search first occurrence
        /// </summary>
        /// <param name="op">Operator to search for</param>
        public OperatorSelector(Operator op)
        {
            // The list starts empty, so Selected holds only the matches from this instance's own
            // visits.
            SelectedOperators = new System.Collections.Generic.List<Pdf.Operator>();
            searchOperator = op;
        }

        /// <summary>
        /// Gets selected Operators
        /// Useful if you use OperatorSelector for select several operators in collection (if not use first occurrence selection)
        /// </summary>
        public System.Collections.Generic.IList<Operator> Selected { get { return SelectedOperators; } }

        /// <summary>
        /// Select LineJoin operator
        /// </summary>
        /// <param name="j">This instance</param>
        public void Visit(Operators.SetLineJoin j)
        {
            // An "is" test is also true for types derived from the tested one, and it is false
            // when the sample is null. After the parameterless constructor, this method and the
            // other "is"-based methods therefore add nothing. The sample only marks a type, and
            // none of its operands are compared.
            if (searchOperator is Operators.SetLineJoin)
                Selected.Add(j);
        }

        /// <summary>
        /// Select EX operator
        /// </summary>
        /// <param name="EX">This instance</param>
        public void Visit(Operators.EX EX)
        {
            if (searchOperator is Operators.EX)
                Selected.Add(EX);
        }

        /// <summary>
        /// Select ET operator
        /// </summary>
        /// <param name="ET">This instance</param>
        public void Visit(Operators.ET ET)
        {
            // This compares exact runtime types, unlike the "is" tests in the other methods. A
            // sample whose type is exactly BlockTextOperator or ET matches, but a sample of a type
            // merely derived from either does not. A BlockTextOperator sample therefore selects
            // both BT and ET, so the begin and end markers of text blocks are collected together.
            if (searchOperator != null && (searchOperator.GetType() == typeof(Operators.BlockTextOperator) ||
                searchOperator.GetType() == typeof(Operators.ET)))
                Selected.Add(ET);
        }

        /// <summary>
        /// Select EMC operator
        /// </summary>
        /// <param name="EMC">This instance</param>
        public void Visit(Operators.EMC EMC)
        {
            if (searchOperator is Operators.EMC)
                Selected.Add(EMC);
        }

        /// <summary>
        /// Select EI operator
        /// </summary>
        /// <param name="EI">This instance</param>
        public void Visit(Operators.EI EI)
        {
            if (searchOperator is Operators.EI)
                Selected.Add(EI);
        }

        /// <summary>
        /// Select DP operator
        /// </summary>
        /// <param name="DP">This instance</param>
        public void Visit(Operators.DP DP)
        {
            if (searchOperator is Operators.DP)
                Selected.Add(DP);
        }

        /// <summary>
        /// Select Do operator
        /// </summary>
        /// <param name="Do">This instance</param>
        public void Visit(Operators.Do Do)
        {
            // The sample's Name acts as a filter. A null Name selects every Do, and any other Name
            // selects only the Do operators with an equal Name. This is the only place in the
            // class that reads a value from the sample, and every other method ignores the
            // sample's operands.
            if (searchOperator is Operators.Do && (((Operators.Do)searchOperator).Name == null || ((Operators.Do)searchOperator).Name == Do.Name))
                Selected.Add(Do);
        }

        /// <summary>
        /// Select SetCharWidthBoundingBox operator
        /// </summary>
        /// <param name="d1">This instance</param>
        public void Visit(Operators.SetCharWidthBoundingBox d1)
        {
            if (searchOperator is Operators.SetCharWidthBoundingBox)
                Selected.Add(d1);
        }

        /// <summary>
        /// Select SetCharWidth operator
        /// </summary>
        /// <param name="d0">This instance</param>
        public void Visit(Operators.SetCharWidth d0)
        {
            if (searchOperator is Operators.SetCharWidth)
                Selected.Add(d0);
        }

        /// <summary>
        /// Select SetDash operator
        /// </summary>
        /// <param name="d">This instance</param>
        public void Visit(Operators.SetDash d)
        {
            if (searchOperator is Operators.SetDash)
                Selected.Add(d);
        }

        /// <summary>
        /// Select CS operator
        /// </summary>
        /// <param name="CS">This instance</param>
        public void Visit(Operators.SetColorSpaceStroke CS)
        {
            if (searchOperator is Operators.SetColorSpaceStroke)
                Selected.Add(CS);
        }

        /// <summary>
        /// Select cs operator
        /// </summary>
        /// <param name="cs">This instance</param>
        public void Visit(Operators.SetColorSpace cs)
        {
            if (searchOperator is Operators.SetColorSpace)
                Selected.Add(cs);
        }

        /// <summary>
        /// Select ConcatenateMatrix operator
        /// </summary>
        /// <param name="cm">This instance</param>
        public void Visit(Operators.ConcatenateMatrix cm)
        {
            if (searchOperator is Operators.ConcatenateMatrix)
                Selected.Add(cm);
        }

        /// <summary>
        /// Select c operator
        /// </summary>
        /// <param name="c">This instance</param>
        public void Visit(Operators.CurveTo c)
        {
            if (searchOperator is Operators.CurveTo)
                Selected.Add(c);
        }

        /// <summary>
        /// Select BX operator
        /// </summary>
        /// <param name="BX">This instance</param>
        public void Visit(Operators.BX BX)
        {
            if (searchOperator is Operators.BX)
                Selected.Add(BX);
        }

        /// <summary>
        /// Select BT operator
        /// </summary>
        /// <param name="BT">This instance</param>
        public void Visit(Operators.BT BT)
        {
            // This follows the same exact-type rule as the ET method. A sample of type
            // BlockTextOperator or BT selects every BT, and a sample of a type derived from either
            // selects none.
            if (searchOperator != null && (searchOperator.GetType() == typeof(Operators.BlockTextOperator) ||
                searchOperator.GetType() == typeof(Operators.BT)))
                Selected.Add(BT);
        }

        /// <summary>
        /// Select BMC operator
        /// </summary>
        /// <param name="BMC">This instance</param>
        public void Visit(Operators.BMC BMC)
        {
            if (searchOperator is Operators.BMC)
                Selected.Add(BMC);
        }

        /// <summary>
        /// Select BI operator
        /// </summary>
        /// <param name="BI">This instance</param>
        public void Visit(Operators.BI BI)
        {
            if (searchOperator is Operators.BI)
                Selected.Add(BI);
        }

        /// <summary>
        /// Select BDC operator
        /// </summary>
        /// <param name="BDC">This instance</param>
        public void Visit(Operators.BDC BDC)
        {
            if (searchOperator is Operators.BDC)
                Selected.Add(BDC);
        }

        /// <summary>
        /// Select B operator
        /// </summary>
        /// <param name="B">This instance</param>
        public void Visit(Operators.FillStroke B)
        {
            if (searchOperator is Operators.FillStroke)
                Selected.Add(B);
        }

        /// <summary>
        /// Select b operator
        /// </summary>
        /// <param name="b">This instance</param>
        public void Visit(Operators.ClosePathFillStroke b)
        {
            if (searchOperator is Operators.ClosePathFillStroke)
                Selected.Add(b);
        }

        /// <summary>
        /// Select B_ operator
        /// </summary>
        /// <param name="B_">This instance</param>
        public void Visit(Operators.EOFillStroke B_)
        {
            if (searchOperator is Operators.EOFillStroke)
                Selected.Add(B_);
        }

        /// <summary>
        /// Select b_ operator
        /// </summary>
        /// <param name="b_">This instance</param>
        public void Visit(Operators.ClosePathEOFillStroke b_)
        {
            if (searchOperator is Operators.ClosePathEOFillStroke)
                Selected.Add(b_);
        }

        /// <summary>
        /// Select MoveToNextLineShowText operator
        /// </summary>
        /// <param name="a">This instance</param>
        public void Visit(Operators.MoveToNextLineShowText a)
        {
            // Any sample for which Operator.IsTextShowOperator returns true selects this operator.
            // The same test appears in the ", Tj and TJ methods, so one such sample collects all
            // four text-showing kinds at once. A sample of exactly this kind that fails that test
            // still selects only this kind.
            if (searchOperator is Operators.MoveToNextLineShowText ||
                Operator.IsTextShowOperator(searchOperator))
                Selected.Add(a);
        }

        /// <summary>
        /// Select SetSpacingMoveToNextLineShowText operator
        /// </summary>
        /// <param name="__">This instance</param>
        public void Visit(Operators.SetSpacingMoveToNextLineShowText __)
        {
            // The shared IsTextShowOperator test applies here as well, so a text-showing sample of
            // another kind still selects this operator.
            if (searchOperator is Operators.SetSpacingMoveToNextLineShowText ||
                Operator.IsTextShowOperator(searchOperator))
                Selected.Add(__);
        }

        /// <summary>
        /// Select f* operator
        /// </summary>
        /// <param name="f_">This instance</param>
        public void Visit(Operators.EOFill f_)
        {
            if (searchOperator is Operators.EOFill)
                Selected.Add(f_);
        }

        /// <summary>
        /// Select f operator
        /// </summary>
        /// <param name="f">This instance</param>
        public void Visit(Operators.Fill f)
        {
            if (searchOperator is Operators.Fill)
                Selected.Add(f);
        }

        /// <summary>
        /// Select F operator
        /// </summary>
        /// <param name="F">This instance</param>
        public void Visit(Operators.ObsoleteFill F)
        {
            if (searchOperator is Operators.ObsoleteFill)
                Selected.Add(F);
        }

        /// <summary>
        /// Select g operator
        /// </summary>
        /// <param name="g">This instance</param>
        public void Visit(Operators.SetGray g)
        {
            if (searchOperator is Operators.SetGray)
                Selected.Add(g);
        }

        /// <summary>
        /// Select G operator
        /// </summary>
        /// <param name="G">This instance</param>
        public void Visit(Operators.SetGrayStroke G)
        {
            if (searchOperator is Operators.SetGrayStroke)
                Selected.Add(G);
        }

        /// <summary>
        /// Select gs operator
        /// </summary>
        /// <param name="gs">This instance</param>
        public void Visit(Operators.GS gs)
        {
            if (searchOperator is Operators.GS)
                Selected.Add(gs);
        }

        /// <summary>
        /// Select h operator
        /// </summary>
        /// <param name="h">This instance</param>
        public void Visit(Operators.ClosePath h)
        {
            if (searchOperator is Operators.ClosePath)
                Selected.Add(h);
        }

        /// <summary>
        /// Select i operator
        /// </summary>
        /// <param name="i">This instance</param>
        public void Visit(Operators.SetFlat i)
        {
            if (searchOperator is Operators.SetFlat)
                Selected.Add(i);
        }

        /// <summary>
        /// Select ID operator
        /// </summary>
        /// <param name="ID">This instance</param>
        public void Visit(Operators.ID ID)
        {
            if (searchOperator is Operators.ID)
                Selected.Add(ID);
        }

        /// <summary>
        /// Select J operator
        /// </summary>
        /// <param name="J">This instance</param>
        public void Visit(Operators.SetLineCap J)
        {
            if (searchOperator is Operators.SetLineCap)
                Selected.Add(J);
        }

        /// <summary>
        /// Select k operator
        /// </summary>
        /// <param name="k">This instance</param>
        public void Visit(Operators.SetCMYKColor k)
        {
            if (searchOperator is Operators.SetCMYKColor)
                Selected.Add(k);
        }

        /// <summary>
        /// Select K operator
        /// </summary>
        /// <param name="K">This instance</param>
        public void Visit(Operators.SetCMYKColorStroke K)
        {
            if (searchOperator is Operators.SetCMYKColorStroke)
                Selected.Add(K);
        }

        /// <summary>
        /// Select l operator
        /// </summary>
        /// <param name="l">This instance</param>
        public void Visit(Operators.LineTo l)
        {
            if (searchOperator is Operators.LineTo)
                Selected.Add(l);
        }

        /// <summary>
        /// Select m operator
        /// </summary>
        /// <param name="m">This instance</param>
        public void Visit(Operators.MoveTo m)
        {
            if (searchOperator is Operators.MoveTo)
                Selected.Add(m);
        }

        /// <summary>
        /// Select M operator
        /// </summary>
        /// <param name="M">This instance</param>
        public void Visit(Operators.SetMiterLimit M)
        {
            if (searchOperator is Operators.SetMiterLimit)
                Selected.Add(M);
        }

        /// <summary>
        /// Select MP operator
        /// </summary>
        /// <param name="MP">This instance</param>
        public void Visit(Operators.MP MP)
        {
            if (searchOperator is Operators.MP)
                Selected.Add(MP);
        }

        /// <summary>
        /// Select n operator
        /// </summary>
        /// <param name="n">This instance</param>
        public void Visit(Operators.EndPath n)
        {
            if (searchOperator is Operators.EndPath)
                Selected.Add(n);
        }

        /// <summary>
        /// Select q operator
        /// </summary>
        /// <param name="q">This instance</param>
        public void Visit(Operators.GSave q)
        {
            if (searchOperator is Operators.GSave)
                Selected.Add(q);
        }

        /// <summary>
        /// Select Q operator
        /// </summary>
        /// <param name="Q">This instance</param>
        public void Visit(Operators.GRestore Q)
        {
            if (searchOperator is Operators.GRestore)
                Selected.Add(Q);
        }

        /// <summary>
        /// Select re operator
        /// </summary>
        /// <param name="re">This instance</param>
        public void Visit(Operators.Re re)
        {
            if (searchOperator is Operators.Re)
                Selected.Add(re);
        }

        /// <summary>
        /// Select rg operator
        /// </summary>
        /// <param name="rg">This instance</param>
        public void Visit(Operators.SetRGBColor rg)
        {
            if (searchOperator is Operators.SetRGBColor)
                Selected.Add(rg);
        }

        /// <summary>
        /// Select RG operator
        /// </summary>
        /// <param name="RG">This instance</param>
        public void Visit(Operators.SetRGBColorStroke RG)
        {
            if (searchOperator is Operators.SetRGBColorStroke)
                Selected.Add(RG);
        }

        /// <summary>
        /// Select ri operator
        /// </summary>
        /// <param name="ri">This instance</param>
        public void Visit(Operators.SetColorRenderingIntent ri)
        {
            if (searchOperator is Operators.SetColorRenderingIntent)
                Selected.Add(ri);
        }

        /// <summary>
        /// Select s operator
        /// </summary>
        /// <param name="s">This instance</param>
        public void Visit(Operators.ClosePathStroke s)
        {
            if (searchOperator is Operators.ClosePathStroke)
                Selected.Add(s);
        }

        /// <summary>
        /// Select S operator
        /// </summary>
        /// <param name="S">This instance</param>
        public void Visit(Operators.Stroke S)
        {
            if (searchOperator is Operators.Stroke)
                Selected.Add(S);
        }

        /// <summary>
        /// Select sc operator
        /// </summary>
        /// <param name="sc">This instance</param>
        public void Visit(Operators.SetColor sc)
        {
            if (searchOperator is Operators.SetColor)
                Selected.Add(sc);
        }

        /// <summary>
        /// Select SC operator
        /// </summary>
        /// <param name="SC">This instance</param>
        public void Visit(Operators.SetColorStroke SC)
        {
            if (searchOperator is Operators.SetColorStroke)
                Selected.Add(SC);
        }

        /// <summary>
        /// Select scn operator
        /// </summary>
        /// <param name="scn">This instance</param>
        public void Visit(Operators.SetAdvancedColor scn)
        {
            if (searchOperator is Operators.SetAdvancedColor)
                Selected.Add(scn);
        }

        /// <summary>
        /// Select SCN operator
        /// </summary>
        /// <param name="SCN">This instance</param>
        public void Visit(Operators.SetAdvancedColorStroke SCN)
        {
            if (searchOperator is Operators.SetAdvancedColorStroke)
                Selected.Add(SCN);
        }

        /// <summary>
        /// Select sh operator
        /// </summary>
        /// <param name="sh">This instance</param>
        public void Visit(Operators.ShFill sh)
        {
            if (searchOperator is Operators.ShFill)
                Selected.Add(sh);
        }

        /// <summary>
        /// Select T* operator
        /// </summary>
        /// <param name="T_">This instance</param>
        public void Visit(Operators.MoveToNextLine T_)
        {
            // T* is selected by any TextOperator sample, not only by a MoveToNextLine sample. That
            // makes it the widest text match among the specific kinds.
            if (searchOperator is Operators.TextOperator || searchOperator is Operators.MoveToNextLine)
                Selected.Add(T_);
        }

        /// <summary>
        /// Select Tc operator
        /// </summary>
        /// <param name="Tc">This instance</param>
        public void Visit(Operators.SetCharacterSpacing Tc)
        {
            // A TextStateOperator sample selects the whole text-state group handled in this class:
            // Tc, Tf, TL, Tr, Ts, Tw and Tz. For example, visiting Tf, Tc and Tj in that order
            // with such a sample leaves Selected holding Tf, then Tc. Tj is left out.
            if (searchOperator is Operators.TextStateOperator || searchOperator is Operators.SetCharacterSpacing)
                Selected.Add(Tc);
        }

        /// <summary>
        /// Select Td operator
        /// </summary>
        /// <param name="Td">This instance</param>
        public void Visit(Operators.MoveTextPosition Td)
        {
            // A TextPlaceOperator sample selects Td, TD and Tm together. A sample of one exact
            // kind selects only that kind.
            if (searchOperator is Operators.TextPlaceOperator || searchOperator is Operators.MoveTextPosition)
                Selected.Add(Td);
        }

        /// <summary>
        /// Select TD operator
        /// </summary>
        /// <param name="TD">This instance</param>
        public void Visit(Operators.MoveTextPositionSetLeading TD)
        {
            // This belongs to the TextPlaceOperator group, along with Td and Tm.
            if (searchOperator is Operators.TextPlaceOperator || searchOperator is Operators.MoveTextPositionSetLeading)
                Selected.Add(TD);
        }

        /// <summary>
        /// Select Tf operator
        /// </summary>
        /// <param name="Tf">This instance</param>
        public void Visit(Operators.SelectFont Tf)
        {
            // This belongs to the text-state group, so any TextStateOperator sample selects it
            // along with the other members.
            if (searchOperator is Operators.TextStateOperator || searchOperator is Operators.SelectFont)
                Selected.Add(Tf);
        }

        /// <summary>
        /// Select Tj operator
        /// </summary>
        /// <param name="Tj">This instance</param>
        public void Visit(Operators.ShowText Tj)
        {
            // Tj is selected by a ShowText sample or by any sample that IsTextShowOperator
            // accepts. For example, a TJ sample also collects Tj whenever that helper accepts it.
            if (searchOperator is Operators.ShowText || Operator.IsTextShowOperator(searchOperator))
                Selected.Add(Tj);
        }

        /// <summary>
        /// Select TJ operator
        /// </summary>
        /// <param name="TJ">This instance</param>
        public void Visit(Operators.SetGlyphsPositionShowText TJ)
        {
            // TJ uses the same shared text-showing test as Tj, ' and ".
            if (searchOperator is Operators.SetGlyphsPositionShowText || Operator.IsTextShowOperator(searchOperator))
                Selected.Add(TJ);
        }

        /// <summary>
        /// Select TL operator
        /// </summary>
        /// <param name="TL">This instance</param>
        public void Visit(Operators.SetTextLeading TL)
        {
            if (searchOperator is Operators.TextStateOperator || searchOperator is Operators.SetTextLeading)
                Selected.Add(TL);
        }

        /// <summary>
        /// Select Tm operator
        /// </summary>
        /// <param name="Tm">This instance</param>
        public void Visit(Operators.SetTextMatrix Tm)
        {
            // This belongs to the TextPlaceOperator group, along with Td and TD.
            if (searchOperator is Operators.TextPlaceOperator || searchOperator is Operators.SetTextMatrix)
                Selected.Add(Tm);
        }

        /// <summary>
        /// Select Tr operator
        /// </summary>
        /// <param name="Tr">This instance</param>
        public void Visit(Operators.SetTextRenderingMode Tr)
        {
            if (searchOperator is Operators.TextStateOperator || searchOperator is Operators.SetTextRenderingMode)
                Selected.Add(Tr);
        }

        /// <summary>
        /// Select Ts operator
        /// </summary>
        /// <param name="Ts">This instance</param>
        public void Visit(Operators.SetTextRise Ts)
        {
            if (searchOperator is Operators.TextStateOperator || searchOperator is Operators.SetTextRise)
                Selected.Add(Ts);
        }

        /// <summary>
        /// Select Tw operator
        /// </summary>
        /// <param name="Tw">This instance</param>
        public void Visit(Operators.SetWordSpacing Tw)
        {
            if (searchOperator is Operators.TextStateOperator || searchOperator is Operators.SetWordSpacing)
                Selected.Add(Tw);
        }

        /// <summary>
        /// Select Tz operator
        /// </summary>
        /// <param name="Tz">This instance</param>
        public void Visit(Operators.SetHorizontalTextScaling Tz)
        {
            if (searchOperator is Operators.TextStateOperator || searchOperator is Operators.SetHorizontalTextScaling)
                Selected.Add(Tz);
        }

        /// <summary>
        /// Select v operator
        /// </summary>
        /// <param name="v">This instance</param>
        public void Visit(Operators.CurveTo1 v)
        {
            if (searchOperator is Operators.CurveTo1)
                Selected.Add(v);
        }

        /// <summary>
        /// Select W* operator
        /// </summary>
        /// <param name="W_">This instance</param>
        public void Visit(Operators.EOClip W_)
        {
            if (searchOperator is Operators.EOClip)
                Selected.Add(W_);
        }

        /// <summary>
        /// Select w operator
        /// </summary>
        /// <param name="w">This instance</param>
        public void Visit(Operators.SetLineWidth w)
        {
            if (searchOperator is Operators.SetLineWidth)
                Selected.Add(w);
        }

        /// <summary>
        /// Select W operator
        /// </summary>
        /// <param name="W">This instance</param>
        public void Visit(Operators.Clip W)
        {
            if (searchOperator is Operators.Clip)
                Selected.Add(W);
        }

        /// <summary>
        /// Select y operator
        /// </summary>
        /// <param name="y">This instance</param>
        public void Visit(Operators.CurveTo2 y)
        {
            if (searchOperator is Operators.CurveTo2)
                Selected.Add(y);
        }

        /// <summary>
        /// Select any text operator
        /// </summary>
        /// <param name="textOperator">This instance</param>
        public void Visit(Operators.TextOperator textOperator)
        {
            // This is the general overload for text operators. Any sample of type TextOperator, or
            // of a type derived from it, matches here.
            if (searchOperator is Operators.TextOperator)
                Selected.Add(textOperator);
        }
    }
}
