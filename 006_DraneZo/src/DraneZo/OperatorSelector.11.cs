/*
 * Collects the operators that match one pattern operator while a sequence of operators is visited.
 * Each Visit overload tests the pattern against its own operator type and, on a match, appends the
 * visited operator to the list exposed by Selected, so results pile up across calls until the
 * caller reads them. Most overloads use a plain type test, but the text operators also match
 * broader pattern kinds: block, show, state and placement patterns. Do also compares names.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
	public sealed class OperatorSelector : IOperatorSelector
	{
		/// <summary>
		/// The pattern stays null here; a null pattern fails every `is` test, so the plain
		/// type-test overloads add nothing.
		/// </summary>
		public OperatorSelector()
		{
			this.SelectedOperators = new List<Operator>();
		}

		/// <summary>
		/// Only the runtime type of op (and its Name, for Do) drives matching; it is never stored
		/// in the result list itself.
		/// </summary>
		public OperatorSelector(Operator op)
		{
			this.SelectedOperators = new List<Operator>();
			this.pattern = op;
		}

		/// <summary>
		/// Returns the same list object held in SelectedOperators, so anything the caller adds or
		/// removes changes this selector's results.
		/// </summary>
		public IList<Operator> Selected
		{
			get
			{
				return this.SelectedOperators;
			}
		}

		public void Visit(SetLineJoin j)
		{
			// An `is` test also succeeds when the pattern is a subclass of the tested type, and
			// the same holds for every plain check below.
			if (this.pattern is SetLineJoin)
			{
				this.Selected.Add(j);
			}
		}

		public void Visit(EX EX)
		{
			if (this.pattern is EX)
			{
				this.Selected.Add(EX);
			}
		}

		public void Visit(ET ET)
		{
			// Exact GetType comparison, unlike the `is` tests elsewhere: a subclass of
			// BlockTextOperator or ET does not match. The null check is needed because GetType on
			// null throws. A BlockTextOperator pattern selects both ET and BT.
			if (this.pattern != null && (this.pattern.GetType() == typeof(BlockTextOperator) || this.pattern.GetType() == typeof(ET)))
			{
				this.Selected.Add(ET);
			}
		}

		public void Visit(EMC EMC)
		{
			if (this.pattern is EMC)
			{
				this.Selected.Add(EMC);
			}
		}

		public void Visit(EI EI)
		{
			if (this.pattern is EI)
			{
				this.Selected.Add(EI);
			}
		}

		public void Visit(DP DP)
		{
			if (this.pattern is DP)
			{
				this.Selected.Add(DP);
			}
		}

		public void Visit(Do Do)
		{
			// A pattern Do with a null or empty Name acts as a wildcard for all Do operators. For
			// example, pattern Name "X" selects a visited Do named "X" but skips one named "Y".
			if (this.pattern is Do && (string.IsNullOrEmpty((this.pattern as Do).Name) || (this.pattern as Do).Name == Do.Name))
			{
				this.Selected.Add(Do);
			}
		}

		public void Visit(SetCharWidthBoundingBox d1)
		{
			if (this.pattern is SetCharWidthBoundingBox)
			{
				this.Selected.Add(d1);
			}
		}

		public void Visit(SetCharWidth d0)
		{
			if (this.pattern is SetCharWidth)
			{
				this.Selected.Add(d0);
			}
		}

		public void Visit(SetDash d)
		{
			if (this.pattern is SetDash)
			{
				this.Selected.Add(d);
			}
		}

		public void Visit(SetColorSpaceStroke CS)
		{
			if (this.pattern is SetColorSpaceStroke)
			{
				this.Selected.Add(CS);
			}
		}

		public void Visit(SetColorSpace cs)
		{
			if (this.pattern is SetColorSpace)
			{
				this.Selected.Add(cs);
			}
		}

		public void Visit(ConcatenateMatrix cm)
		{
			if (this.pattern is ConcatenateMatrix)
			{
				this.Selected.Add(cm);
			}
		}

		public void Visit(CurveTo c)
		{
			if (this.pattern is CurveTo)
			{
				this.Selected.Add(c);
			}
		}

		public void Visit(BX BX)
		{
			if (this.pattern is BX)
			{
				this.Selected.Add(BX);
			}
		}

		public void Visit(BT BT)
		{
			// Same exact-type rule as ET, so a BlockTextOperator pattern gathers both ends of each
			// text block.
			if (this.pattern != null && (this.pattern.GetType() == typeof(BlockTextOperator) || this.pattern.GetType() == typeof(BT)))
			{
				this.Selected.Add(BT);
			}
		}

		public void Visit(BMC BMC)
		{
			if (this.pattern is BMC)
			{
				this.Selected.Add(BMC);
			}
		}

		public void Visit(BI BI)
		{
			if (this.pattern is BI)
			{
				this.Selected.Add(BI);
			}
		}

		public void Visit(BDC BDC)
		{
			if (this.pattern is BDC)
			{
				this.Selected.Add(BDC);
			}
		}

		public void Visit(FillStroke B)
		{
			if (this.pattern is FillStroke)
			{
				this.Selected.Add(B);
			}
		}

		public void Visit(ClosePathFillStroke b)
		{
			if (this.pattern is ClosePathFillStroke)
			{
				this.Selected.Add(b);
			}
		}

		public void Visit(EOFillStroke B_)
		{
			if (this.pattern is EOFillStroke)
			{
				this.Selected.Add(B_);
			}
		}

		public void Visit(ClosePathEOFillStroke b_)
		{
			if (this.pattern is ClosePathEOFillStroke)
			{
				this.Selected.Add(b_);
			}
		}

		public void Visit(MoveToNextLineShowText a)
		{
			// Besides its own type, any pattern for which Operator.IsTextShowOperator holds
			// selects this operator, and likewise the other three show operators
			// (SetSpacingMoveToNextLineShowText, ShowText, SetGlyphsPositionShowText).
			if (this.pattern is MoveToNextLineShowText || Operator.IsTextShowOperator(this.pattern))
			{
				this.Selected.Add(a);
			}
		}

		public void Visit(SetSpacingMoveToNextLineShowText __)
		{
			if (this.pattern is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(this.pattern))
			{
				this.Selected.Add(__);
			}
		}

		public void Visit(EOFill f_)
		{
			if (this.pattern is EOFill)
			{
				this.Selected.Add(f_);
			}
		}

		public void Visit(Fill f)
		{
			if (this.pattern is Fill)
			{
				this.Selected.Add(f);
			}
		}

		/// <summary>
		/// Kept apart from Fill: a Fill pattern does not select this operator unless ObsoleteFill
		/// derives from Fill.
		/// </summary>
		public void Visit(ObsoleteFill F)
		{
			if (this.pattern is ObsoleteFill)
			{
				this.Selected.Add(F);
			}
		}

		public void Visit(SetGray g)
		{
			if (this.pattern is SetGray)
			{
				this.Selected.Add(g);
			}
		}

		public void Visit(SetGrayStroke G)
		{
			if (this.pattern is SetGrayStroke)
			{
				this.Selected.Add(G);
			}
		}

		public void Visit(GS gs)
		{
			if (this.pattern is GS)
			{
				this.Selected.Add(gs);
			}
		}

		public void Visit(ClosePath h)
		{
			if (this.pattern is ClosePath)
			{
				this.Selected.Add(h);
			}
		}

		public void Visit(SetFlat i)
		{
			if (this.pattern is SetFlat)
			{
				this.Selected.Add(i);
			}
		}

		public void Visit(ID ID)
		{
			if (this.pattern is ID)
			{
				this.Selected.Add(ID);
			}
		}

		public void Visit(SetLineCap J)
		{
			if (this.pattern is SetLineCap)
			{
				this.Selected.Add(J);
			}
		}

		public void Visit(SetCMYKColor k)
		{
			if (this.pattern is SetCMYKColor)
			{
				this.Selected.Add(k);
			}
		}

		public void Visit(SetCMYKColorStroke K)
		{
			if (this.pattern is SetCMYKColorStroke)
			{
				this.Selected.Add(K);
			}
		}

		public void Visit(LineTo l)
		{
			if (this.pattern is LineTo)
			{
				this.Selected.Add(l);
			}
		}

		public void Visit(MoveTo m)
		{
			if (this.pattern is MoveTo)
			{
				this.Selected.Add(m);
			}
		}

		public void Visit(SetMiterLimit M)
		{
			if (this.pattern is SetMiterLimit)
			{
				this.Selected.Add(M);
			}
		}

		public void Visit(MP MP)
		{
			if (this.pattern is MP)
			{
				this.Selected.Add(MP);
			}
		}

		public void Visit(EndPath n)
		{
			if (this.pattern is EndPath)
			{
				this.Selected.Add(n);
			}
		}

		/// <summary>
		/// GSave and GRestore match separately, so selecting one never pulls in its partner.
		/// </summary>
		public void Visit(GSave q)
		{
			if (this.pattern is GSave)
			{
				this.Selected.Add(q);
			}
		}

		public void Visit(GRestore Q)
		{
			if (this.pattern is GRestore)
			{
				this.Selected.Add(Q);
			}
		}

		public void Visit(Re re)
		{
			if (this.pattern is Re)
			{
				this.Selected.Add(re);
			}
		}

		public void Visit(SetRGBColor rg)
		{
			if (this.pattern is SetRGBColor)
			{
				this.Selected.Add(rg);
			}
		}

		public void Visit(SetRGBColorStroke RG)
		{
			if (this.pattern is SetRGBColorStroke)
			{
				this.Selected.Add(RG);
			}
		}

		public void Visit(SetColorRenderingIntent ri)
		{
			if (this.pattern is SetColorRenderingIntent)
			{
				this.Selected.Add(ri);
			}
		}

		public void Visit(ClosePathStroke s)
		{
			if (this.pattern is ClosePathStroke)
			{
				this.Selected.Add(s);
			}
		}

		public void Visit(Stroke S)
		{
			if (this.pattern is Stroke)
			{
				this.Selected.Add(S);
			}
		}

		public void Visit(SetColor sc)
		{
			if (this.pattern is SetColor)
			{
				this.Selected.Add(sc);
			}
		}

		public void Visit(SetColorStroke SC)
		{
			if (this.pattern is SetColorStroke)
			{
				this.Selected.Add(SC);
			}
		}

		public void Visit(SetAdvancedColor scn)
		{
			if (this.pattern is SetAdvancedColor)
			{
				this.Selected.Add(scn);
			}
		}

		public void Visit(SetAdvancedColorStroke SCN)
		{
			if (this.pattern is SetAdvancedColorStroke)
			{
				this.Selected.Add(SCN);
			}
		}

		public void Visit(ShFill sh)
		{
			if (this.pattern is ShFill)
			{
				this.Selected.Add(sh);
			}
		}

		public void Visit(MoveToNextLine T_)
		{
			// Any pattern that is a TextOperator selects this operator, a wider test than the
			// TextPlaceOperator check used for Td, TD and Tm.
			if (this.pattern is TextOperator || this.pattern is MoveToNextLine)
			{
				this.Selected.Add(T_);
			}
		}

		public void Visit(SetCharacterSpacing Tc)
		{
			// A TextStateOperator pattern selects each of Tc, Tf, TL, Tr, Ts, Tw and Tz in one
			// pass.
			if (this.pattern is TextStateOperator || this.pattern is SetCharacterSpacing)
			{
				this.Selected.Add(Tc);
			}
		}

		public void Visit(MoveTextPosition Td)
		{
			// A TextPlaceOperator pattern selects Td, TD and Tm together, while a MoveTextPosition
			// pattern selects only this one.
			if (this.pattern is TextPlaceOperator || this.pattern is MoveTextPosition)
			{
				this.Selected.Add(Td);
			}
		}

		public void Visit(MoveTextPositionSetLeading TD)
		{
			if (this.pattern is TextPlaceOperator || this.pattern is MoveTextPositionSetLeading)
			{
				this.Selected.Add(TD);
			}
		}

		public void Visit(SelectFont Tf)
		{
			if (this.pattern is TextStateOperator || this.pattern is SelectFont)
			{
				this.Selected.Add(Tf);
			}
		}

		public void Visit(ShowText Tj)
		{
			// A ShowText pattern picks only Tj, unless IsTextShowOperator also holds for it, in
			// which case the other show operators are selected too.
			if (this.pattern is ShowText || Operator.IsTextShowOperator(this.pattern))
			{
				this.Selected.Add(Tj);
			}
		}

		public void Visit(SetGlyphsPositionShowText TJ)
		{
			if (this.pattern is SetGlyphsPositionShowText || Operator.IsTextShowOperator(this.pattern))
			{
				this.Selected.Add(TJ);
			}
		}

		public void Visit(SetTextLeading TL)
		{
			if (this.pattern is TextStateOperator || this.pattern is SetTextLeading)
			{
				this.Selected.Add(TL);
			}
		}

		public void Visit(SetTextMatrix Tm)
		{
			if (this.pattern is TextPlaceOperator || this.pattern is SetTextMatrix)
			{
				this.Selected.Add(Tm);
			}
		}

		public void Visit(SetTextRenderingMode Tr)
		{
			if (this.pattern is TextStateOperator || this.pattern is SetTextRenderingMode)
			{
				this.Selected.Add(Tr);
			}
		}

		public void Visit(SetTextRise Ts)
		{
			if (this.pattern is TextStateOperator || this.pattern is SetTextRise)
			{
				this.Selected.Add(Ts);
			}
		}

		public void Visit(SetWordSpacing Tw)
		{
			if (this.pattern is TextStateOperator || this.pattern is SetWordSpacing)
			{
				this.Selected.Add(Tw);
			}
		}

		public void Visit(SetHorizontalTextScaling Tz)
		{
			if (this.pattern is TextStateOperator || this.pattern is SetHorizontalTextScaling)
			{
				this.Selected.Add(Tz);
			}
		}

		public void Visit(CurveTo1 v)
		{
			// CurveTo, CurveTo1 and CurveTo2 each match only their own pattern type, unless one
			// derives from another.
			if (this.pattern is CurveTo1)
			{
				this.Selected.Add(v);
			}
		}

		public void Visit(EOClip W_)
		{
			if (this.pattern is EOClip)
			{
				this.Selected.Add(W_);
			}
		}

		public void Visit(SetLineWidth w)
		{
			if (this.pattern is SetLineWidth)
			{
				this.Selected.Add(w);
			}
		}

		public void Visit(Clip W)
		{
			// Clip and EOClip are tested separately, so a Clip pattern selects only W unless
			// EOClip derives from Clip.
			if (this.pattern is Clip)
			{
				this.Selected.Add(W);
			}
		}

		public void Visit(CurveTo2 y)
		{
			if (this.pattern is CurveTo2)
			{
				this.Selected.Add(y);
			}
		}

		/// <summary>
		/// Receives visits whose overload resolves to TextOperator and adds them for any
		/// TextOperator pattern.
		/// </summary>
		public void Visit(TextOperator textOperator)
		{
			if (this.pattern is TextOperator)
			{
				this.Selected.Add(textOperator);
			}
		}

		/// <summary>
		/// Appended in visit order; an operator visited twice appears twice, and nothing here ever
		/// clears the list.
		/// </summary>
		internal List<Operator> SelectedOperators;

		/// <summary>
		/// Null only via the parameterless constructor; otherwise fixed for the selector's
		/// lifetime.
		/// </summary>
		private Operator pattern;
	}
}
