/*
 * Collects, from a stream of visited content operators, those that match a template operator given
 * at construction. Each Visit overload receives one concrete operator type. It appends that
 * operator to the shared matches list when the template is of that type, or of a broader group the
 * overload also accepts: text-state, text-placement, text-block or text-show. Results accumulate
 * in call order across every Visit call and are read through Selected, which returns the same
 * list. Do operators are also filtered by name when the template carries one.
 */
namespace DraneZo
{
    /// <summary>
    /// This class represents the default operator selector that select operators by type or comparison.
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Holds every operator accepted so far, in the order the Visit calls arrived. Nothing in
        /// this class clears it, so reusing one selector on several streams merges their results.
        /// Being internal, it can also be read or changed elsewhere in the assembly.
        /// </summary>
        internal System.Collections.Generic.List<Operator> matches;
        /// <summary>
        /// The operator whose type, and for Do also its name, decides what each overload accepts.
        /// It stays null after the parameterless constructor, and an is test on null is false, so
        /// the plain type checks then accept nothing.
        /// </summary>
        private Operator _template;

        public OperatorSelector()
        {
            // Starts empty, so Selected never returns null even before any Visit call.
            matches = new System.Collections.Generic.List<Operator>();
        }

        /// <summary>
        /// Create a instance of the selector with the specified operator.
        /// </summary>
        /// <param name="op">The operator to find.</param>
        public OperatorSelector(Operator op)
        {
            // The list is created here as well, so both constructors leave the selector ready to
            // visit.
            matches = new System.Collections.Generic.List<Operator>();
            _template = op;
        }

        /// <summary>
        /// Gets the collection of operators.
        /// </summary>
        public System.Collections.Generic.IList<DraneZo.Operator> Selected
        {
            // Returns the matches list itself, so adding or removing through Selected changes the
            // selector's own results.
            get { return matches; }
        }

        #region IOperatorSelector Members

        /// <inheritdoc />
        public void Visit(Operators.SetLineJoin j)
        {
            // The is test passes when the template is this exact type or a type derived from it. A
            // null template simply fails the test, which is why these overloads need no null
            // check.
            if (_template is DraneZo.Operators.SetLineJoin)
                Selected.Add(j);
        }

        /// <inheritdoc />
        public void Visit(Operators.EX EX)
        {
            // As in every overload except the Do one, only the template's type is compared; any
            // operands the template carries play no part in the match.
            if (_template is DraneZo.Operators.EX)
                Selected.Add(EX);
        }

        /// <inheritdoc />
        public void Visit(Operators.ET ET)
        {
            // Unlike most overloads, this compares exact runtime types, so a template whose type
            // merely derives from BlockTextOperator or ET does not match. The null check is
            // required because calling GetType on a null template would throw. A BlockTextOperator
            // template therefore collects ET here and BT in the BT overload.
            if (_template != null && (_template.GetType() == typeof(DraneZo.Operators.BlockTextOperator) || _template.GetType() == typeof(DraneZo.Operators.ET)))
                Selected.Add(ET);
        }

        /// <inheritdoc />
        public void Visit(Operators.EMC EMC)
        {
            if (_template is DraneZo.Operators.EMC)
                Selected.Add(EMC);
        }

        /// <inheritdoc />
        public void Visit(Operators.EI EI)
        {
            if (_template is DraneZo.Operators.EI)
                Selected.Add(EI);
        }

        /// <inheritdoc />
        public void Visit(Operators.DP DP)
        {
            if (_template is DraneZo.Operators.DP)
                Selected.Add(DP);
        }

        /// <inheritdoc />
        public void Visit(Operators.Do Do)
        {
            // A template of any other type rejects every Do; a Do template goes on to the name
            // filter below.
            if (_template is DraneZo.Operators.Do)
            {
                // An unnamed template, null or empty, acts as a wildcard for all Do operators,
                // while a named one keeps only equal names. Example: a template named "Im1"
                // accepts a Do named "Im1" and skips one named "Im2"; a template with Name ""
                // accepts both.
                if (string.IsNullOrEmpty((_template as DraneZo.Operators.Do).Name) ||
                    (_template as DraneZo.Operators.Do).Name == Do.Name)
                    Selected.Add(Do);
            }
        }

        /// <inheritdoc />
        public void Visit(Operators.SetCharWidthBoundingBox d1)
        {
            if (_template is DraneZo.Operators.SetCharWidthBoundingBox)
                Selected.Add(d1);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetCharWidth d0)
        {
            if (_template is DraneZo.Operators.SetCharWidth)
                Selected.Add(d0);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetDash d)
        {
            if (_template is DraneZo.Operators.SetDash)
                Selected.Add(d);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetColorSpaceStroke CS)
        {
            if (_template is DraneZo.Operators.SetColorSpaceStroke)
                Selected.Add(CS);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetColorSpace cs)
        {
            if (_template is DraneZo.Operators.SetColorSpace)
                Selected.Add(cs);
        }

