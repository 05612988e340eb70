/*
 * Collects, in visiting order, the operators that match one search operator, acting as a visitor
 * that each operator's Visit call feeds one item at a time. Most Visit overloads add the visited
 * operator when the search operator is of the same type or a subclass of it. Text operators also
 * match a broader category in the search operator: BlockTextOperator for BT and ET,
 * TextStateOperator, TextPlaceOperator, TextOperator, or whatever Operator.IsTextShowOperator
 * accepts. Do also filters by name. Results pile up across calls in one shared list, so a fresh
 * selector is needed per search.
 */
using System.Collections.Generic;
using DraneZo.Operators;
namespace DraneZo
{
	public sealed class OperatorSelector : IOperatorSelector
	{
		/// <summary>
		/// Grows only through Add in the Visit overloads and is never cleared, so visiting the same
		/// operator twice lists it twice.
		/// </summary>
		internal List<Operator> SelectedOperators;

		/// <summary>
		/// Acts as a template: its runtime type, and for Do its Name, decide what matches. It stays
		/// null after the parameterless constructor, and every `is` test against null is false.
		/// </summary>
		private Operator searchOperator;

		/// <summary>
		/// Hands out the live list rather than a copy, so callers see later additions and can
		/// change it.
		/// </summary>
		public IList<Operator> Selected {
			get {
				return SelectedOperators;
			}
		}

		/// <summary>
		/// With no search operator, every type test fails, so none of the plain type-matched
		/// overloads select anything.
		/// </summary>
		public OperatorSelector()
		{
			SelectedOperators = new System.Collections.Generic.List<Operator>();
		}

		/// <summary>
		/// The argument is kept by reference as the template, not cloned.
		/// </summary>
		public OperatorSelector(Operator op)
		{
			SelectedOperators = new System.Collections.Generic.List<Operator>();
			searchOperator = op;
		}

		/// <summary>
		/// Typical pattern: `is` also accepts a search operator whose type derives from
		/// SetLineJoin, and the visited operator is added unchanged.
		/// </summary>
		public void Visit(SetLineJoin j)
		{
			if (searchOperator is SetLineJoin)
			{
				Selected.Add(j);
			}
		}

		public void Visit(EX EX)
		{
			if (searchOperator is EX)
			{
				Selected.Add(EX);
			}
		}

		/// <summary>
		/// Uses exact GetType comparisons rather than `is`, so a search operator of a type derived
		/// from BlockTextOperator or ET does not select ET. The null check comes first because
		/// GetType on null would throw.
		/// </summary>
		public void Visit(ET ET)
		{
			if (searchOperator == null || (searchOperator.GetType() != typeof(BlockTextOperator) && searchOperator.GetType() != typeof(ET)))
			{
				return;
			}
			Selected.Add(ET);
		}

		public void Visit(EMC EMC)
		{
			if (searchOperator is EMC)
			{
				Selected.Add(EMC);
			}
		}

		public void Visit(EI EI)
		{
			if (searchOperator is EI)
			{
				Selected.Add(EI);
			}
		}

		public void Visit(DP DP)
		{
			if (searchOperator is DP)
			{
				Selected.Add(DP);
			}
		}

		/// <summary>
		/// Matches in two stages: the search operator must be a Do, and then its Name acts as a
		/// filter. For example, a search Do with Name null selects every Do, while one named "X"
		/// selects only Do operators whose Name is also "X".
		/// </summary>
		public void Visit(Do Do)
		{
			if (!(searchOperator is Do))
			{
				return;
			}
			// The `is Do` test above guarantees the `as` casts here are non-null. The names are
			// compared as strings, which is case-sensitive.
			if ((searchOperator as Do).Name != null && (searchOperator as Do).Name != Do.Name)
			{
				return;
			}
			Selected.Add(Do);
		}

		public void Visit(SetCharWidthBoundingBox d1)
		{
			if (searchOperator is SetCharWidthBoundingBox)
			{
				Selected.Add(d1);
			}
		}

