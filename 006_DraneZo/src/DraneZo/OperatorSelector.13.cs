using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Selects operators according to 
    /// user's instructions 
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Collection of  selected operators
        /// </summary>
        internal System.Collections.Generic.List<Operator> Operators;
        /// <summary>
        /// Sample operator that every visited operator is compared with. Only the one-argument
        /// constructor sets it, and nothing changes it afterwards; the parameterless constructor
        /// leaves it null. A null sample makes every `is` test false, so such a selector adds
        /// nothing through those tests.
        /// </summary>
        private Operator _op;

        /// <summary>
        /// Constructs OperatorSelector object
        /// </summary>
        public OperatorSelector() { Operators = new System.Collections.Generic.List<Operator>(); }

        /// <summary>
        /// Construct OperatorSelector object
        /// </summary>
        /// <param name="op">Operator to select</param>
        public OperatorSelector(DraneZo.Operator op) { Operators = new System.Collections.Generic.List<Operator>(); this._op = op; }

        /// <summary>
        /// Return perator instances according user's instructions
        /// </summary>
        public System.Collections.Generic.IList<Operator> Selected
        {
            // Returns the live list, not a copy. Callers see operators added by later visits, and
            // changes they make to the list change this selector's result.
            get { return Operators; }
        }

        #region IOperatorSelector Members

        /// <summary>
        /// Visits SetLineJoin operator
        /// </summary>
        /// <param name="j">SetLineJoin operator</param>
        public void Visit(DraneZo.Operators.SetLineJoin j)
        {
            // Each Visit method adds the visited operator only when the sample is of the matching
            // kind. `is` also accepts a sample of a derived type, so a derived sample matches its
            // base kind too. The result depends only on the type of the sample, never on its
            // operands; Do is the one exception, comparing Name as well.
            if (this._op is DraneZo.Operators.SetLineJoin)
            {
                // Add appends without checking for duplicates. Visiting the same operator twice
                // lists it twice, and results from several passes over a page accumulate in one
                // list.
                Selected.Add(j);
            }
        }

        /// <summary>
        /// Visits EX operator
        /// </summary>
        /// <param name="EX">EX operator</param>
        public void Visit(DraneZo.Operators.EX EX)
        {
            if (this._op is DraneZo.Operators.EX)
            {
                Selected.Add(EX);
            }
        }

        /// <summary>
        /// Visits ET operator
        /// </summary>
        /// <param name="ET">ET operator</param>
        public void Visit(DraneZo.Operators.ET ET)
        {
            // This compares exact runtime types, so unlike the `is` tests elsewhere, a sample
            // whose type derives from BlockTextOperator or ET does not match. A BlockTextOperator
            // sample selects both ET and BT, which picks out the bounds of every text block
            // together. GetType is called on the sample only when it is non-null, so a null
            // sample selects nothing here, as with the `is` tests.
            if (this._op != null && (this._op.GetType() == typeof(DraneZo.Operators.BlockTextOperator) ||
                this._op.GetType() == typeof(DraneZo.Operators.ET)))
            {
                Selected.Add(ET);
            }
        }

        /// <summary>
        /// Visits EMC operator
        /// </summary>
        /// <param name="EMC">EMC operator</param>
        public void Visit(DraneZo.Operators.EMC EMC)
        {
            if (this._op is DraneZo.Operators.EMC)
            {
                Selected.Add(EMC);
            }
        }

        /// <summary>
        /// Visits EI operator
        /// </summary>
        /// <param name="EI">EI operator</param>
        public void Visit(DraneZo.Operators.EI EI)
        {
            if (this._op is DraneZo.Operators.EI)
            {
                Selected.Add(EI);
            }
        }

        /// <summary>
        /// Visits DP operator
        /// </summary>
        /// <param name="DP">DP operator</param>
        public void Visit(DraneZo.Operators.DP DP)
        {
            if (this._op is DraneZo.Operators.DP)
            {
                Selected.Add(DP);
            }
        }

        /// <summary>
        /// Visits Do operator
        /// </summary>
        /// <param name="Do">Do operator</param>
        public void Visit(DraneZo.Operators.Do Do)
        {
            // A Do sample whose Name is null acts as a wildcard and selects every Do operator
            // visited. With a non-null Name, only Do operators whose Name equals the sample's are
            // added, so one named object can be picked out among many. Both casts of the sample
            // succeed because && evaluates the `is` test first and stops if it fails.
            if (this._op is DraneZo.Operators.Do && ((this._op as DraneZo.Operators.Do).Name == null || (this._op as DraneZo.Operators.Do).Name == Do.Name))
            {
                Selected.Add(Do);
            }
        }

        /// <summary>
        /// Visits SetCharWidthBoundingBox operator
        /// </summary>
        /// <param name="d1">SetCharWidthBoundingBox operator</param>
        public void Visit(DraneZo.Operators.SetCharWidthBoundingBox d1)
        {
            if (this._op is DraneZo.Operators.SetCharWidthBoundingBox)
            {
                Selected.Add(d1);
            }
        }

        /// <summary>
        /// Visits SetCharWidth operator
        /// </summary>
        /// <param name="d0">SetCharWidth operator</param>
        public void Visit(DraneZo.Operators.SetCharWidth d0)
        {
            if (this._op is DraneZo.Operators.SetCharWidth)
            {
                Selected.Add(d0);
            }
        }

        /// <summary>
        /// Visits SetDash operator
        /// </summary>
        /// <param name="d">SetDash operator</param>
        public void Visit(DraneZo.Operators.SetDash d)
        {
            if (this._op is DraneZo.Operators.SetDash)
            {
                Selected.Add(d);
            }
        }

        /// <summary>
        /// Visits SetColorSpace operator
        /// </summary>
        /// <param name="CS">SetColorSpace operator</param>
        public void Visit(DraneZo.Operators.SetColorSpaceStroke CS)
        {
            if (this._op is DraneZo.Operators.SetColorSpaceStroke)
            {
                Selected.Add(CS);
            }
        }

        /// <summary>
        /// Visits SetColorSpace operator
        /// </summary>
        /// <param name="cs">SetColorSpace operator</param>
        public void Visit(DraneZo.Operators.SetColorSpace cs)
        {
            if (this._op is DraneZo.Operators.SetColorSpace)
            {
                Selected.Add(cs);
            }
        }        

        /// <summary>
        /// Visits ConcatenateMatrix operator
        /// </summary>
        /// <param name="cm">ConcatenateMatrix operator</param>
        public void Visit(DraneZo.Operators.ConcatenateMatrix cm)
        {
            if (this._op is DraneZo.Operators.ConcatenateMatrix)
            {
                Selected.Add(cm);
            }
        }        

        /// <summary>
        /// Visits CurveTo operator
        /// </summary>
        /// <param name="c">CurveTo operator</param>
        public void Visit(DraneZo.Operators.CurveTo c)
        {
            if (this._op is DraneZo.Operators.CurveTo)
            {
                Selected.Add(c);
            }
        }

        /// <summary>
        /// Visits BX operator
        /// </summary>
        /// <param name="BX">BX operator</param>
        public void Visit(DraneZo.Operators.BX BX)
        {
            if (this._op is DraneZo.Operators.BX)
            {
                Selected.Add(BX);
            }
        }

        /// <summary>
        /// Visits BT operator
        /// </summary>
        /// <param name="BT">BT operator</param>
        public void Visit(DraneZo.Operators.BT BT)
        {
            // Same exact-type rule as for ET. A BlockTextOperator sample picks BT and ET together,
            // while a BT sample picks only BT. A null sample selects nothing here as well.
            if (this._op != null && (this._op.GetType() == typeof(DraneZo.Operators.BlockTextOperator) ||
                this._op.GetType() == typeof(DraneZo.Operators.BT)))
            {
                Selected.Add(BT);
            }
        }        

        /// <summary>
        /// Visits BMC operator
        /// </summary>
        /// <param name="BMC">BMC operator</param>
        public void Visit(DraneZo.Operators.BMC BMC)
        {
            // A BMC sample selects BMC operators only. It does not
            // select the closing EMC, which matches only an EMC sample.
            if (this._op is DraneZo.Operators.BMC)
            {
                Selected.Add(BMC);
            }
        }

        /// <summary>
        /// Visits BI operator
        /// </summary>
        /// <param name="BI">BI operator</param>
        public void Visit(DraneZo.Operators.BI BI)
        {
            // BI, ID and EI are matched one kind at a time. A BI sample does not select the ID and
            // EI that follow it, so removing a whole inline image takes three selections.
            if (this._op is DraneZo.Operators.BI)
            {
                Selected.Add(BI);
            }
        }

        /// <summary>
        /// Visits BDC operator
        /// </summary>
        /// <param name="BDC">BDC operator</param>
        public void Visit(DraneZo.Operators.BDC BDC)
        {
            if (this._op is DraneZo.Operators.BDC)
            {
                Selected.Add(BDC);
            }
        }

        /// <summary>
        /// Visits FillStroke operator
        /// </summary>
        /// <param name="B">FillStroke operator</param>
        public void Visit(DraneZo.Operators.FillStroke B)
        {
            if (this._op is DraneZo.Operators.FillStroke)
            {
                Selected.Add(B);
            }
        }

        /// <summary>
        /// Visits ClosePathFillStroke operator
        /// </summary>
        /// <param name="b">ClosePathFillStroke operator</param>
        public void Visit(DraneZo.Operators.ClosePathFillStroke b)
        {
            if (this._op is DraneZo.Operators.ClosePathFillStroke)
            {
                Selected.Add(b);
            }
        }

        /// <summary>
        /// Visits EOFillStroke operator
        /// </summary>
        /// <param name="B_">EOFillStroke operator</param>
        public void Visit(DraneZo.Operators.EOFillStroke B_)
        {
            if (this._op is DraneZo.Operators.EOFillStroke)
            {
                Selected.Add(B_);
            }
        }

        /// <summary>
        /// Visits ClosePathEOFillStroke operator
        /// </summary>
        /// <param name="b_">ClosePathEOFillStroke operator</param>
        public void Visit(DraneZo.Operators.ClosePathEOFillStroke b_)
        {
            if (this._op is DraneZo.Operators.ClosePathEOFillStroke)
            {
                Selected.Add(b_);
            }
        }

        /// <summary>
        /// Visits MoveToNextLineShowText operator
        /// </summary>
        /// <param name="a">MoveToNextLineShowText operator</param>
        public void Visit(DraneZo.Operators.MoveToNextLineShowText a)
        {
            // Text-showing operators match one another. Any sample for which
            // Operator.IsTextShowOperator is true selects this operator, as does a sample of the
            // same kind. The same rule appears in the Visit methods for
            // SetSpacingMoveToNextLineShowText, ShowText and SetGlyphsPositionShowText. So one
            // text-showing sample can return all four kinds.
            if (this._op is DraneZo.Operators.MoveToNextLineShowText ||
                DraneZo.Operator.IsTextShowOperator(this._op))
            {
                Selected.Add(a);
            }
        }

        /// <summary>
        /// Visits SetSpacingMoveToNextLineShowText operator
        /// </summary>
        /// <param name="__">SetSpacingMoveToNextLineShowText operator</param>
        public void Visit(DraneZo.Operators.SetSpacingMoveToNextLineShowText __)
        {
            // Same text-showing rule as MoveToNextLineShowText: any sample that IsTextShowOperator
            // accepts selects this operator.
            if (this._op is DraneZo.Operators.SetSpacingMoveToNextLineShowText ||
                DraneZo.Operator.IsTextShowOperator(this._op))
            {
                Selected.Add(__);
            }
        }

        /// <summary>
        /// Visits EOFill operator
        /// </summary>
        /// <param name="f_">EOFill operator</param>
        public void Visit(DraneZo.Operators.EOFill f_)
        {
            if (this._op is DraneZo.Operators.EOFill)
            {
                Selected.Add(f_);
            }
        }

        /// <summary>
        /// Visits Fill operator
        /// </summary>
        /// <param name="f">Fill operator</param>
        public void Visit(DraneZo.Operators.Fill f)
        {
            if (this._op is DraneZo.Operators.Fill)
            {
                Selected.Add(f);                
            }
        }

        /// <summary>
        /// Visits ObsoleteFill operator
        /// </summary>
        /// <param name="F">ObsoleteFill operator</param>
        public void Visit(DraneZo.Operators.ObsoleteFill F)
        {
            if (this._op is DraneZo.Operators.ObsoleteFill)
            {
                Selected.Add(F);
            }
        }

        /// <summary>
        /// Visits SetGray operator
        /// </summary>
        /// <param name="g">SetGray operator</param>
        public void Visit(DraneZo.Operators.SetGray g)
        {
            if (this._op is DraneZo.Operators.SetGray)
            {
                Selected.Add(g);
            }
        }

        /// <summary>
        /// Visits SetGrayStroke operator
        /// </summary>
        /// <param name="G">SetGrayStroke</param>
        public void Visit(DraneZo.Operators.SetGrayStroke G)
        {
            if (this._op is DraneZo.Operators.SetGrayStroke)
            {
                Selected.Add(G);
            }
        }

        /// <summary>
        /// Visits GS operator
        /// </summary>
        /// <param name="gs">GS operator</param>
        public void Visit(DraneZo.Operators.GS gs)
        {
            if (this._op is DraneZo.Operators.GS)
            {
                Selected.Add(gs);
            }
        }

        /// <summary>
        /// Visits ClosePath operator
        /// </summary>
        /// <param name="h">ClosePath operator</param>
        public void Visit(DraneZo.Operators.ClosePath h)
        {
            if (this._op is DraneZo.Operators.ClosePath)
            {
                Selected.Add(h);
            }
        }

        /// <summary>
        /// Visits SetFlat operator
        /// </summary>
        /// <param name="i">SetFlat operator</param>
        public void Visit(DraneZo.Operators.SetFlat i)
        {
            if (this._op is DraneZo.Operators.SetFlat)
            {
                Selected.Add(i);
            }
        }

        /// <summary>
        /// Visits ID operator
        /// </summary>
        /// <param name="ID">ID operator</param>
        public void Visit(DraneZo.Operators.ID ID)
        {
            if (this._op is DraneZo.Operators.ID)
            {
                Selected.Add(ID);
            }
        }

        /// <summary>
        /// Visits SetLineCap operator
        /// </summary>
        /// <param name="J">SetLineCap operator</param>
        public void Visit(DraneZo.Operators.SetLineCap J)
        {
            if (this._op is DraneZo.Operators.SetLineCap)
            {
                Selected.Add(J);
            }
        }

        /// <summary>
        /// Visits SetCMYKColor operator
        /// </summary>
        /// <param name="k">SetCMYKColor operator</param>
        public void Visit(DraneZo.Operators.SetCMYKColor k)
        {
            if (this._op is DraneZo.Operators.SetCMYKColor)
            {
                Selected.Add(k);
            }
        }

        /// <summary>
        /// Visits SetCMYKColorStroke operator
        /// </summary>
        /// <param name="K">SetCMYKColorStroke operator</param>
        public void Visit(DraneZo.Operators.SetCMYKColorStroke K)
        {
            if (this._op is DraneZo.Operators.SetCMYKColorStroke)
            {
                Selected.Add(K);
            }
        }        

        /// <summary>
        /// Visits LineTo operator
        /// </summary>
        /// <param name="l">LineTo operator</param>
        public void Visit(DraneZo.Operators.LineTo l)
        {
            if (this._op is DraneZo.Operators.LineTo)
            {
                Selected.Add(l);
            }
        }

        /// <summary>
        /// Visits MoveTo operator
        /// </summary>
        /// <param name="m">MoveTo operator</param>
        public void Visit(DraneZo.Operators.MoveTo m)
        {
            if (this._op is DraneZo.Operators.MoveTo)
            {
                Selected.Add(m);
            }
        }

        /// <summary>
        /// Visits SetMiterLimit operator
        /// </summary>
        /// <param name="M">SetMiterLimit operator</param>
        public void Visit(DraneZo.Operators.SetMiterLimit M)
        {
            if (this._op is DraneZo.Operators.SetMiterLimit)
            {
                Selected.Add(M);
            }
        }

        /// <summary>
        /// Visits MP operator
        /// </summary>
        /// <param name="MP">MP operator</param>
        public void Visit(DraneZo.Operators.MP MP)
        {
            if (this._op is DraneZo.Operators.MP)
            {
                Selected.Add(MP);
            }
        }

        /// <summary>
        /// Visits EndPath operator
        /// </summary>
        /// <param name="n">EndPath operator</param>
        public void Visit(DraneZo.Operators.EndPath n)
        {
            if (this._op is DraneZo.Operators.EndPath)
            {
                Selected.Add(n);
            }
        }

        /// <summary>
        /// Visits GSave operator
        /// </summary>
        /// <param name="q">GSave operator</param>
        public void Visit(DraneZo.Operators.GSave q)
        {
            if (this._op is DraneZo.Operators.GSave)
            {
                Selected.Add(q);
            }
        }

        /// <summary>
        /// Visits GRestore operator
        /// </summary>
        /// <param name="Q">GRestore operator</param>
        public void Visit(DraneZo.Operators.GRestore Q)
        {
            if (this._op is DraneZo.Operators.GRestore)
            {
                Selected.Add(Q);
            }
        }

        /// <summary>
        /// Visits Re operator
        /// </summary>
        /// <param name="re">Re operator</param>
        public void Visit(DraneZo.Operators.Re re)
        {
            if (this._op is DraneZo.Operators.Re)
            {
                Selected.Add(re);
            }
        }

        /// <summary>
        /// Visits SetRGBColor operator
        /// </summary>
        /// <param name="rg">SetRGBColor operator</param>
        public void Visit(DraneZo.Operators.SetRGBColor rg)
        {
            if (this._op is DraneZo.Operators.SetRGBColor)
            {
                Selected.Add(rg);
            }
        }

        /// <summary>
        /// Visits SetRGBColorStroke operator
        /// </summary>
        /// <param name="RG">SetRGBColorStroke operator</param>
        public void Visit(DraneZo.Operators.SetRGBColorStroke RG)
        {
            if (this._op is DraneZo.Operators.SetRGBColorStroke)
            {
                Selected.Add(RG);
            }
        }

        /// <summary>
        /// Visits SetColorRenderingIntent operator
        /// </summary>
        /// <param name="ri">SetColorRenderingIntent operator</param>
        public void Visit(DraneZo.Operators.SetColorRenderingIntent ri)
        {
            if (this._op is DraneZo.Operators.SetColorRenderingIntent)
            {
                Selected.Add(ri);
            }
        }

        /// <summary>
        /// Visits ClosePathStroke operator
        /// </summary>
        /// <param name="s">ClosePathStroke operator</param>
        public void Visit(DraneZo.Operators.ClosePathStroke s)
        {
            if (this._op is DraneZo.Operators.ClosePathStroke)
            {
                Selected.Add(s);
            }
        }

        /// <summary>
        /// Visits Stroke operator
        /// </summary>
        /// <param name="S">Stroke operator</param>
        public void Visit(DraneZo.Operators.Stroke S)
        {
            if (this._op is DraneZo.Operators.Stroke)
            {
                Selected.Add(S);
            }
        }

        /// <summary>
        /// Visits SetColor operator
        /// </summary>
        /// <param name="sc">SetColor operator</param>
        public void Visit(DraneZo.Operators.SetColor sc)
        {
            if (this._op is DraneZo.Operators.SetColor)
            {
                Selected.Add(sc);
            }
        }

        /// <summary>
        /// Visits SetColorStroke operator
        /// </summary>
        /// <param name="SC">SetColorStroke operator</param>
        public void Visit(DraneZo.Operators.SetColorStroke SC)
        {
            if (this._op is DraneZo.Operators.SetColorStroke)
            {
                Selected.Add(SC);
            }
        }

        /// <summary>
        /// Visits SetAdvancedColor operator
        /// </summary>
        /// <param name="scn">SetAdvancedColor operator</param>
        public void Visit(DraneZo.Operators.SetAdvancedColor scn)
        {
            if (this._op is DraneZo.Operators.SetAdvancedColor)
            {
                Selected.Add(scn);
            }
        }

        /// <summary>
        /// Visits SetAdvancedColorStroke operator
        /// </summary>
        /// <param name="SCN">SetAdvancedColorStroke operator</param>
        public void Visit(DraneZo.Operators.SetAdvancedColorStroke SCN)
        {
            if (this._op is DraneZo.Operators.SetAdvancedColorStroke)
            {
                Selected.Add(SCN);
            }
        }

        /// <summary>
        /// Visits ShFill operator
        /// </summary>
        /// <param name="sh">ShFill operator</param>
        public void Visit(DraneZo.Operators.ShFill sh)
        {
            if (this._op is DraneZo.Operators.ShFill)
            {
                Selected.Add(sh);
            }
        }

        /// <summary>
        /// Visits MoveToNextLine operator
        /// </summary>
        /// <param name="T_">MoveToNextLine operator</param>
        public void Visit(DraneZo.Operators.MoveToNextLine T_)
        {
            // Any sample that is a TextOperator selects MoveToNextLine, not just a MoveToNextLine
            // sample.
            if (this._op is DraneZo.Operators.TextOperator ||
                this._op is DraneZo.Operators.MoveToNextLine)
            {
                Selected.Add(T_);
            }
        }

        /// <summary>
        /// Visits SetCharacterSpacing operator
        /// </summary>
        /// <param name="Tc">SetCharacterSpacing operator</param>
        public void Visit(DraneZo.Operators.SetCharacterSpacing Tc)
        {
            // Text-state group: a TextStateOperator sample selects SetCharacterSpacing,
            // SetTextLeading, SetTextRenderingMode, SetTextRise, SetWordSpacing,
            // SetHorizontalTextScaling and SelectFont together. Each of these also matches a
            // sample of its own kind.
            if (this._op is DraneZo.Operators.TextStateOperator ||
                this._op is DraneZo.Operators.SetCharacterSpacing)
            {
                Selected.Add(Tc);
            }
        }        

        /// <summary>
        /// Visits MoveTextPosition operator
        /// </summary>
        /// <param name="Td">MoveTextPosition operator</param>
        public void Visit(DraneZo.Operators.MoveTextPosition Td)
        {
            // Text-placement group: a TextPlaceOperator sample selects MoveTextPosition,
            // MoveTextPositionSetLeading and SetTextMatrix together. Each of these also matches a
            // sample of its own kind.
            if (this._op is DraneZo.Operators.TextPlaceOperator ||
                this._op is DraneZo.Operators.MoveTextPosition)
            {
                Selected.Add(Td);
            }
        }        

        /// <summary>
        /// Visits MoveTextPositionSetLeading operator
        /// </summary>
        /// <param name="TD">MoveTextPositionSetLeading operator</param>
        public void Visit(DraneZo.Operators.MoveTextPositionSetLeading TD)
        {
            if (this._op is DraneZo.Operators.TextPlaceOperator ||
                this._op is DraneZo.Operators.MoveTextPositionSetLeading)
            {
                Selected.Add(TD);
            }
        }

        /// <summary>
        /// Visits SelectFont operator
        /// </summary>
        /// <param name="Tf">SelectFont operator</param>
        public void Visit(DraneZo.Operators.SelectFont Tf)
        {
            // Like its neighbours, SelectFont is selected by any TextStateOperator sample or by a
            // sample of its own kind.
            if (this._op is DraneZo.Operators.TextStateOperator ||
                this._op is DraneZo.Operators.SelectFont)
            {
                Selected.Add(Tf);
            }
        }

        /// <summary>
        /// Visits ShowText operator
        /// </summary>
        /// <param name="Tj">ShowText operator</param>
        public void Visit(DraneZo.Operators.ShowText Tj)
        {
            // Same text-showing rule: a ShowText sample, or any sample IsTextShowOperator accepts,
            // selects this operator.
            if (this._op is DraneZo.Operators.ShowText ||
                DraneZo.Operator.IsTextShowOperator(this._op))
            {
                Selected.Add(Tj);
            }
        }

        /// <summary>
        /// Visits SetGlyphsPositionShowText operator
        /// </summary>
        /// <param name="TJ">SetGlyphsPositionShowText operator</param>
        public void Visit(DraneZo.Operators.SetGlyphsPositionShowText TJ)
        {
            // Same text-showing rule: a SetGlyphsPositionShowText sample, or any sample
            // IsTextShowOperator accepts, selects this operator.
            if (this._op is DraneZo.Operators.SetGlyphsPositionShowText ||
                DraneZo.Operator.IsTextShowOperator(this._op))
            {
                Selected.Add(TJ);
            }
        }        

        /// <summary>
        /// Visits SetTextLeading operator
        /// </summary>
        /// <param name="TL">SetTextLeading operator</param>
        public void Visit(DraneZo.Operators.SetTextLeading TL)
        {
            if (this._op is DraneZo.Operators.TextStateOperator ||
                this._op is DraneZo.Operators.SetTextLeading)
            {
                Selected.Add(TL);
            }
        }

        /// <summary>
        /// Visits SetTextMatrix operator
        /// </summary>
        /// <param name="Tm">SetTextMatrix operator</param>
        public void Visit(DraneZo.Operators.SetTextMatrix Tm)
        {
            if (this._op is DraneZo.Operators.TextPlaceOperator ||
                this._op is DraneZo.Operators.SetTextMatrix)
            {
                Selected.Add(Tm);
            }
        }

        /// <summary>
        /// Visits SetTextRenderingMode operator
        /// </summary>
        /// <param name="Tr">SetTextRenderingMode operator</param>
        public void Visit(DraneZo.Operators.SetTextRenderingMode Tr)
        {
            if (this._op is DraneZo.Operators.TextStateOperator ||
                this._op is DraneZo.Operators.SetTextRenderingMode)
            {
                Selected.Add(Tr);
            }
        }        

        /// <summary>
        /// Visits SetTextRise operator
        /// </summary>
        /// <param name="Ts">SetTextRise operator</param>
        public void Visit(DraneZo.Operators.SetTextRise Ts)
        {
            if (this._op is DraneZo.Operators.TextStateOperator ||
                this._op is DraneZo.Operators.SetTextRise)
            {
                Selected.Add(Ts);
            }
        }

        /// <summary>
        /// Visits SetWordSpacing operator
        /// </summary>
        /// <param name="Tw">SetWordSpacing operator</param>
        public void Visit(DraneZo.Operators.SetWordSpacing Tw)
        {
            if (this._op is DraneZo.Operators.TextStateOperator ||
                this._op is DraneZo.Operators.SetWordSpacing)
            {
                Selected.Add(Tw);
            }
        }        

        /// <summary>
        /// Visits SetHorizontalTextScaling operator
        /// </summary>
        /// <param name="Tz">SetHorizontalTextScaling operator</param>
        public void Visit(DraneZo.Operators.SetHorizontalTextScaling Tz)
        {
            if (this._op is DraneZo.Operators.TextStateOperator ||
                this._op is DraneZo.Operators.SetHorizontalTextScaling)
            {
                Selected.Add(Tz);
            }
        }

        /// <summary>
        /// Visits CurveTo1 operator
        /// </summary>
        /// <param name="v">CurveTo1 operator</param>
        public void Visit(DraneZo.Operators.CurveTo1 v)
        {
            if (this._op is DraneZo.Operators.CurveTo1)
            {
                Selected.Add(v);
            }
        }

        /// <summary>
        /// Visits EOClip operator
        /// </summary>
        /// <param name="W_">EOClip operator</param>
        public void Visit(DraneZo.Operators.EOClip W_)
        {
            if (this._op is DraneZo.Operators.EOClip)
            {
                Selected.Add(W_);
            }
        }

        /// <summary>
        /// Visits SetLineWidth operator
        /// </summary>
        /// <param name="w">SetLineWidth operator</param>
        public void Visit(DraneZo.Operators.SetLineWidth w)
        {
            if (this._op is DraneZo.Operators.SetLineWidth)
            {
                Selected.Add(w);
            }
        }

        /// <summary>
        /// Visits Clip operator
        /// </summary>
        /// <param name="W">Clip operator</param>
        public void Visit(DraneZo.Operators.Clip W)
        {
            if (this._op is DraneZo.Operators.Clip)
            {
                Selected.Add(W);
            }
        }

        /// <summary>
        /// Visits CurveTo2 operator
        /// </summary>
        /// <param name="y">CurveTo2 operator</param>
        public void Visit(DraneZo.Operators.CurveTo2 y)
        {
            if (this._op is DraneZo.Operators.CurveTo2)
            {
                Selected.Add(y);
            }
        }

        /// <summary>
        /// Visits TextOperator operator
        /// </summary>
        /// <param name="textOperator">TextOperator operator</param>
        public void Visit(DraneZo.Operators.TextOperator textOperator)
        {
            // Called for operators dispatched as TextOperator itself. Any sample that is a
            // TextOperator matches, including one of a derived type.
            if (this._op is DraneZo.Operators.TextOperator)
            {
                Selected.Add(textOperator);
            }
        }
        #endregion
    }
}