        /// <inheritdoc />
        public void Visit(Operators.ConcatenateMatrix cm)
        {
            if (_template is DraneZo.Operators.ConcatenateMatrix)
                Selected.Add(cm);
        }

        /// <inheritdoc />
        public void Visit(Operators.CurveTo c)
        {
            if (_template is DraneZo.Operators.CurveTo)
                Selected.Add(c);
        }

        /// <inheritdoc />
        public void Visit(Operators.BX BX)
        {
            if (_template is DraneZo.Operators.BX)
                Selected.Add(BX);
        }

        /// <inheritdoc />
        public void Visit(Operators.BT BT)
        {
            // Uses the same exact-type rule and null guard as the ET overload, so one
            // BlockTextOperator template gathers both ends of each text block in visit order.
            if (_template != null && (_template.GetType() == typeof(DraneZo.Operators.BlockTextOperator) ||
                _template.GetType() == typeof(DraneZo.Operators.BT)))
                Selected.Add(BT);
        }

        /// <inheritdoc />
        public void Visit(Operators.BMC BMC)
        {
            if (_template is DraneZo.Operators.BMC)
                Selected.Add(BMC);
        }

        /// <inheritdoc />
        public void Visit(Operators.BI BI)
        {
            if (_template is DraneZo.Operators.BI)
                Selected.Add(BI);
        }

        /// <inheritdoc />
        public void Visit(Operators.BDC BDC)
        {
            if (_template is DraneZo.Operators.BDC)
                Selected.Add(BDC);
        }

        /// <inheritdoc />
        public void Visit(Operators.FillStroke B)
        {
            // Each path-painting variant tests only its own type. A FillStroke template does not
            // pull in ClosePathFillStroke or EOFillStroke through these checks unless those types
            // derive from FillStroke.
            if (_template is DraneZo.Operators.FillStroke)
                Selected.Add(B);
        }

        /// <inheritdoc />
        public void Visit(Operators.ClosePathFillStroke b)
        {
            if (_template is DraneZo.Operators.ClosePathFillStroke)
                Selected.Add(b);
        }

        /// <inheritdoc />
        public void Visit(Operators.EOFillStroke B_)
        {
            if (_template is DraneZo.Operators.EOFillStroke)
                Selected.Add(B_);
        }

        /// <inheritdoc />
        public void Visit(Operators.ClosePathEOFillStroke b_)
        {
            if (_template is DraneZo.Operators.ClosePathEOFillStroke)
                Selected.Add(b_);
        }

        /// <inheritdoc />
        public void Visit(Operators.MoveToNextLineShowText a)
        {
            // Also accepts the operator when Operator.IsTextShowOperator reports the template as a
            // text-show operator. The ShowText, SetGlyphsPositionShowText and
            // SetSpacingMoveToNextLineShowText overloads make the same test, so one such template
            // can gather all four showing operators.
            if (_template is DraneZo.Operators.MoveToNextLineShowText || Operator.IsTextShowOperator(_template))
                Selected.Add(a);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetSpacingMoveToNextLineShowText __)
        {
            // Same text-show group test as the MoveToNextLineShowText overload, added to the
            // exact-type check.
            if (_template is DraneZo.Operators.SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(_template))
                Selected.Add(__);
        }

        /// <inheritdoc />
        public void Visit(Operators.EOFill f_)
        {
            if (_template is DraneZo.Operators.EOFill)
                Selected.Add(f_);
        }

        /// <inheritdoc />
        public void Visit(Operators.Fill f)
        {
            if (_template is DraneZo.Operators.Fill)
                Selected.Add(f);
        }

        /// <inheritdoc />
        public void Visit(Operators.ObsoleteFill F)
        {
            if (_template is DraneZo.Operators.ObsoleteFill)
                Selected.Add(F);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetGray g)
        {
            if (_template is DraneZo.Operators.SetGray)
                Selected.Add(g);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetGrayStroke G)
        {
            if (_template is DraneZo.Operators.SetGrayStroke)
                Selected.Add(G);
        }

        /// <inheritdoc />
        public void Visit(Operators.GS gs)
        {
            // Matches on type alone, so a GS template collects every graphics-state call
            // regardless of which state it names.
            if (_template is DraneZo.Operators.GS)
                Selected.Add(gs);
        }

        /// <inheritdoc />
        public void Visit(Operators.ClosePath h)
        {
            if (_template is DraneZo.Operators.ClosePath)
                Selected.Add(h);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetFlat i)
        {
            if (_template is DraneZo.Operators.SetFlat)
                Selected.Add(i);
        }