		public void Visit(SetCharWidth d0)
		{
			if (searchOperator is SetCharWidth)
			{
				Selected.Add(d0);
			}
		}

		public void Visit(SetDash d)
		{
			if (searchOperator is SetDash)
			{
				Selected.Add(d);
			}
		}

		public void Visit(SetColorSpaceStroke CS)
		{
			if (searchOperator is SetColorSpaceStroke)
			{
				Selected.Add(CS);
			}
		}

		public void Visit(SetColorSpace cs)
		{
			if (searchOperator is SetColorSpace)
			{
				Selected.Add(cs);
			}
		}

		public void Visit(ConcatenateMatrix cm)
		{
			if (searchOperator is ConcatenateMatrix)
			{
				Selected.Add(cm);
			}
		}

		public void Visit(CurveTo c)
		{
			if (searchOperator is CurveTo)
			{
				Selected.Add(c);
			}
		}

		public void Visit(BX BX)
		{
			if (searchOperator is BX)
			{
				Selected.Add(BX);
			}
		}

		/// <summary>
		/// Mirrors the ET case: a BlockTextOperator search selects both BT and ET, so a block's
		/// start and end markers are collected together.
		/// </summary>
		public void Visit(BT BT)
		{
			if (searchOperator == null || (searchOperator.GetType() != typeof(BlockTextOperator) && searchOperator.GetType() != typeof(BT)))
			{
				return;
			}
			Selected.Add(BT);
		}

		public void Visit(BMC BMC)
		{
			if (searchOperator is BMC)
			{
				Selected.Add(BMC);
			}
		}

		public void Visit(BI BI)
		{
			if (searchOperator is BI)
			{
				Selected.Add(BI);
			}
		}

		public void Visit(BDC BDC)
		{
			if (searchOperator is BDC)
			{
				Selected.Add(BDC);
			}
		}

		public void Visit(FillStroke B)
		{
			if (searchOperator is FillStroke)
			{
				Selected.Add(B);
			}
		}

		public void Visit(ClosePathFillStroke b)
		{
			if (searchOperator is ClosePathFillStroke)
			{
				Selected.Add(b);
			}
		}

		public void Visit(EOFillStroke B_)
		{
			if (searchOperator is EOFillStroke)
			{
				Selected.Add(B_);
			}
		}

		public void Visit(ClosePathEOFillStroke b_)
		{
			if (searchOperator is ClosePathEOFillStroke)
			{
				Selected.Add(b_);
			}
		}

		/// <summary>
		/// Selected either by its own type or when Operator.IsTextShowOperator accepts the search
		/// operator. This lets one text-show search gather ', ", Tj and TJ alike.
		/// </summary>
		public void Visit(MoveToNextLineShowText a)
		{
			if (!(searchOperator is MoveToNextLineShowText) && !Operator.IsTextShowOperator(searchOperator))
			{
				return;
			}
			Selected.Add(a);
		}

		public void Visit(SetSpacingMoveToNextLineShowText __)
		{
			if (!(searchOperator is SetSpacingMoveToNextLineShowText) && !Operator.IsTextShowOperator(searchOperator))
			{
				return;
			}
			Selected.Add(__);
		}

		public void Visit(EOFill f_)
		{
			if (searchOperator is EOFill)
			{
				Selected.Add(f_);
			}
		}

		public void Visit(Fill f)
		{
			if (searchOperator is Fill)
			{
				Selected.Add(f);
			}
		}

		public void Visit(ObsoleteFill F)
		{
			if (searchOperator is ObsoleteFill)
			{
				Selected.Add(F);
			}
		}

		public void Visit(SetGray g)
		{
			if (searchOperator is SetGray)
			{
				Selected.Add(g);
			}
		}

		public void Visit(SetGrayStroke G)
		{
			if (searchOperator is SetGrayStroke)
			{
				Selected.Add(G);
			}
		}

		public void Visit(GS gs)
		{
			if (searchOperator is GS)
			{
				Selected.Add(gs);
			}
		}

