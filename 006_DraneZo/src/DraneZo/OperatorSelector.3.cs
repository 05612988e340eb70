using System.Collections.Generic;

namespace DraneZo
{
	/// <summary>
	/// Collects, in visit order, every visited operator that matches one sample operator. Most
	/// kinds match when the sample is of that kind; text-state, text-placement, text-showing and
	/// text-block kinds also match a sample of their group. Matches are only appended, never
	/// removed or de-duplicated, so an operator visited twice appears twice.
	/// </summary>
	public sealed class OperatorSelector : IOperatorSelector
	{
		/// <summary>
		/// Selected returns this same list, so anything a caller adds or removes through Selected
		/// changes what this selector reports.
		/// </summary>
		internal List<Operator> SelectedList;

		/// <summary>
		/// Set only by the constructor. Stays null when the parameterless constructor is used, and
		/// then every `is` test below is false.
		/// </summary>
		private Operator selectiveOperator;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.OperatorSelector" /> class.
		/// </summary>
		public OperatorSelector()
		{
			// No sample is set here. Visits of BT or ET then skip the operator, as the `is` tests do.
			SelectedList = new List<Operator>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.OperatorSelector" /> class with a given operator.
		/// </summary>
		/// <param name="op">Selective operator.</param>
		public OperatorSelector(Operator op)
		{
			SelectedList = new List<Operator>();
			selectiveOperator = op;
		}

		/// <summary>
		/// Gets found (selected) operators.
		/// </summary>
		public IList<Operator> Selected => SelectedList;

		/// <param name="j">The input operator.</param>
		public void Visit(Operators.SetLineJoin j)
		{
			if (selectiveOperator is Operators.SetLineJoin)
			{
				Selected.Add(j);
			}
		}

		/// <param name="EX">The input operator.</param>
		public void Visit(Operators.EX EX)
		{
			if (selectiveOperator is Operators.EX)
			{
				Selected.Add(EX);
			}
		}

		/// <param name="ET">The input operator.</param>
		public void Visit(Operators.ET ET)
		{
			// This uses an exact type comparison rather than `is`. A sample of exactly
			// BlockTextOperator collects both BT and ET, while a sample of exactly ET collects
			// only ET. A sample whose type merely derives from either of these is not matched
			// here. A null sample matches nothing.
			if (selectiveOperator?.GetType() == typeof(Operators.BlockTextOperator) || selectiveOperator?.GetType() == typeof(Operators.ET))
			{
				Selected.Add(ET);
			}
		}

		/// <param name="EMC">The input operator.</param>
		public void Visit(Operators.EMC EMC)
		{
			if (selectiveOperator is Operators.EMC)
			{
				Selected.Add(EMC);
			}
		}

		/// <param name="EI">The input operator.</param>
		public void Visit(Operators.EI EI)
		{
			if (selectiveOperator is Operators.EI)
			{
				Selected.Add(EI);
			}
		}

		/// <param name="DP">The input operator.</param>
		public void Visit(Operators.DP DP)
		{
			if (selectiveOperator is Operators.DP)
			{
				Selected.Add(DP);
			}
		}

		/// <param name="Do">The input operator.</param>
		public void Visit(Operators.Do Do)
		{
			// An image placement matches only a Do sample. A sample with a null or empty Name acts
			// as a wildcard for every Do. Otherwise the names must be equal under string ==, which
			// is ordinal and case-sensitive.
			if (selectiveOperator is Operators.Do do2 && (string.IsNullOrEmpty(do2.Name) || do2.Name == Do.Name))
			{
				Selected.Add(Do);
			}
		}

		/// <param name="d1">The input operator.</param>
		public void Visit(Operators.SetCharWidthBoundingBox d1)
		{
			if (selectiveOperator is Operators.SetCharWidthBoundingBox)
			{
				Selected.Add(d1);
			}
		}

		/// <param name="d0">The input operator.</param>
		public void Visit(Operators.SetCharWidth d0)
		{
			if (selectiveOperator is Operators.SetCharWidth)
			{
				Selected.Add(d0);
			}
		}

		/// <param name="d">The input operator.</param>
		public void Visit(Operators.SetDash d)
		{
			if (selectiveOperator is Operators.SetDash)
			{
				Selected.Add(d);
			}
		}

		/// <param name="CS">The input operator.</param>
		public void Visit(Operators.SetColorSpaceStroke CS)
		{
			if (selectiveOperator is Operators.SetColorSpaceStroke)
			{
				Selected.Add(CS);
			}
		}

		/// <param name="cs">The input operator.</param>
		public void Visit(Operators.SetColorSpace cs)
		{
			if (selectiveOperator is Operators.SetColorSpace)
			{
				Selected.Add(cs);
			}
		}

		/// <param name="cm">The input operator.</param>
		public void Visit(Operators.ConcatenateMatrix cm)
		{
			if (selectiveOperator is Operators.ConcatenateMatrix)
			{
				Selected.Add(cm);
			}
		}

		/// <param name="c">The input operator.</param>
		public void Visit(Operators.CurveTo c)
		{
			if (selectiveOperator is Operators.CurveTo)
			{
				Selected.Add(c);
			}
		}

		/// <param name="BX">THe input operator.</param>
		public void Visit(Operators.BX BX)
		{
			if (selectiveOperator is Operators.BX)
			{
				Selected.Add(BX);
			}
		}

		/// <summary>
		/// begin block operator
		/// </summary>
		/// <param name="BT">The input operator.</param>
		public void Visit(Operators.BT BT)
		{
			// Same exact-type rule as the ET visit: a BlockTextOperator sample collects both ends
			// of a text block, while a BT sample collects only BT. A null sample matches nothing.
			if (selectiveOperator?.GetType() == typeof(Operators.BlockTextOperator) || selectiveOperator?.GetType() == typeof(Operators.BT))
			{
				Selected.Add(BT);
			}
		}

		/// <param name="BMC">The input operator.</param>
		public void Visit(Operators.BMC BMC)
		{
			if (selectiveOperator is Operators.BMC)
			{
				Selected.Add(BMC);
			}
		}

		/// <param name="BI">The input operator.</param>
		public void Visit(Operators.BI BI)
		{
			if (selectiveOperator is Operators.BI)
			{
				Selected.Add(BI);
			}
		}

		/// <param name="BDC">The input operator.</param>
		public void Visit(Operators.BDC BDC)
		{
			if (selectiveOperator is Operators.BDC)
			{
				Selected.Add(BDC);
			}
		}

		/// <param name="B">The input operator.</param>
		public void Visit(Operators.FillStroke B)
		{
			if (selectiveOperator is Operators.FillStroke)
			{
				Selected.Add(B);
			}
		}

		/// <param name="b">The input operator.</param>
		public void Visit(Operators.ClosePathFillStroke b)
		{
			if (selectiveOperator is Operators.ClosePathFillStroke)
			{
				Selected.Add(b);
			}
		}

		/// <param name="B_">The input operator.</param>
		public void Visit(Operators.EOFillStroke B_)
		{
			if (selectiveOperator is Operators.EOFillStroke)
			{
				Selected.Add(B_);
			}
		}

		/// <param name="b_">The input operator.</param>
		public void Visit(Operators.ClosePathEOFillStroke b_)
		{
			if (selectiveOperator is Operators.ClosePathEOFillStroke)
			{
				Selected.Add(b_);
			}
		}

		/// <param name="a">The input operator.</param>
		public void Visit(Operators.MoveToNextLineShowText a)
		{
			// Matches a sample of this exact kind, or any sample for which
			// Operator.IsTextShowOperator is true. The same test is shared by the other
			// text-showing visits, so such a sample collects all of them together.
			if (selectiveOperator is Operators.MoveToNextLineShowText || Operator.IsTextShowOperator(selectiveOperator))
			{
				Selected.Add(a);
			}
		}

		/// <param name="__">The input operator.</param>
		public void Visit(Operators.SetSpacingMoveToNextLineShowText __)
		{
			// Shares the text-showing test with the other text-showing visits.
			if (selectiveOperator is Operators.SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(selectiveOperator))
			{
				Selected.Add(__);
			}
		}

		/// <param name="f_">The input operator.</param>
		public void Visit(Operators.EOFill f_)
		{
			if (selectiveOperator is Operators.EOFill)
			{
				Selected.Add(f_);
			}
		}

		/// <param name="f">The input operator.</param>
		public void Visit(Operators.Fill f)
		{
			if (selectiveOperator is Operators.Fill)
			{
				Selected.Add(f);
			}
		}

		/// <param name="F">The input operator.</param>
		public void Visit(Operators.ObsoleteFill F)
		{
			if (selectiveOperator is Operators.ObsoleteFill)
			{
				Selected.Add(F);
			}
		}

		/// <param name="g">The input operator.</param>
		public void Visit(Operators.SetGray g)
		{
			if (selectiveOperator is Operators.SetGray)
			{
				Selected.Add(g);
			}
		}

		/// <param name="G">The input operator.</param>
		public void Visit(Operators.SetGrayStroke G)
		{
			if (selectiveOperator is Operators.SetGrayStroke)
			{
				Selected.Add(G);
			}
		}

		/// <param name="gs">The input operator.</param>
		public void Visit(Operators.GS gs)
		{
			if (selectiveOperator is Operators.GS)
			{
				Selected.Add(gs);
			}
		}

		/// <param name="h">The input operator.</param>
		public void Visit(Operators.ClosePath h)
		{
			if (selectiveOperator is Operators.ClosePath)
			{
				Selected.Add(h);
			}
		}

		/// <param name="i">The input operator.</param>
		public void Visit(Operators.SetFlat i)
		{
			if (selectiveOperator is Operators.SetFlat)
			{
				Selected.Add(i);
			}
		}

		/// <param name="ID">The input operator.</param>
		public void Visit(Operators.ID ID)
		{
			if (selectiveOperator is Operators.ID)
			{
				Selected.Add(ID);
			}
		}

		/// <param name="J">The input operator.</param>
		public void Visit(Operators.SetLineCap J)
		{
			if (selectiveOperator is Operators.SetLineCap)
			{
				Selected.Add(J);
			}
		}

		/// <param name="k">The input operator.</param>
		public void Visit(Operators.SetCMYKColor k)
		{
			if (selectiveOperator is Operators.SetCMYKColor)
			{
				Selected.Add(k);
			}
		}

		/// <param name="K">The input operator.</param>
		public void Visit(Operators.SetCMYKColorStroke K)
		{
			if (selectiveOperator is Operators.SetCMYKColorStroke)
			{
				Selected.Add(K);
			}
		}

		/// <param name="l">The input operator.</param>
		public void Visit(Operators.LineTo l)
		{
			if (selectiveOperator is Operators.LineTo)
			{
				Selected.Add(l);
			}
		}

		/// <param name="m">The input operator.</param>
		public void Visit(Operators.MoveTo m)
		{
			if (selectiveOperator is Operators.MoveTo)
			{
				Selected.Add(m);
			}
		}

		/// <param name="M">The input operator.</param>
		public void Visit(Operators.SetMiterLimit M)
		{
			if (selectiveOperator is Operators.SetMiterLimit)
			{
				Selected.Add(M);
			}
		}

		/// <param name="MP">The input operator.</param>
		public void Visit(Operators.MP MP)
		{
			if (selectiveOperator is Operators.MP)
			{
				Selected.Add(MP);
			}
		}

		/// <param name="n">The input operator.</param>
		public void Visit(Operators.EndPath n)
		{
			if (selectiveOperator is Operators.EndPath)
			{
				Selected.Add(n);
			}
		}

		/// <param name="q">The input operator.</param>
		public void Visit(Operators.GSave q)
		{
			if (selectiveOperator is Operators.GSave)
			{
				Selected.Add(q);
			}
		}

		/// <param name="Q">The input operator.</param>
		public void Visit(Operators.GRestore Q)
		{
			if (selectiveOperator is Operators.GRestore)
			{
				Selected.Add(Q);
			}
		}

		/// <param name="re">The input operator.</param>
		public void Visit(Operators.Re re)
		{
			if (selectiveOperator is Operators.Re)
			{
				Selected.Add(re);
			}
		}

		/// <param name="rg">The input operator</param>
		public void Visit(Operators.SetRGBColor rg)
		{
			if (selectiveOperator is Operators.SetRGBColor)
			{
				Selected.Add(rg);
			}
		}

		/// <param name="RG">The input operator.</param>
		public void Visit(Operators.SetRGBColorStroke RG)
		{
			if (selectiveOperator is Operators.SetRGBColorStroke)
			{
				Selected.Add(RG);
			}
		}

		/// <param name="ri">The input operator.</param>
		public void Visit(Operators.SetColorRenderingIntent ri)
		{
			if (selectiveOperator is Operators.SetColorRenderingIntent)
			{
				Selected.Add(ri);
			}
		}

		/// <param name="s">The input operator.</param>
		public void Visit(Operators.ClosePathStroke s)
		{
			if (selectiveOperator is Operators.ClosePathStroke)
			{
				Selected.Add(s);
			}
		}

		/// <param name="S">The input operator.</param>
		public void Visit(Operators.Stroke S)
		{
			if (selectiveOperator is Operators.Stroke)
			{
				Selected.Add(S);
			}
		}

		/// <param name="sc">The input operator.</param>
		public void Visit(Operators.SetColor sc)
		{
			if (selectiveOperator is Operators.SetColor)
			{
				Selected.Add(sc);
			}
		}

		/// <param name="SC">The input operator.</param>
		public void Visit(Operators.SetColorStroke SC)
		{
			if (selectiveOperator is Operators.SetColorStroke)
			{
				Selected.Add(SC);
			}
		}

		/// <param name="scn">The input operator.</param>
		public void Visit(Operators.SetAdvancedColor scn)
		{
			if (selectiveOperator is Operators.SetAdvancedColor)
			{
				Selected.Add(scn);
			}
		}

		/// <param name="SCN">The input operator.</param>
		public void Visit(Operators.SetAdvancedColorStroke SCN)
		{
			if (selectiveOperator is Operators.SetAdvancedColorStroke)
			{
				Selected.Add(SCN);
			}
		}

		/// <param name="sh">The input operator.</param>
		public void Visit(Operators.ShFill sh)
		{
			if (selectiveOperator is Operators.ShFill)
			{
				Selected.Add(sh);
			}
		}

		/// <param name="T_">The input operator.</param>
		public void Visit(Operators.MoveToNextLine T_)
		{
			// Any sample that is a TextOperator also collects this operator, so a
			// TextOperator-based sample is broader than its own kind.
			if (selectiveOperator is Operators.TextOperator || selectiveOperator is Operators.MoveToNextLine)
			{
				Selected.Add(T_);
			}
		}

		/// <param name="Tc">The input operator.</param>
		public void Visit(Operators.SetCharacterSpacing Tc)
		{
			// A TextStateOperator sample collects the whole text-state group: character spacing,
			// font, leading, rendering mode, rise, word spacing and horizontal scaling.
			if (selectiveOperator is Operators.TextStateOperator || selectiveOperator is Operators.SetCharacterSpacing)
			{
				Selected.Add(Tc);
			}
		}

		/// <param name="Td">The input operator.</param>
		public void Visit(Operators.MoveTextPosition Td)
		{
			// A TextPlaceOperator sample collects the whole text-placement group: both position
			// moves and the text matrix.
			if (selectiveOperator is Operators.TextPlaceOperator || selectiveOperator is Operators.MoveTextPosition)
			{
				Selected.Add(Td);
			}
		}

		/// <param name="TD">The input operator.</param>
		public void Visit(Operators.MoveTextPositionSetLeading TD)
		{
			// Part of the text-placement group; matches a TextPlaceOperator sample or a sample of
			// this kind.
			if (selectiveOperator is Operators.TextPlaceOperator || selectiveOperator is Operators.MoveTextPositionSetLeading)
			{
				Selected.Add(TD);
			}
		}

		/// <param name="Tf">The input operator.</param>
		public void Visit(Operators.SelectFont Tf)
		{
			// Part of the text-state group; matches a TextStateOperator sample or a sample of this
			// kind.
			if (selectiveOperator is Operators.TextStateOperator || selectiveOperator is Operators.SelectFont)
			{
				Selected.Add(Tf);
			}
		}

		/// <param name="Tj">The input operator.</param>
		public void Visit(Operators.ShowText Tj)
		{
			// Shares the text-showing test with the other text-showing visits.
			if (selectiveOperator is Operators.ShowText || Operator.IsTextShowOperator(selectiveOperator))
			{
				Selected.Add(Tj);
			}
		}

		/// <param name="TJ">The input operator.</param>
		public void Visit(Operators.SetGlyphsPositionShowText TJ)
		{
			// Shares the text-showing test with the other text-showing visits.
			if (selectiveOperator is Operators.SetGlyphsPositionShowText || Operator.IsTextShowOperator(selectiveOperator))
			{
				Selected.Add(TJ);
			}
		}

		/// <param name="TL">The input operator.</param>
		public void Visit(Operators.SetTextLeading TL)
		{
			if (selectiveOperator is Operators.TextStateOperator || selectiveOperator is Operators.SetTextLeading)
			{
				Selected.Add(TL);
			}
		}

		/// <param name="Tm">The input operator.</param>
		public void Visit(Operators.SetTextMatrix Tm)
		{
			// Part of the text-placement group; matches a TextPlaceOperator sample or a sample of
			// this kind.
			if (selectiveOperator is Operators.TextPlaceOperator || selectiveOperator is Operators.SetTextMatrix)
			{
				Selected.Add(Tm);
			}
		}

		/// <param name="Tr">The input operator.</param>
		public void Visit(Operators.SetTextRenderingMode Tr)
		{
			if (selectiveOperator is Operators.TextStateOperator || selectiveOperator is Operators.SetTextRenderingMode)
			{
				Selected.Add(Tr);
			}
		}

		/// <param name="Ts">The input operator.</param>
		public void Visit(Operators.SetTextRise Ts)
		{
			if (selectiveOperator is Operators.TextStateOperator || selectiveOperator is Operators.SetTextRise)
			{
				Selected.Add(Ts);
			}
		}

		/// <param name="Tw">The input operator.</param>
		public void Visit(Operators.SetWordSpacing Tw)
		{
			if (selectiveOperator is Operators.TextStateOperator || selectiveOperator is Operators.SetWordSpacing)
			{
				Selected.Add(Tw);
			}
		}

		/// <param name="Tz">The input operator.</param>
		public void Visit(Operators.SetHorizontalTextScaling Tz)
		{
			if (selectiveOperator is Operators.TextStateOperator || selectiveOperator is Operators.SetHorizontalTextScaling)
			{
				Selected.Add(Tz);
			}
		}

		/// <param name="v">The input operator.</param>
		public void Visit(Operators.CurveTo1 v)
		{
			if (selectiveOperator is Operators.CurveTo1)
			{
				Selected.Add(v);
			}
		}

		/// <param name="W_">The input operator.</param>
		public void Visit(Operators.EOClip W_)
		{
			if (selectiveOperator is Operators.EOClip)
			{
				Selected.Add(W_);
			}
		}

		/// <param name="w">The input operator.</param>
		public void Visit(Operators.SetLineWidth w)
		{
			if (selectiveOperator is Operators.SetLineWidth)
			{
				Selected.Add(w);
			}
		}

		/// <param name="W">The input operator.</param>
		public void Visit(Operators.Clip W)
		{
			if (selectiveOperator is Operators.Clip)
			{
				Selected.Add(W);
			}
		}

		/// <param name="y">The input operator.</param>
		public void Visit(Operators.CurveTo2 y)
		{
			if (selectiveOperator is Operators.CurveTo2)
			{
				Selected.Add(y);
			}
		}

		/// <param name="textOperator">The input operator.</param>
		public void Visit(Operators.TextOperator textOperator)
		{
			// This overload receives operators whose static type is TextOperator. It matches any
			// sample that is a TextOperator, regardless of the visited operator's own kind.
			if (selectiveOperator is Operators.TextOperator)
			{
				Selected.Add(textOperator);
			}
		}
	}
}