        /// <inheritdoc />
        public void Visit(Operators.ID ID)
        {
            if (_template is DraneZo.Operators.ID)
                Selected.Add(ID);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetLineCap J)
        {
            if (_template is DraneZo.Operators.SetLineCap)
                Selected.Add(J);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetCMYKColor k)
        {
            if (_template is DraneZo.Operators.SetCMYKColor)
                Selected.Add(k);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetCMYKColorStroke K)
        {
            if (_template is DraneZo.Operators.SetCMYKColorStroke)
                Selected.Add(K);
        }

        /// <inheritdoc />
        public void Visit(Operators.LineTo l)
        {
            // A LineTo template collects every line segment visited, whatever its coordinates,
            // because operands are never compared.
            if (_template is DraneZo.Operators.LineTo)
                Selected.Add(l);
        }

        /// <inheritdoc />
        public void Visit(Operators.MoveTo m)
        {
            if (_template is DraneZo.Operators.MoveTo)
                Selected.Add(m);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetMiterLimit M)
        {
            if (_template is DraneZo.Operators.SetMiterLimit)
                Selected.Add(M);
        }

        /// <inheritdoc />
        public void Visit(Operators.MP MP)
        {
            if (_template is DraneZo.Operators.MP)
                Selected.Add(MP);
        }

        /// <inheritdoc />
        public void Visit(Operators.EndPath n)
        {
            if (_template is DraneZo.Operators.EndPath)
                Selected.Add(n);
        }

        /// <inheritdoc />
        public void Visit(Operators.GSave q)
        {
            // Save and restore are separate tests here. A single selector holds one template, so
            // it can collect both kinds only if one type derives from the other.
            if (_template is DraneZo.Operators.GSave)
                Selected.Add(q);
        }

        /// <inheritdoc />
        public void Visit(Operators.GRestore Q)
        {
            if (_template is DraneZo.Operators.GRestore)
                Selected.Add(Q);
        }

        /// <inheritdoc />
        public void Visit(Operators.Re re)
        {
            if (_template is DraneZo.Operators.Re)
                Selected.Add(re);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetRGBColor rg)
        {
            if (_template is DraneZo.Operators.SetRGBColor)
                Selected.Add(rg);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetRGBColorStroke RG)
        {
            if (_template is DraneZo.Operators.SetRGBColorStroke)
                Selected.Add(RG);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetColorRenderingIntent ri)
        {
            if (_template is DraneZo.Operators.SetColorRenderingIntent)
                Selected.Add(ri);
        }

        /// <inheritdoc />
        public void Visit(Operators.ClosePathStroke s)
        {
            if (_template is DraneZo.Operators.ClosePathStroke)
                Selected.Add(s);
        }

        /// <inheritdoc />
        public void Visit(Operators.Stroke S)
        {
            if (_template is DraneZo.Operators.Stroke)
                Selected.Add(S);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetColor sc)
        {
            if (_template is DraneZo.Operators.SetColor)
                Selected.Add(sc);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetColorStroke SC)
        {
            if (_template is DraneZo.Operators.SetColorStroke)
                Selected.Add(SC);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetAdvancedColor scn)
        {
            // SetAdvancedColor is tested apart from SetColor, so a SetColor template skips it
            // unless SetAdvancedColor derives from SetColor.
            if (_template is DraneZo.Operators.SetAdvancedColor)
                Selected.Add(scn);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetAdvancedColorStroke SCN)
        {
            if (_template is DraneZo.Operators.SetAdvancedColorStroke)
                Selected.Add(SCN);
        }

        /// <inheritdoc />
        public void Visit(Operators.ShFill sh)
        {
            if (_template is DraneZo.Operators.ShFill)
                Selected.Add(sh);
        }

        /// <inheritdoc />
        public void Visit(Operators.MoveToNextLine T_)
        {
            // Accepts either a TextOperator-group template or a MoveToNextLine template. The
            // TextOperator overload at the end accepts the same group, so a TextOperator template
            // collects both kinds.
            if (_template is DraneZo.Operators.TextOperator || _template is DraneZo.Operators.MoveToNextLine)
                Selected.Add(T_);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetCharacterSpacing Tc)
        {
            // The TextStateOperator group test is shared with the SelectFont, SetTextLeading,
            // SetTextRenderingMode, SetTextRise, SetWordSpacing and SetHorizontalTextScaling
            // overloads. A template of that group type therefore collects all seven text-state
            // operators in one pass.
            if (_template is DraneZo.Operators.TextStateOperator || _template is DraneZo.Operators.SetCharacterSpacing)
                Selected.Add(Tc);
        }