		public void Visit(ClosePath h)
		{
			if (searchOperator is ClosePath)
			{
				Selected.Add(h);
			}
		}

		public void Visit(SetFlat i)
		{
			if (searchOperator is SetFlat)
			{
				Selected.Add(i);
			}
		}

		public void Visit(ID ID)
		{
			if (searchOperator is ID)
			{
				Selected.Add(ID);
			}
		}

		public void Visit(SetLineCap J)
		{
			if (searchOperator is SetLineCap)
			{
				Selected.Add(J);
			}
		}

		public void Visit(SetCMYKColor k)
		{
			if (searchOperator is SetCMYKColor)
			{
				Selected.Add(k);
			}
		}

		public void Visit(SetCMYKColorStroke K)
		{
			if (searchOperator is SetCMYKColorStroke)
			{
				Selected.Add(K);
			}
		}

		public void Visit(LineTo l)
		{
			if (searchOperator is LineTo)
			{
				Selected.Add(l);
			}
		}

		public void Visit(MoveTo m)
		{
			if (searchOperator is MoveTo)
			{
				Selected.Add(m);
			}
		}

		public void Visit(SetMiterLimit M)
		{
			if (searchOperator is SetMiterLimit)
			{
				Selected.Add(M);
			}
		}

		public void Visit(MP MP)
		{
			if (searchOperator is MP)
			{
				Selected.Add(MP);
			}
		}

		public void Visit(EndPath n)
		{
			if (searchOperator is EndPath)
			{
				Selected.Add(n);
			}
		}

		public void Visit(GSave q)
		{
			if (searchOperator is GSave)
			{
				Selected.Add(q);
			}
		}

		public void Visit(GRestore Q)
		{
			if (searchOperator is GRestore)
			{
				Selected.Add(Q);
			}
		}

		public void Visit(Re re)
		{
			if (searchOperator is Re)
			{
				Selected.Add(re);
			}
		}

		public void Visit(SetRGBColor rg)
		{
			if (searchOperator is SetRGBColor)
			{
				Selected.Add(rg);
			}
		}

		public void Visit(SetRGBColorStroke RG)
		{
			if (searchOperator is SetRGBColorStroke)
			{
				Selected.Add(RG);
			}
		}

		public void Visit(SetColorRenderingIntent ri)
		{
			if (searchOperator is SetColorRenderingIntent)
			{
				Selected.Add(ri);
			}
		}

		public void Visit(ClosePathStroke s)
		{
			if (searchOperator is ClosePathStroke)
			{
				Selected.Add(s);
			}
		}

		public void Visit(Stroke S)
		{
			if (searchOperator is Stroke)
			{
				Selected.Add(S);
			}
		}

		public void Visit(SetColor sc)
		{
			if (searchOperator is SetColor)
			{
				Selected.Add(sc);
			}
		}

		public void Visit(SetColorStroke SC)
		{
			if (searchOperator is SetColorStroke)
			{
				Selected.Add(SC);
			}
		}

		public void Visit(SetAdvancedColor scn)
		{
			if (searchOperator is SetAdvancedColor)
			{
				Selected.Add(scn);
			}
		}

		public void Visit(SetAdvancedColorStroke SCN)
		{
			if (searchOperator is SetAdvancedColorStroke)
			{
				Selected.Add(SCN);
			}
		}

		public void Visit(ShFill sh)
		{
			if (searchOperator is ShFill)
			{
				Selected.Add(sh);
			}
		}

		/// <summary>
		/// A search operator that is any TextOperator selects this one, not only a MoveToNextLine
		/// search.
		/// </summary>
		public void Visit(MoveToNextLine T_)
		{
			if (!(searchOperator is TextOperator) && !(searchOperator is MoveToNextLine))
			{
				return;
			}
			Selected.Add(T_);
		}

		/// <summary>
		/// A TextStateOperator search selects every text-state setter (Tc, Tf, TL, Tr, Ts, Tw, Tz).
		/// A specific SetCharacterSpacing search selects only this kind.
		/// </summary>
		public void Visit(SetCharacterSpacing Tc)
		{
			if (!(searchOperator is TextStateOperator) && !(searchOperator is SetCharacterSpacing))
			{
				return;
			}
			Selected.Add(Tc);
		}

