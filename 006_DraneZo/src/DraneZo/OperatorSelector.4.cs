using DraneZo.Operators;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Provides default implementation of <see cref="DraneZo.IOperatorSelector"/> interface.
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// List of items which match filter conditions (i.e <see cref="DraneZo.IOperatorSelector"/>).
        /// </summary>
        internal List<Operator> SelectedOperators;
        /// <summary>
        /// Stub to compare with.
        /// </summary>
        readonly Operator operatorToCompare;
        /// <summary>
        /// Initializes new instance of the class.
        /// </summary>
        public OperatorSelector()
        {
            // The parameterless form leaves operatorToCompare null. Every "is" test against null
            // is false, so the visits that rely only on "is" add nothing for such an instance.
            SelectedOperators = new List<Operator>();
        }
        /// <summary>
        /// Initializes new instance of the class.
        /// </summary>
        /// <param name="op"><see cref="Operator"/> to compare with.</param>
        public OperatorSelector(Operator op)
        {
            // Results accumulate in this list for as long as the instance lives.
            SelectedOperators = new List<Operator>();
            // The sample is fixed for the life of the instance. Only its type is consulted, plus
            // its Name when it is a Do, and its operands are never compared. For example, a
            // SetRGBColor sample holding 1 0 0 selects every SetRGBColor whatever its values.
            operatorToCompare = op;
        }
        /// <summary>
        /// Gets the list of filtered operators on last run of filter (i.e. after visiting all operators of <see cref="DraneZo.OperatorCollection"/> collection).
        /// </summary>
        /// <returns>IList of operators which match filter's conditions.</returns>
        public IList<Operator> Selected
        {
            // This returns the live backing list, not a copy, so later visits show up in a list
            // the caller already holds. Nothing in this class removes items. Walking a second
            // collection with the same instance appends to what the first walk found, and an
            // operator visited twice is listed twice.
            get { return this.SelectedOperators; }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetLineJoin"/> operator.
        /// </summary>
        /// <param name="j">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetLineJoin j)
        {
            // "is" also accepts a sample whose type derives from SetLineJoin. Most visits below
            // follow this single-type pattern and test no wider group.
            if (this.operatorToCompare is DraneZo.Operators.SetLineJoin)
            {
                Selected.Add(j);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.EX"/> operator.
        /// </summary>
        /// <param name="EX">Visiting operator.</param>
        public void Visit(DraneZo.Operators.EX EX)
        {
            if (this.operatorToCompare is DraneZo.Operators.EX)
            {
                Selected.Add(EX);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ET"/> operator.
        /// </summary>
        /// <param name="ET">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ET ET)
        {
            // This test compares exact runtime types instead of using "is". Only a sample whose
            // type is exactly BlockTextOperator or exactly ET selects this operator, and a sample
            // of a type derived from either does not. A BlockTextOperator sample therefore
            // collects the ET closing every text block together with the BT opening it.
            if (this.operatorToCompare != null && (this.operatorToCompare.GetType() == typeof(DraneZo.Operators.BlockTextOperator) || this.operatorToCompare.GetType() == typeof(DraneZo.Operators.ET)))
            {
                Selected.Add(ET);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.EMC"/> operator.
        /// </summary>
        /// <param name="EMC">Visiting operator.</param>
        public void Visit(DraneZo.Operators.EMC EMC)
        {
            // This matches an EMC sample alone. It is not grouped with BMC or BDC.
            if (this.operatorToCompare is DraneZo.Operators.EMC)
            {
                Selected.Add(EMC);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.EI"/> operator.
        /// </summary>
        /// <param name="EI">Visiting operator.</param>
        public void Visit(DraneZo.Operators.EI EI)
        {
            // This matches an EI sample alone. It is tested the same way as BI and ID, without any
            // grouping.
            if (this.operatorToCompare is DraneZo.Operators.EI)
            {
                Selected.Add(EI);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.DP"/> operator.
        /// </summary>
        /// <param name="DP">Visiting operator.</param>
        public void Visit(DraneZo.Operators.DP DP)
        {
            if (this.operatorToCompare is DraneZo.Operators.DP)
            {
                Selected.Add(DP);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.Do"/> operator.
        /// </summary>
        /// <param name="Do">Visiting operator.</param>
        public void Visit(DraneZo.Operators.Do Do)
        {
            // The name filter below is applied only after the sample is known to be a Do, so the
            // casts inside cannot fail.
            if (this.operatorToCompare is DraneZo.Operators.Do)
            {
                // A sample Do with a null or empty Name acts as a wildcard and selects every Do.
                // Otherwise the names must be equal under ordinal, case-sensitive string
                // comparison. For example, a sample named "Im1" skips a visited Do named "im1",
                // and a visited Do with a null Name never matches a named sample.
                if (string.IsNullOrEmpty(((DraneZo.Operators.Do)operatorToCompare).Name) || ((DraneZo.Operators.Do)operatorToCompare).Name == Do.Name)
                {
                    // This adds to the backing field directly. It is the same list that Selected
                    // returns, so the effect is the same as adding through Selected.
                    this.SelectedOperators.Add(Do);
                }
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetCharWidthBoundingBox"/> operator.
        /// </summary>
        /// <param name="d1">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetCharWidthBoundingBox d1)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetCharWidthBoundingBox)
            {
                Selected.Add(d1);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetCharWidth"/> operator.
        /// </summary>
        /// <param name="d0">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetCharWidth d0)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetCharWidth)
            {
                Selected.Add(d0);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetDash"/> operator.
        /// </summary>
        /// <param name="d">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetDash d)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetDash)
            {
                Selected.Add(d);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetColorSpaceStroke"/> operator.
        /// </summary>
        /// <param name="CS">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetColorSpaceStroke CS)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetColorSpaceStroke)
            {
                Selected.Add(CS);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetColorSpace"/> operator.
        /// </summary>
        /// <param name="cs">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetColorSpace cs)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetColorSpace)
            {
                Selected.Add(cs);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ConcatenateMatrix"/> operator.
        /// </summary>
        /// <param name="cm">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ConcatenateMatrix cm)
        {
            if (this.operatorToCompare is DraneZo.Operators.ConcatenateMatrix)
            {
                Selected.Add(cm);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.CurveTo"/> operator.
        /// </summary>
        /// <param name="c">Visiting operator.</param>
        public void Visit(DraneZo.Operators.CurveTo c)
        {
            if (this.operatorToCompare is DraneZo.Operators.CurveTo)
            {
                Selected.Add(c);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.BX"/> operator.
        /// </summary>
        /// <param name="BX">Visiting operator.</param>
        public void Visit(DraneZo.Operators.BX BX)
        {
            if (this.operatorToCompare is DraneZo.Operators.BX)
            {
                Selected.Add(BX);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.BT"/> operator.
        /// </summary>
        /// <param name="BT">Visiting operator.</param>
        public void Visit(DraneZo.Operators.BT BT)
        {
            // This uses the same exact-type rule as the ET visit. A sample that is exactly
            // BlockTextOperator or exactly BT matches, and derived types do not. Because of this,
            // a BlockTextOperator sample yields both ends of each text block, and the BT and ET
            // entries appear in the order they are visited.
            if (this.operatorToCompare != null && (this.operatorToCompare.GetType() == typeof(DraneZo.Operators.BlockTextOperator) || this.operatorToCompare.GetType() == typeof(DraneZo.Operators.BT)))
            {
                Selected.Add(BT);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.BMC"/> operator.
        /// </summary>
        /// <param name="BMC">Visiting operator.</param>
        public void Visit(DraneZo.Operators.BMC BMC)
        {
            // Only the sample's own type is tested. BMC, BDC and EMC have no shared group here, so
            // an EMC ending a marked section is not picked up by a BMC or BDC sample.
            if (this.operatorToCompare is DraneZo.Operators.BMC)
            {
                Selected.Add(BMC);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.BI"/> operator.
        /// </summary>
        /// <param name="BI">Visiting operator.</param>
        public void Visit(DraneZo.Operators.BI BI)
        {
            // Only the sample's own type is tested. No group spans BI, ID and EI here, so the
            // parts of an inline image are not collected together the way BT and ET are.
            if (this.operatorToCompare is DraneZo.Operators.BI)
            {
                Selected.Add(BI);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.BDC"/> operator.
        /// </summary>
        /// <param name="BDC">Visiting operator.</param>
        public void Visit(DraneZo.Operators.BDC BDC)
        {
            // This matches a BDC sample alone. It is not grouped with BMC or EMC.
            if (this.operatorToCompare is DraneZo.Operators.BDC)
            {
                Selected.Add(BDC);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.FillStroke"/> operator.
        /// </summary>
        /// <param name="B">Visiting operator.</param>
        public void Visit(DraneZo.Operators.FillStroke B)
        {
            if (this.operatorToCompare is DraneZo.Operators.FillStroke)
            {
                Selected.Add(B);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ClosePathFillStroke"/> operator.
        /// </summary>
        /// <param name="b">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ClosePathFillStroke b)
        {
            if (this.operatorToCompare is DraneZo.Operators.ClosePathFillStroke)
            {
                Selected.Add(b);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.EOFillStroke"/> operator.
        /// </summary>
        /// <param name="B_">Visiting operator.</param>
        public void Visit(DraneZo.Operators.EOFillStroke B_)
        {
            if (this.operatorToCompare is DraneZo.Operators.EOFillStroke)
            {
                Selected.Add(B_);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ClosePathEOFillStroke"/> operator.
        /// </summary>
        /// <param name="b_">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ClosePathEOFillStroke b_)
        {
            if (this.operatorToCompare is DraneZo.Operators.ClosePathEOFillStroke)
            {
                Selected.Add(b_);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.MoveToNextLineShowText"/> operator.
        /// </summary>
        /// <param name="a">Visiting operator.</param>
        public void Visit(DraneZo.Operators.MoveToNextLineShowText a)
        {
            // Besides a sample of this kind, any sample for which Operator.IsTextShowOperator
            // returns true selects this operator. The visits for MoveToNextLineShowText,
            // SetSpacingMoveToNextLineShowText, ShowText and SetGlyphsPositionShowText share that
            // second test, so one such sample gathers all four kinds at once.
            if (this.operatorToCompare is DraneZo.Operators.MoveToNextLineShowText || Operator.IsTextShowOperator(this.operatorToCompare))
            {
                Selected.Add(a);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetSpacingMoveToNextLineShowText"/> operator.
        /// </summary>
        /// <param name="__">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetSpacingMoveToNextLineShowText __)
        {
            // This matches a sample of this kind, or any sample that Operator.IsTextShowOperator
            // accepts. The broader test is the same one used by the other three text-showing
            // visits, so those four are always selected together when it holds.
            if (this.operatorToCompare is DraneZo.Operators.SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(this.operatorToCompare))
            {
                Selected.Add(__);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.EOFill"/> operator.
        /// </summary>
        /// <param name="f_">Visiting operator.</param>
        public void Visit(DraneZo.Operators.EOFill f_)
        {
            if (this.operatorToCompare is DraneZo.Operators.EOFill)
            {
                Selected.Add(f_);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.Fill"/> operator.
        /// </summary>
        /// <param name="f">Visiting operator.</param>
        public void Visit(DraneZo.Operators.Fill f)
        {
            if (this.operatorToCompare is DraneZo.Operators.Fill)
            {
                Selected.Add(f);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ObsoleteFill"/> operator.
        /// </summary>
        /// <param name="F">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ObsoleteFill F)
        {
            if (this.operatorToCompare is DraneZo.Operators.ObsoleteFill)
            {
                Selected.Add(F);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetGray"/> operator.
        /// </summary>
        /// <param name="g">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetGray g)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetGray)
            {
                Selected.Add(g);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetGrayStroke"/> operator.
        /// </summary>
        /// <param name="G">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetGrayStroke G)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetGrayStroke)
            {
                Selected.Add(G);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.GS"/> operator.
        /// </summary>
        /// <param name="gs">Visiting operator.</param>
        public void Visit(DraneZo.Operators.GS gs)
        {
            if (this.operatorToCompare is DraneZo.Operators.GS)
            {
                Selected.Add(gs);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ClosePath"/> operator.
        /// </summary>
        /// <param name="h">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ClosePath h)
        {
            if (this.operatorToCompare is DraneZo.Operators.ClosePath)
            {
                Selected.Add(h);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetFlat"/> operator.
        /// </summary>
        /// <param name="i">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetFlat i)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetFlat)
            {
                Selected.Add(i);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ID"/> operator.
        /// </summary>
        /// <param name="ID">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ID ID)
        {
            // This matches an ID sample alone. It is tested the same way as BI and EI, without any
            // grouping.
            if (this.operatorToCompare is DraneZo.Operators.ID)
            {
                Selected.Add(ID);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetLineCap"/> operator.
        /// </summary>
        /// <param name="J">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetLineCap J)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetLineCap)
            {
                Selected.Add(J);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetCMYKColor"/> operator.
        /// </summary>
        /// <param name="k">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetCMYKColor k)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetCMYKColor)
            {
                Selected.Add(k);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetCMYKColorStroke"/> operator.
        /// </summary>
        /// <param name="K">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetCMYKColorStroke K)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetCMYKColorStroke)
            {
                Selected.Add(K);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.LineTo"/> operator.
        /// </summary>
        /// <param name="l">Visiting operator.</param>
        public void Visit(DraneZo.Operators.LineTo l)
        {
            if (this.operatorToCompare is DraneZo.Operators.LineTo)
            {
                Selected.Add(l);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.MoveTo"/> operator.
        /// </summary>
        /// <param name="m">Visiting operator.</param>
        public void Visit(DraneZo.Operators.MoveTo m)
        {
            if (this.operatorToCompare is DraneZo.Operators.MoveTo)
            {
                Selected.Add(m);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetMiterLimit"/> operator.
        /// </summary>
        /// <param name="M">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetMiterLimit M)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetMiterLimit)
            {
                Selected.Add(M);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.MP"/> operator.
        /// </summary>
        /// <param name="MP">Visiting operator.</param>
        public void Visit(DraneZo.Operators.MP MP)
        {
            if (this.operatorToCompare is DraneZo.Operators.MP)
            {
                Selected.Add(MP);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.EndPath"/> operator.
        /// </summary>
        /// <param name="n">Visiting operator.</param>
        public void Visit(DraneZo.Operators.EndPath n)
        {
            if (this.operatorToCompare is DraneZo.Operators.EndPath)
            {
                Selected.Add(n);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.GSave"/> operator.
        /// </summary>
        /// <param name="q">Visiting operator.</param>
        public void Visit(DraneZo.Operators.GSave q)
        {
            if (this.operatorToCompare is DraneZo.Operators.GSave)
            {
                Selected.Add(q);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.GRestore"/> operator.
        /// </summary>
        /// <param name="Q">Visiting operator.</param>
        public void Visit(DraneZo.Operators.GRestore Q)
        {
            if (this.operatorToCompare is DraneZo.Operators.GRestore)
            {
                Selected.Add(Q);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.Re"/> operator.
        /// </summary>
        /// <param name="re">Visiting operator.</param>
        public void Visit(DraneZo.Operators.Re re)
        {
            if (this.operatorToCompare is DraneZo.Operators.Re)
            {
                Selected.Add(re);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetRGBColor"/> operator.
        /// </summary>
        /// <param name="rg">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetRGBColor rg)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetRGBColor)
            {
                Selected.Add(rg);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetRGBColorStroke"/> operator.
        /// </summary>
        /// <param name="RG">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetRGBColorStroke RG)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetRGBColorStroke)
            {
                Selected.Add(RG);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetColorRenderingIntent"/> operator.
        /// </summary>
        /// <param name="ri">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetColorRenderingIntent ri)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetColorRenderingIntent)
            {
                Selected.Add(ri);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ClosePathStroke"/> operator.
        /// </summary>
        /// <param name="s">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ClosePathStroke s)
        {
            if (this.operatorToCompare is DraneZo.Operators.ClosePathStroke)
            {
                Selected.Add(s);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.Stroke"/> operator.
        /// </summary>
        /// <param name="S">Visiting operator.</param>
        public void Visit(DraneZo.Operators.Stroke S)
        {
            if (this.operatorToCompare is DraneZo.Operators.Stroke)
            {
                Selected.Add(S);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetColor"/> operator.
        /// </summary>
        /// <param name="sc">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetColor sc)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetColor)
            {
                Selected.Add(sc);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetColorStroke"/> operator.
        /// </summary>
        /// <param name="SC">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetColorStroke SC)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetColorStroke)
            {
                Selected.Add(SC);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetAdvancedColor"/> operator.
        /// </summary>
        /// <param name="scn">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetAdvancedColor scn)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetAdvancedColor)
            {
                Selected.Add(scn);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetAdvancedColorStroke"/> operator.
        /// </summary>
        /// <param name="SCN">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetAdvancedColorStroke SCN)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetAdvancedColorStroke)
            {
                Selected.Add(SCN);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ShFill"/> operator.
        /// </summary>
        /// <param name="sh">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ShFill sh)
        {
            if (this.operatorToCompare is DraneZo.Operators.ShFill)
            {
                Selected.Add(sh);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.MoveToNextLine"/> operator.
        /// </summary>
        /// <param name="T_">Visiting operator.</param>
        public void Visit(DraneZo.Operators.MoveToNextLine T_)
        {
            // A sample that is any TextOperator, and not only a MoveToNextLine, selects this
            // operator. Of the groups tested in this class, TextOperator is the only one used here
            // and in the plain TextOperator visit.
            if (this.operatorToCompare is DraneZo.Operators.TextOperator || this.operatorToCompare is DraneZo.Operators.MoveToNextLine)
            {
                Selected.Add(T_);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetCharacterSpacing"/> operator.
        /// </summary>
        /// <param name="Tc">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetCharacterSpacing Tc)
        {
            // Any TextStateOperator sample selects this operator. The same group test appears in
            // the visits for SetCharacterSpacing, SelectFont, SetTextLeading,
            // SetTextRenderingMode, SetTextRise, SetWordSpacing and SetHorizontalTextScaling, so
            // one such sample collects all seven.
            if (this.operatorToCompare is DraneZo.Operators.TextStateOperator || this.operatorToCompare is DraneZo.Operators.SetCharacterSpacing)
            {
                Selected.Add(Tc);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.MoveTextPosition"/> operator.
        /// </summary>
        /// <param name="Td">Visiting operator.</param>
        public void Visit(DraneZo.Operators.MoveTextPosition Td)
        {
            // Any TextPlaceOperator sample selects this operator. The same group test appears in
            // the visits for MoveTextPosition, MoveTextPositionSetLeading and SetTextMatrix, so
            // one such sample collects all three.
            if (this.operatorToCompare is DraneZo.Operators.TextPlaceOperator || this.operatorToCompare is DraneZo.Operators.MoveTextPosition)
            {
                Selected.Add(Td);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.MoveTextPositionSetLeading"/> operator.
        /// </summary>
        /// <param name="TD">Visiting operator.</param>
        public void Visit(DraneZo.Operators.MoveTextPositionSetLeading TD)
        {
            // This matches a MoveTextPositionSetLeading sample or any TextPlaceOperator sample.
            if (this.operatorToCompare is DraneZo.Operators.TextPlaceOperator || this.operatorToCompare is DraneZo.Operators.MoveTextPositionSetLeading)
            {
                Selected.Add(TD);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SelectFont"/> operator.
        /// </summary>
        /// <param name="Tf">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SelectFont Tf)
        {
            // Any TextStateOperator sample also selects SelectFont, the same as the other
            // text-state setters.
            if (this.operatorToCompare is DraneZo.Operators.TextStateOperator || this.operatorToCompare is DraneZo.Operators.SelectFont)
            {
                Selected.Add(Tf);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.ShowText"/> operator.
        /// </summary>
        /// <param name="Tj">Visiting operator.</param>
        public void Visit(DraneZo.Operators.ShowText Tj)
        {
            // This matches a ShowText sample or any sample that Operator.IsTextShowOperator
            // accepts. It is the same group test as the other text-showing visits.
            if (this.operatorToCompare is DraneZo.Operators.ShowText || Operator.IsTextShowOperator(this.operatorToCompare))
            {
                Selected.Add(Tj);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetGlyphsPositionShowText"/> operator.
        /// </summary>
        /// <param name="TJ">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetGlyphsPositionShowText TJ)
        {
            // This matches a SetGlyphsPositionShowText sample or any sample that
            // Operator.IsTextShowOperator accepts. It is the same group test as the other
            // text-showing visits.
            if (this.operatorToCompare is DraneZo.Operators.SetGlyphsPositionShowText || Operator.IsTextShowOperator(this.operatorToCompare))
            {
                Selected.Add(TJ);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetTextLeading"/> operator.
        /// </summary>
        /// <param name="TL">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetTextLeading TL)
        {
            // This matches a SetTextLeading sample or any TextStateOperator sample.
            if (this.operatorToCompare is DraneZo.Operators.TextStateOperator || this.operatorToCompare is DraneZo.Operators.SetTextLeading)
            {
                Selected.Add(TL);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetTextMatrix"/> operator.
        /// </summary>
        /// <param name="Tm">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetTextMatrix Tm)
        {
            // This matches a SetTextMatrix sample or any TextPlaceOperator sample.
            if (this.operatorToCompare is DraneZo.Operators.TextPlaceOperator || this.operatorToCompare is DraneZo.Operators.SetTextMatrix)
            {
                Selected.Add(Tm);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetTextRenderingMode"/> operator.
        /// </summary>
        /// <param name="Tr">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetTextRenderingMode Tr)
        {
            // This matches a SetTextRenderingMode sample or any TextStateOperator sample.
            if (this.operatorToCompare is DraneZo.Operators.TextStateOperator || this.operatorToCompare is DraneZo.Operators.SetTextRenderingMode)
            {
                Selected.Add(Tr);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetTextRise"/> operator.
        /// </summary>
        /// <param name="Ts">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetTextRise Ts)
        {
            // This matches a SetTextRise sample or any TextStateOperator sample.
            if (this.operatorToCompare is DraneZo.Operators.TextStateOperator || this.operatorToCompare is DraneZo.Operators.SetTextRise)
            {
                Selected.Add(Ts);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetWordSpacing"/> operator.
        /// </summary>
        /// <param name="Tw">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetWordSpacing Tw)
        {
            // This matches a SetWordSpacing sample or any TextStateOperator sample.
            if (this.operatorToCompare is DraneZo.Operators.TextStateOperator || this.operatorToCompare is DraneZo.Operators.SetWordSpacing)
            {
                Selected.Add(Tw);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetHorizontalTextScaling"/> operator.
        /// </summary>
        /// <param name="Tz">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetHorizontalTextScaling Tz)
        {
            // This matches a SetHorizontalTextScaling sample or any TextStateOperator sample.
            if (this.operatorToCompare is DraneZo.Operators.TextStateOperator || this.operatorToCompare is DraneZo.Operators.SetHorizontalTextScaling)
            {
                Selected.Add(Tz);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.CurveTo1"/> operator.
        /// </summary>
        /// <param name="v">Visiting operator.</param>
        public void Visit(DraneZo.Operators.CurveTo1 v)
        {
            if (this.operatorToCompare is DraneZo.Operators.CurveTo1)
            {
                Selected.Add(v);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.EOClip"/> operator.
        /// </summary>
        /// <param name="W_">Visiting operator.</param>
        public void Visit(DraneZo.Operators.EOClip W_)
        {
            if (this.operatorToCompare is DraneZo.Operators.EOClip)
            {
                Selected.Add(W_);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.SetLineWidth"/> operator.
        /// </summary>
        /// <param name="w">Visiting operator.</param>
        public void Visit(DraneZo.Operators.SetLineWidth w)
        {
            if (this.operatorToCompare is DraneZo.Operators.SetLineWidth)
            {
                Selected.Add(w);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.Clip"/> operator.
        /// </summary>
        /// <param name="W">Visiting operator.</param>
        public void Visit(DraneZo.Operators.Clip W)
        {
            if (this.operatorToCompare is DraneZo.Operators.Clip)
            {
                Selected.Add(W);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.CurveTo2"/> operator.
        /// </summary>
        /// <param name="y">Visiting operator.</param>
        public void Visit(DraneZo.Operators.CurveTo2 y)
        {
            if (this.operatorToCompare is DraneZo.Operators.CurveTo2)
            {
                Selected.Add(y);
            }
        }
        /// <summary>
        /// Visit <see cref="DraneZo.Operators.TextOperator"/> operator.
        /// </summary>
        /// <param name="textOperator">Visiting operator.</param>
        public void Visit(DraneZo.Operators.TextOperator textOperator)
        {
            // Any sample of TextOperator or a type derived from it selects this operator.
            if (this.operatorToCompare is DraneZo.Operators.TextOperator)
            {
                Selected.Add(textOperator);
            }
        }
    }
}