        /// <inheritdoc />
        public void Visit(Operators.MoveTextPosition Td)
        {
            // TextPlaceOperator is the group test shared with the MoveTextPositionSetLeading and
            // SetTextMatrix overloads, so such a template gathers these three positioning
            // operators together.
            if (_template is DraneZo.Operators.TextPlaceOperator || _template is DraneZo.Operators.MoveTextPosition)
                Selected.Add(Td);
        }

        /// <inheritdoc />
        public void Visit(Operators.MoveTextPositionSetLeading TD)
        {
            // Second member of the TextPlaceOperator group; the specific type check still lets a
            // template of this exact kind select only these operators.
            if (_template is DraneZo.Operators.TextPlaceOperator || _template is DraneZo.Operators.MoveTextPositionSetLeading)
                Selected.Add(TD);
        }

        /// <inheritdoc />
        public void Visit(Operators.SelectFont Tf)
        {
            // Font selection belongs to the TextStateOperator group, so a group template picks it
            // up alongside the spacing, leading and rise operators.
            if (_template is DraneZo.Operators.TextStateOperator || _template is DraneZo.Operators.SelectFont)
                Selected.Add(Tf);
        }

        /// <inheritdoc />
        public void Visit(Operators.ShowText Tj)
        {
            // Combines the exact-type check with the shared text-show group test used by the other
            // three showing operators.
            if (_template is DraneZo.Operators.ShowText || Operator.IsTextShowOperator(_template))
                Selected.Add(Tj);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetGlyphsPositionShowText TJ)
        {
            // Like the other showing overloads, this also matches a template that
            // Operator.IsTextShowOperator classifies as text-show, not just a
            // SetGlyphsPositionShowText template.
            if (_template is DraneZo.Operators.SetGlyphsPositionShowText || Operator.IsTextShowOperator(_template))
                Selected.Add(TJ);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetTextLeading TL)
        {
            if (_template is DraneZo.Operators.TextStateOperator || _template is DraneZo.Operators.SetTextLeading)
                Selected.Add(TL);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetTextMatrix Tm)
        {
            // Third member of the TextPlaceOperator group, after MoveTextPosition and
            // MoveTextPositionSetLeading.
            if (_template is DraneZo.Operators.TextPlaceOperator || _template is DraneZo.Operators.SetTextMatrix)
                Selected.Add(Tm);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetTextRenderingMode Tr)
        {
            if (_template is DraneZo.Operators.TextStateOperator || _template is DraneZo.Operators.SetTextRenderingMode)
                Selected.Add(Tr);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetTextRise Ts)
        {
            // Text rise is part of the TextStateOperator group, so it is returned together with
            // the other six text-state operators when the template is of that group type.
            if (_template is DraneZo.Operators.TextStateOperator || _template is DraneZo.Operators.SetTextRise)
                Selected.Add(Ts);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetWordSpacing Tw)
        {
            if (_template is DraneZo.Operators.TextStateOperator || _template is DraneZo.Operators.SetWordSpacing)
                Selected.Add(Tw);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetHorizontalTextScaling Tz)
        {
            if (_template is DraneZo.Operators.TextStateOperator || _template is DraneZo.Operators.SetHorizontalTextScaling)
                Selected.Add(Tz);
        }

        /// <inheritdoc />
        public void Visit(Operators.CurveTo1 v)
        {
            // Accepts only a CurveTo1 template or one derived from it. The other curve forms have
            // their own overloads and are not matched by a CurveTo1 template unless their types
            // derive from it.
            if (_template is DraneZo.Operators.CurveTo1)
                Selected.Add(v);
        }

        /// <inheritdoc />
        public void Visit(Operators.EOClip W_)
        {
            // EOClip is tested apart from Clip, so each clipping rule needs its own template
            // unless one type derives from the other.
            if (_template is DraneZo.Operators.EOClip)
                Selected.Add(W_);
        }

        /// <inheritdoc />
        public void Visit(Operators.SetLineWidth w)
        {
            if (_template is DraneZo.Operators.SetLineWidth)
                Selected.Add(w);
        }

        /// <inheritdoc />
        public void Visit(Operators.Clip W)
        {
            // Clip follows the same type-only rule; the path it ends is never examined.
            if (_template is DraneZo.Operators.Clip)
                Selected.Add(W);
        }

        /// <inheritdoc />
        public void Visit(Operators.CurveTo2 y)
        {
            // The last curve variant, with the same separate type test as CurveTo and CurveTo1.
            if (_template is DraneZo.Operators.CurveTo2)
                Selected.Add(y);
        }

        /// <inheritdoc />
        public void Visit(Operators.TextOperator textOperator)
        {
            // Accepts only when the template is a TextOperator or derives from it. Together with
            // the MoveToNextLine overload, such a template gathers both operators in the order
            // they were visited.
            if (_template is DraneZo.Operators.TextOperator)
                Selected.Add(textOperator);
        }

        #endregion
    }
}