		/// <summary>
		/// A TextPlaceOperator search selects every positioning operator handled here (Td, TD, Tm),
		/// while a MoveTextPosition search narrows it to Td.
		/// </summary>
		public void Visit(MoveTextPosition Td)
		{
			if (!(searchOperator is TextPlaceOperator) && !(searchOperator is MoveTextPosition))
			{
				return;
			}
			Selected.Add(Td);
		}

		public void Visit(MoveTextPositionSetLeading TD)
		{
			if (!(searchOperator is TextPlaceOperator) && !(searchOperator is MoveTextPositionSetLeading))
			{
				return;
			}
			Selected.Add(TD);
		}

		public void Visit(SelectFont Tf)
		{
			if (!(searchOperator is TextStateOperator) && !(searchOperator is SelectFont))
			{
				return;
			}
			Selected.Add(Tf);
		}

		public void Visit(ShowText Tj)
		{
			if (!(searchOperator is ShowText) && !Operator.IsTextShowOperator(searchOperator))
			{
				return;
			}
			Selected.Add(Tj);
		}

		public void Visit(SetGlyphsPositionShowText TJ)
		{
			if (!(searchOperator is SetGlyphsPositionShowText) && !Operator.IsTextShowOperator(searchOperator))
			{
				return;
			}
			Selected.Add(TJ);
		}

		public void Visit(SetTextLeading TL)
		{
			if (!(searchOperator is TextStateOperator) && !(searchOperator is SetTextLeading))
			{
				return;
			}
			Selected.Add(TL);
		}

		public void Visit(SetTextMatrix Tm)
		{
			if (!(searchOperator is TextPlaceOperator) && !(searchOperator is SetTextMatrix))
			{
				return;
			}
			Selected.Add(Tm);
		}

		public void Visit(SetTextRenderingMode Tr)
		{
			if (!(searchOperator is TextStateOperator) && !(searchOperator is SetTextRenderingMode))
			{
				return;
			}
			Selected.Add(Tr);
		}

		public void Visit(SetTextRise Ts)
		{
			if (!(searchOperator is TextStateOperator) && !(searchOperator is SetTextRise))
			{
				return;
			}
			Selected.Add(Ts);
		}

		public void Visit(SetWordSpacing Tw)
		{
			if (!(searchOperator is TextStateOperator) && !(searchOperator is SetWordSpacing))
			{
				return;
			}
			Selected.Add(Tw);
		}

		public void Visit(SetHorizontalTextScaling Tz)
		{
			if (!(searchOperator is TextStateOperator) && !(searchOperator is SetHorizontalTextScaling))
			{
				return;
			}
			Selected.Add(Tz);
		}

		/// <summary>
		/// From here on, each overload goes back to a plain type match, with no category fallback.
		/// </summary>
		public void Visit(CurveTo1 v)
		{
			if (searchOperator is CurveTo1)
			{
				Selected.Add(v);
			}
		}

		public void Visit(EOClip W_)
		{
			if (searchOperator is EOClip)
			{
				Selected.Add(W_);
			}
		}

		public void Visit(SetLineWidth w)
		{
			if (searchOperator is SetLineWidth)
			{
				Selected.Add(w);
			}
		}

		public void Visit(Clip W)
		{
			if (searchOperator is Clip)
			{
				Selected.Add(W);
			}
		}

		public void Visit(CurveTo2 y)
		{
			if (searchOperator is CurveTo2)
			{
				Selected.Add(y);
			}
		}

		/// <summary>
		/// Overload resolution picks this one only when the argument's static type is TextOperator.
		/// A search operator of any TextOperator type then selects it.
		/// </summary>
		public void Visit(TextOperator textOperator)
		{
			if (searchOperator is TextOperator)
			{
				Selected.Add(textOperator);
			}
		}
	}
}
