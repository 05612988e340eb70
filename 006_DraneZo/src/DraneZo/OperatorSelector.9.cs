/*
 * Collects, from the operators it is shown, the ones that match a single pattern operator given
 * when it is built. A caller dispatches each operator to the matching Visit overload through
 * IOperatorSelector, then reads Selected. Each overload checks the pattern's runtime type and, on
 * a match, appends the visited operator (not the pattern) to one shared list, so the list keeps
 * the order of the visits. Most overloads accept only the pattern's own kind. Some also accept a
 * whole group: text-state, text-placement or text-showing operators, a block-text pattern for both
 * text-object delimiters, and an optional name filter for Do.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Backing store for Selected. It is created empty by both constructors and only ever
        /// appended to here. A selector reused across several passes keeps earlier matches, and an
        /// operator visited twice is added twice.
        /// </summary>
        internal List<Operator> SelectedOperators;
        /// <summary>
        /// The pattern every overload tests against. It is assigned only by the second constructor
        /// and never changed afterwards.
        /// </summary>
        private Operator op;

        /// <summary>
        /// Leaves the pattern null. Every "is" test is false for null, so the overloads that rely
        /// only on "is" select nothing. The exact-type overloads for the text-object delimiters
        /// guard against null explicitly.
        /// </summary>
        public OperatorSelector()
        {
            SelectedOperators = new List<Operator>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OperatorSelector(Operator op)
        {
            // The list is created before the pattern is stored. Selected is never null, even if no
            // Visit call ever happens.
            SelectedOperators = new List<Operator>();
            this.op = op;
        }

        /// <summary>
        /// Hands out the same list object the Visit methods append to, not a snapshot. Items a
        /// caller adds or removes through it change what later reads see.
        /// </summary>
        public IList<Operator> Selected
        {
            get { return SelectedOperators; }
        }        

        public void Visit(DraneZo.Operators.SetLineJoin j)
        {
            // The "is" test also succeeds when the pattern's type derives from SetLineJoin. Most
            // overloads below use this same shape: pattern kind equals visited kind, then append.
            if (this.op is DraneZo.Operators.SetLineJoin)
            {
                Selected.Add(j);
            }

        }

        public void Visit(DraneZo.Operators.EX EX)
        {
            if (this.op is DraneZo.Operators.EX)
            {
                Selected.Add(EX);
            }

        }

        public void Visit(DraneZo.Operators.ET ET)
        {
            // Exact GetType comparisons, so types derived from BlockTextOperator or ET do not
            // match here, unlike the "is" tests elsewhere. The null check comes first because
            // GetType on a null pattern would throw. A BlockTextOperator pattern selects both this
            // end-text overload and the begin-text one.
            if (this.op != null && (this.op.GetType() == typeof(DraneZo.Operators.BlockTextOperator) || this.op.GetType() == typeof(DraneZo.Operators.ET)))
            {
                Selected.Add(ET);
            }

        }

        public void Visit(DraneZo.Operators.EMC EMC)
        {
            if (this.op is DraneZo.Operators.EMC)
            {
                Selected.Add(EMC);
            }

        }

        public void Visit(DraneZo.Operators.EI EI)
        {
            if (this.op is DraneZo.Operators.EI)
            {
                Selected.Add(EI);
            }

        }

        public void Visit(DraneZo.Operators.DP DP)
        {
            if (this.op is DraneZo.Operators.DP)
            {
                Selected.Add(DP);
            }

        }

        public void Visit(DraneZo.Operators.Do Do)
        {
            if (this.op is DraneZo.Operators.Do)
            {
                // Adds a name filter on top of the type test. A pattern whose Name is null or
                // empty accepts every Do. Otherwise the visited Do must have an equal Name under
                // ordinal string equality, so a pattern named "Im1" keeps a visited "Im1" but
                // skips "im1" and "Im2".
                if (string.IsNullOrEmpty((this.op as DraneZo.Operators.Do).Name) || (this.op as DraneZo.Operators.Do).Name == Do.Name)
                {
                    Selected.Add(Do);
                }
            }

        }

        public void Visit(DraneZo.Operators.SetCharWidthBoundingBox d1)
        {
            // The two character-width overloads each test only their own type, so a pattern of one
            // kind does not pick up the other unless the types are related by inheritance.
            if (this.op is DraneZo.Operators.SetCharWidthBoundingBox)
            {
                Selected.Add(d1);
            }

        }

        public void Visit(DraneZo.Operators.SetCharWidth d0)
        {
            if (this.op is DraneZo.Operators.SetCharWidth)
            {
                Selected.Add(d0);
            }

        }

        public void Visit(DraneZo.Operators.SetDash d)
        {
            if (this.op is DraneZo.Operators.SetDash)
            {
                Selected.Add(d);
            }

        }

        public void Visit(DraneZo.Operators.SetColorSpaceStroke CS)
        {
            // Stroke and non-stroke color-space operators are separate types with separate checks.
            // The same split holds for the gray, CMYK, RGB, color and advanced-color pairs further
            // down.
            if (this.op is DraneZo.Operators.SetColorSpaceStroke)
            {
                Selected.Add(CS);
            }

        }

        public void Visit(DraneZo.Operators.SetColorSpace cs)
        {
            if (this.op is DraneZo.Operators.SetColorSpace)
            {
                Selected.Add(cs);
            }

        }

        public void Visit(DraneZo.Operators.ConcatenateMatrix cm)
        {
            if (this.op is DraneZo.Operators.ConcatenateMatrix)
            {
                Selected.Add(cm);
            }

        }

        public void Visit(DraneZo.Operators.CurveTo c)
        {
            // CurveTo, CurveTo1 and CurveTo2 each have their own overload testing their own type.
            if (this.op is DraneZo.Operators.CurveTo)
            {
                Selected.Add(c);
            }

        }

        public void Visit(DraneZo.Operators.BX BX)
        {
            if (this.op is DraneZo.Operators.BX)
            {
                Selected.Add(BX);
            }

        }

        public void Visit(DraneZo.Operators.BT BT)
        {
            // Mirrors the end-text overload: exact type match, explicit null guard, and
            // BlockTextOperator accepted as a pattern meaning either delimiter.
            if (this.op != null && (this.op.GetType() == typeof(DraneZo.Operators.BlockTextOperator) || this.op.GetType() == typeof(DraneZo.Operators.BT)))
            {
                Selected.Add(BT);
            }

        }

        public void Visit(DraneZo.Operators.BMC BMC)
        {
            if (this.op is DraneZo.Operators.BMC)
            {
                Selected.Add(BMC);
            }

        }

        public void Visit(DraneZo.Operators.BI BI)
        {
            if (this.op is DraneZo.Operators.BI)
            {
                Selected.Add(BI);
            }

        }

        public void Visit(DraneZo.Operators.BDC BDC)
        {
            if (this.op is DraneZo.Operators.BDC)
            {
                Selected.Add(BDC);
            }

        }

        public void Visit(DraneZo.Operators.FillStroke B)
        {
            // The four combined fill-and-stroke variants (with or without closing the path,
            // nonzero or even-odd) are each matched only by their own pattern type.
            if (this.op is DraneZo.Operators.FillStroke)
            {
                Selected.Add(B);
            }

        }

        public void Visit(DraneZo.Operators.ClosePathFillStroke b)
        {
            if (this.op is DraneZo.Operators.ClosePathFillStroke)
            {
                Selected.Add(b);
            }

        }

        public void Visit(DraneZo.Operators.EOFillStroke B_)
        {
            if (this.op is DraneZo.Operators.EOFillStroke)
            {
                Selected.Add(B_);
            }

        }

        public void Visit(DraneZo.Operators.ClosePathEOFillStroke b_)
        {
            if (this.op is DraneZo.Operators.ClosePathEOFillStroke)
            {
                Selected.Add(b_);
            }

        }

        public void Visit(DraneZo.Operators.MoveToNextLineShowText a)
        {
            // Besides a pattern of the same type, the visited operator is also accepted whenever
            // Operator.IsTextShowOperator returns true for the pattern. The show-text,
            // glyph-position show-text and spacing show-text overloads make the same call. A
            // single pattern that the helper classifies that way can therefore gather all four
            // text-showing kinds in one pass.
            if ((this.op is DraneZo.Operators.MoveToNextLineShowText) || Operator.IsTextShowOperator(this.op))
            {
                Selected.Add(a);
            }

        }

        public void Visit(DraneZo.Operators.SetSpacingMoveToNextLineShowText __)
        {
            // Same two-way test as the overload above: own type, or a pattern classed by
            // Operator.IsTextShowOperator.
            if ((this.op is DraneZo.Operators.SetSpacingMoveToNextLineShowText) || Operator.IsTextShowOperator(this.op))
            {
                Selected.Add(__);
            }

        }

        public void Visit(DraneZo.Operators.EOFill f_)
        {
            // EOFill, Fill and ObsoleteFill are checked independently. A Fill pattern does not
            // select the even-odd or obsolete variants unless their types derive from Fill.
            if (this.op is DraneZo.Operators.EOFill)
            {
                Selected.Add(f_);
            }

        }

        public void Visit(DraneZo.Operators.Fill f)
        {
            if (this.op is DraneZo.Operators.Fill)
            {
                Selected.Add(f);
            }

        }

        public void Visit(DraneZo.Operators.ObsoleteFill F)
        {
            if (this.op is DraneZo.Operators.ObsoleteFill)
            {
                Selected.Add(F);
            }

        }

        public void Visit(DraneZo.Operators.SetGray g)
        {
            if (this.op is DraneZo.Operators.SetGray)
            {
                Selected.Add(g);
            }

        }

        public void Visit(DraneZo.Operators.SetGrayStroke G)
        {
            if (this.op is DraneZo.Operators.SetGrayStroke)
            {
                Selected.Add(G);
            }

        }

        public void Visit(DraneZo.Operators.GS gs)
        {
            if (this.op is DraneZo.Operators.GS)
            {
                Selected.Add(gs);
            }

        }

        public void Visit(DraneZo.Operators.ClosePath h)
        {
            // ClosePath is matched on its own. Operators that close and also paint the path have
            // their own overloads and types.
            if (this.op is DraneZo.Operators.ClosePath)
            {
                Selected.Add(h);
            }

        }

        public void Visit(DraneZo.Operators.SetFlat i)
        {
            if (this.op is DraneZo.Operators.SetFlat)
            {
                Selected.Add(i);
            }

        }

        public void Visit(DraneZo.Operators.ID ID)
        {
            // Inline-image begin, data and end each have their own overload, so selecting a whole
            // inline image takes three patterns or three passes.
            if (this.op is DraneZo.Operators.ID)
            {
                Selected.Add(ID);
            }

        }

        public void Visit(DraneZo.Operators.SetLineCap J)
        {
            if (this.op is DraneZo.Operators.SetLineCap)
            {
                Selected.Add(J);
            }

        }

        public void Visit(DraneZo.Operators.SetCMYKColor k)
        {
            if (this.op is DraneZo.Operators.SetCMYKColor)
            {
                Selected.Add(k);
            }

        }

        public void Visit(DraneZo.Operators.SetCMYKColorStroke K)
        {
            if (this.op is DraneZo.Operators.SetCMYKColorStroke)
            {
                Selected.Add(K);
            }

        }

        public void Visit(DraneZo.Operators.LineTo l)
        {
            if (this.op is DraneZo.Operators.LineTo)
            {
                Selected.Add(l);
            }

        }

        public void Visit(DraneZo.Operators.MoveTo m)
        {
            if (this.op is DraneZo.Operators.MoveTo)
            {
                Selected.Add(m);
            }

        }

        public void Visit(DraneZo.Operators.SetMiterLimit M)
        {
            if (this.op is DraneZo.Operators.SetMiterLimit)
            {
                Selected.Add(M);
            }

        }

        public void Visit(DraneZo.Operators.MP MP)
        {
            if (this.op is DraneZo.Operators.MP)
            {
                Selected.Add(MP);
            }

        }

        public void Visit(DraneZo.Operators.EndPath n)
        {
            if (this.op is DraneZo.Operators.EndPath)
            {
                Selected.Add(n);
            }

        }

        public void Visit(DraneZo.Operators.GSave q)
        {
            // Save and restore of graphics state are matched separately. Pairing a save with its
            // restore is left to whoever reads the list.
            if (this.op is DraneZo.Operators.GSave)
            {
                Selected.Add(q);
            }

        }

        public void Visit(DraneZo.Operators.GRestore Q)
        {
            if (this.op is DraneZo.Operators.GRestore)
            {
                Selected.Add(Q);
            }

        }

        public void Visit(DraneZo.Operators.Re re)
        {
            // Rectangle operators match only a Re pattern. The path-building overloads such as
            // MoveTo and LineTo follow the same single-type rule.
            if (this.op is DraneZo.Operators.Re)
            {
                Selected.Add(re);
            }

        }

        public void Visit(DraneZo.Operators.SetRGBColor rg)
        {
            if (this.op is DraneZo.Operators.SetRGBColor)
            {
                Selected.Add(rg);
            }

        }

        public void Visit(DraneZo.Operators.SetRGBColorStroke RG)
        {
            if (this.op is DraneZo.Operators.SetRGBColorStroke)
            {
                Selected.Add(RG);
            }

        }

        public void Visit(DraneZo.Operators.SetColorRenderingIntent ri)
        {
            if (this.op is DraneZo.Operators.SetColorRenderingIntent)
            {
                Selected.Add(ri);
            }

        }

        public void Visit(DraneZo.Operators.ClosePathStroke s)
        {
            if (this.op is DraneZo.Operators.ClosePathStroke)
            {
                Selected.Add(s);
            }

        }

        public void Visit(DraneZo.Operators.Stroke S)
        {
            if (this.op is DraneZo.Operators.Stroke)
            {
                Selected.Add(S);
            }

        }

        public void Visit(DraneZo.Operators.SetColor sc)
        {
            // The plain and advanced color setters are distinct types. A SetColor pattern does not
            // by itself select SetAdvancedColor operators.
            if (this.op is DraneZo.Operators.SetColor)
            {
                Selected.Add(sc);
            }

        }

        public void Visit(DraneZo.Operators.SetColorStroke SC)
        {
            if (this.op is DraneZo.Operators.SetColorStroke)
            {
                Selected.Add(SC);
            }

        }

        public void Visit(DraneZo.Operators.SetAdvancedColor scn)
        {
            if (this.op is DraneZo.Operators.SetAdvancedColor)
            {
                Selected.Add(scn);
            }

        }

        public void Visit(DraneZo.Operators.SetAdvancedColorStroke SCN)
        {
            if (this.op is DraneZo.Operators.SetAdvancedColorStroke)
            {
                Selected.Add(SCN);
            }

        }

        public void Visit(DraneZo.Operators.ShFill sh)
        {
            if (this.op is DraneZo.Operators.ShFill)
            {
                Selected.Add(sh);
            }

        }

        public void Visit(DraneZo.Operators.MoveToNextLine T_)
        {
            // Uses the broad TextOperator type as the group test, not TextPlaceOperator as the Td,
            // TD and Tm overloads do. Any pattern that is a TextOperator, or derives from it,
            // selects this operator.
            if ((this.op is DraneZo.Operators.TextOperator) || (this.op is DraneZo.Operators.MoveToNextLine))
            {
                Selected.Add(T_);
            }

        }

        public void Visit(DraneZo.Operators.SetCharacterSpacing Tc)
        {
            // The TextStateOperator group test is shared by the character-spacing, font, leading,
            // rendering-mode, rise, word-spacing and horizontal-scaling overloads. One
            // TextStateOperator pattern collects all seven kinds, while a specific pattern such as
            // SetCharacterSpacing collects only its own kind.
            if ((this.op is DraneZo.Operators.TextStateOperator) || (this.op is DraneZo.Operators.SetCharacterSpacing))
            {
                Selected.Add(Tc);
            }

        }

        public void Visit(DraneZo.Operators.MoveTextPosition Td)
        {
            // The TextPlaceOperator group test is shared with the TD and Tm overloads, so a
            // TextPlaceOperator pattern collects all three kinds of position change.
            if ((this.op is DraneZo.Operators.TextPlaceOperator) || (this.op is DraneZo.Operators.MoveTextPosition))
            {
                Selected.Add(Td);
            }

        }

        public void Visit(DraneZo.Operators.MoveTextPositionSetLeading TD)
        {
            if ((this.op is DraneZo.Operators.TextPlaceOperator) || (this.op is DraneZo.Operators.MoveTextPositionSetLeading))
            {
                Selected.Add(TD);
            }

        }

        public void Visit(DraneZo.Operators.SelectFont Tf)
        {
            // Font selection joins the text-state group above. A TextStateOperator pattern
            // therefore returns font changes along with spacing and scaling changes.
            if ((this.op is DraneZo.Operators.TextStateOperator) || (this.op is DraneZo.Operators.SelectFont))
            {
                Selected.Add(Tf);
            }

        }

        public void Visit(DraneZo.Operators.ShowText Tj)
        {
            // Same rule as the other text-showing overloads: own type, or a pattern for which
            // Operator.IsTextShowOperator is true.
            if ((this.op is DraneZo.Operators.ShowText) || Operator.IsTextShowOperator(this.op))
            {
                Selected.Add(Tj);
            }

        }

        public void Visit(DraneZo.Operators.SetGlyphsPositionShowText TJ)
        {
            if ((this.op is DraneZo.Operators.SetGlyphsPositionShowText) || Operator.IsTextShowOperator(this.op))
            {
                Selected.Add(TJ);
            }

        }

        public void Visit(DraneZo.Operators.SetTextLeading TL)
        {
            // Leading is grouped with text-state operators here, even though
            // MoveTextPositionSetLeading also sets leading and is grouped with text-placement
            // operators.
            if ((this.op is DraneZo.Operators.TextStateOperator) || (this.op is DraneZo.Operators.SetTextLeading))
            {
                Selected.Add(TL);
            }

        }

        public void Visit(DraneZo.Operators.SetTextMatrix Tm)
        {
            // The text-matrix setter belongs to the text-placement group, alongside the two
            // move-text-position overloads.
            if ((this.op is DraneZo.Operators.TextPlaceOperator) || (this.op is DraneZo.Operators.SetTextMatrix))
            {
                Selected.Add(Tm);
            }

        }

        public void Visit(DraneZo.Operators.SetTextRenderingMode Tr)
        {
            if ((this.op is DraneZo.Operators.TextStateOperator) || (this.op is DraneZo.Operators.SetTextRenderingMode))
            {
                Selected.Add(Tr);
            }

        }

        public void Visit(DraneZo.Operators.SetTextRise Ts)
        {
            // Text rise follows the same text-state group rule as character spacing.
            if ((this.op is DraneZo.Operators.TextStateOperator) || (this.op is DraneZo.Operators.SetTextRise))
            {
                Selected.Add(Ts);
            }

        }

        public void Visit(DraneZo.Operators.SetWordSpacing Tw)
        {
            if ((this.op is DraneZo.Operators.TextStateOperator) || (this.op is DraneZo.Operators.SetWordSpacing))
            {
                Selected.Add(Tw);
            }

        }

        public void Visit(DraneZo.Operators.SetHorizontalTextScaling Tz)
        {
            if ((this.op is DraneZo.Operators.TextStateOperator) || (this.op is DraneZo.Operators.SetHorizontalTextScaling))
            {
                Selected.Add(Tz);
            }

        }

        public void Visit(DraneZo.Operators.CurveTo1 v)
        {
            if (this.op is DraneZo.Operators.CurveTo1)
            {
                Selected.Add(v);
            }

        }

        public void Visit(DraneZo.Operators.EOClip W_)
        {
            // Even-odd and nonzero clipping are distinct types, each matched only by its own
            // pattern type.
            if (this.op is DraneZo.Operators.EOClip)
            {
                Selected.Add(W_);
            }

        }

        public void Visit(DraneZo.Operators.SetLineWidth w)
        {
            // Line width is a single-type match like the other graphics-state setters: line cap,
            // line join, dash, miter limit and flatness.
            if (this.op is DraneZo.Operators.SetLineWidth)
            {
                Selected.Add(w);
            }

        }

        public void Visit(DraneZo.Operators.Clip W)
        {
            if (this.op is DraneZo.Operators.Clip)
            {
                Selected.Add(W);
            }

        }

        public void Visit(DraneZo.Operators.CurveTo2 y)
        {
            if (this.op is DraneZo.Operators.CurveTo2)
            {
                Selected.Add(y);
            }

        }

        public void Visit(DraneZo.Operators.TextOperator textOperator)
        {
            // Handles operators that reach the visitor typed only as TextOperator. They are added
            // when the pattern is a TextOperator or derives from it, so this overload selects on
            // the group and not on the operator's exact kind.
            if (this.op is DraneZo.Operators.TextOperator)
            {
                Selected.Add(textOperator);
            }

        }
    }
}
