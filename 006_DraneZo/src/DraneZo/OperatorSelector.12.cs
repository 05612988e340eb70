using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
    // Summary:
    //     Allows to query the list of pdf content stream commands being built in one pass
    //     of content stream by using Accept method.
    public sealed class OperatorSelector : IOperatorSelector
    {
        // Summary:
        //     A list of operators selected in query process
        internal List<Operator> SelectedOperators;

        // Summary:
        //     The operator that defines which commands are selected
        private Operator query;

        // Summary:
        //     Initializes a new instance of the DraneZo.OperatorSelector class
        public OperatorSelector()
        {
            // This constructor leaves query null. A null query fails every "query is X" test, so
            // those visitors add nothing.
            SelectedOperators = new List<Operator>();
        }

        // Summary:
        //     Initializes a new instance of the DraneZo.OperatorSelector class
        //
        // Parameters:
        //   op:
        //     An DraneZo.Operator parameter that represent a command to be selected
        public OperatorSelector(Operator op)
        {
            // Each selector starts with its own empty result list.
            SelectedOperators = new List<Operator>();
            // The selector keeps a reference to op, not a copy of its state. Its runtime type
            // decides each match, and for Do its Name is read at every visit, so changing that
            // Name between visits changes what is selected.
            query = op;
        }

        // Summary:
        //     Gets the selected query
        //
        // Value:
        //     A list of selected DraneZo.Operators
        public IList<Operator> Selected => SelectedOperators;

        // Summary:
        //     Set line join style. j
        //
        // Parameters:
        //   j:
        //     Operator j
        public void Visit(SetLineJoin j)
        {
            // Matching uses "is", so a query whose type derives from SetLineJoin also selects, and
            // a null query selects nothing. The single-kind visitors below follow this same rule.
            if (query is SetLineJoin)
            {
                // Selected is the same list instance as SelectedOperators, so each match is
                // appended to it in the order commands are visited. This class never clears the
                // list, so reusing one selector keeps earlier results, and a command visited twice
                // appears twice.
                Selected.Add(j);
            }
        }

        // Summary:
        //     EX - End compatibility section.
        //
        // Parameters:
        //   EX:
        //     Operator EX
        public void Visit(EX EX)
        {
            if (query is EX)
            {
                Selected.Add(EX);
            }
        }

        public void Visit(ET ET)
        {
            // The match is on the exact runtime type, not "is", so a query whose type is a
            // subclass of BlockTextOperator or of ET does not select this command. A query that is
            // exactly BlockTextOperator selects both ET and BT, so one family query collects both
            // ends of every text object.
            if (query?.GetType() == typeof(BlockTextOperator) || query?.GetType() == typeof(ET))
            {
                Selected.Add(ET);
            }
        }

        //Summary
        //End marked-content sequence (paired with BMC or BDC) .
        public void Visit(EMC EMC)
        {
            if (query is EMC)
            {
                Selected.Add(EMC);
            }
        }

        //Summary
        //End inline image object (paired with BI) .
        public void Visit(EI EI)
        {
            if (query is EI)
            {
                Selected.Add(EI);
            }
        }

        // Summary:
        //     Define marked content point
        //
        // Parameters:
        //   DP:
        //     Operator DP
        public void Visit(DP DP)
        {
            if (query is DP)
            {
                Selected.Add(DP);
            }
        }

        // Summary:
        //     Invoke named XObject
        //
        // Parameters:
        //   Do:
        //     Operator Do
        public void Visit(Do Do)
        {
            // A Do query with a null or empty Name acts as a wildcard and selects every
            // named-object call. Otherwise the names must be equal by ordinal, case-sensitive
            // comparison: a query named "Fm1" selects Do "Fm1" but not "fm1" or "Fm10".
            if (query is Do && (string.IsNullOrEmpty((query as Do).Name) || (query as Do).Name == Do.Name))
            {
                Selected.Add(Do);
            }
        }

        // Summary:
        //     Set glyph width and bounding box
        //
        // Parameters:
        //   d1:
        //     Operator d1
        public void Visit(SetCharWidthBoundingBox d1)
        {
            if (query is SetCharWidthBoundingBox)
            {
                Selected.Add(d1);
            }
        }

        // Summary:
        //     Set glyph width
        //
        // Parameters:
        //   d0:
        //     Operator d0
        public void Visit(SetCharWidth d0)
        {
            if (query is SetCharWidth)
            {
                Selected.Add(d0);
            }
        }

        // Summary:
        //     Set line dash pattern
        //
        // Parameters:
        //   d:
        //     Operator d
        public void Visit(SetDash d)
        {
            if (query is SetDash)
            {
                Selected.Add(d);
            }
        }

        // Summary:
        //     CS - Set color space for stroking operations.
        //
        // Parameters:
        //   CS:
        //     Operator CS
        public void Visit(SetColorSpaceStroke CS)
        {
            if (query is SetColorSpaceStroke)
            {
                Selected.Add(CS);
            }
        }

        // Summary:
        //     cs - Set color space for nonstroking operations.
        //
        // Parameters:
        //   cs:
        //     Operator cs
        public void Visit(SetColorSpace cs)
        {
            if (query is SetColorSpace)
            {
                Selected.Add(cs);
            }
        }

        // Summary:
        //     Set the current matrix
        //
        // Parameters:
        //   cm:
        //     Operator cm
        public void Visit(ConcatenateMatrix cm)
        {
            if (query is ConcatenateMatrix)
            {
                Selected.Add(cm);
            }
        }

        // Summary:
        //     Draw Bezier curve
        //
        // Parameters:
        //   c:
        //     Operator c
        public void Visit(CurveTo c)
        {
            // CurveTo, CurveTo1 and CurveTo2 are each tested against their own type. A CurveTo
            // query therefore picks up v or y commands only if those types derive from CurveTo.
            if (query is CurveTo)
            {
                Selected.Add(c);
            }
        }

        // Summary:
        //     Begin compatibility section. BX
        //
        // Parameters:
        //   BX:
        //     Operator BX
        public void Visit(BX BX)
        {
            if (query is BX)
            {
                Selected.Add(BX);
            }
        }

        // Summary:
        //     Begin text object. BT
        //
        // Parameters:
        //   BT:
        //     Operator BT
        public void Visit(BT BT)
        {
            // This uses the same exact-type rule as ET. An exact BT query does not select ET, and
            // an exact ET query does not select BT; only a query that is exactly BlockTextOperator
            // takes both.
            if (query?.GetType() == typeof(BlockTextOperator) || query?.GetType() == typeof(BT))
            {
                Selected.Add(BT);
            }
        }

        // Summary:
        //     Begin marked-content sequence. BMC
        //
        // Parameters:
        //   BMC:
        //     Operator BMC
        public void Visit(BMC BMC)
        {
            if (query is BMC)
            {
                Selected.Add(BMC);
            }
        }

        // Summary:
        //     Begin inline image object (paired with EI). BI
        //
        // Parameters:
        //   BI:
        //     Operator BI
        public void Visit(BI BI)
        {
            if (query is BI)
            {
                Selected.Add(BI);
            }
        }

        // Summary:
        //     Begin marked-content sequence with self-defined property list. BDC
        //
        // Parameters:
        //   BDC:
        //     Operator BDC
        public void Visit(BDC BDC)
        {
            if (query is BDC)
            {
                Selected.Add(BDC);
            }
        }

        // Summary:
        //     Fill and stroke path (nonzero winding number rule) B.
        //
        // Parameters:
        //   B:
        //     Operator B
        public void Visit(FillStroke B)
        {
            if (query is FillStroke)
            {
                Selected.Add(B);
            }
        }

        // Summary:
        //     Close, fill and stroke path (nonzero winding number rule). b
        //
        // Parameters:
        //   b:
        //     Operator b
        public void Visit(ClosePathFillStroke b)
        {
            if (query is ClosePathFillStroke)
            {
                Selected.Add(b);
            }
        }

        // Summary:
        //     Fill and stroke path (even-odd rule). B*
        //
        // Parameters:
        //   B_:
        //     Operator B_
        public void Visit(EOFillStroke B_)
        {
            if (query is EOFillStroke)
            {
                Selected.Add(B_);
            }
        }

        // Summary:
        //     Close, fill and stroke path (even-odd rule). b*
        //
        // Parameters:
        //   b_:
        //     Operator b_
        public void Visit(ClosePathEOFillStroke b_)
        {
            if (query is ClosePathEOFillStroke)
            {
                Selected.Add(b_);
            }
        }

        // Summary:
        //     Move to next line and show text '
        //
        // Parameters:
        //   a:
        //     Operator a
        public void Visit(MoveToNextLineShowText a)
        {
            // Besides a query of this exact kind, any query for which Operator.IsTextShowOperator
            // returns true selects this command. The same test guards ", Tj and TJ, so one such
            // query collects all four text-showing commands in visit order.
            if (query is MoveToNextLineShowText || Operator.IsTextShowOperator(query))
            {
                Selected.Add(a);
            }
        }

        // Summary:
        //     Set word and character spacing, move to next line, and show text. "
        //
        // Parameters:
        //   __:
        //     Operator "
        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            // This shares the IsTextShowOperator family test with ', Tj and TJ. Keep the four
            // conditions in step, or a family query will collect some text-showing commands and
            // miss others.
            if (query is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(query))
            {
                Selected.Add(__);
            }
        }

        // Summary:
        //     Fill path (even-odd rule). f*
        //
        // Parameters:
        //   f_:
        //     Operator f_
        public void Visit(EOFill f_)
        {
            if (query is EOFill)
            {
                Selected.Add(f_);
            }
        }

        // Summary:
        //     Fill path (nonzero winding number rule). f
        //
        // Parameters:
        //   f:
        //     Operator f
        public void Visit(Fill f)
        {
            if (query is Fill)
            {
                Selected.Add(f);
            }
        }

        // Summary:
        //     Fill path (deprecated).
        //
        // Parameters:
        //   F:
        //     Operator F
        public void Visit(ObsoleteFill F)
        {
            // Likewise, a Fill query selects F only if ObsoleteFill derives from Fill, and the
            // EOFill test is independent of both.
            if (query is ObsoleteFill)
            {
                Selected.Add(F);
            }
        }

        // Summary:
        //     Set gray level for nonstroking operations. g
        //
        // Parameters:
        //   g:
        //     Operator g
        public void Visit(SetGray g)
        {
            if (query is SetGray)
            {
                Selected.Add(g);
            }
        }

        // Summary:
        //     Set gray level for stroking operations. G
        //
        // Parameters:
        //   G:
        //     Operator G
        public void Visit(SetGrayStroke G)
        {
            if (query is SetGrayStroke)
            {
                Selected.Add(G);
            }
        }

        // Summary:
        //     Set the specified parameters in the graphics state. gs
        //
        // Parameters:
        //   gs:
        //     Operator gs
        public void Visit(GS gs)
        {
            if (query is GS)
            {
                Selected.Add(gs);
            }
        }

        // Summary:
        //     Close subpath. h
        //
        // Parameters:
        //   h:
        //     Operator h
        public void Visit(ClosePath h)
        {
            if (query is ClosePath)
            {
                Selected.Add(h);
            }
        }

        // Summary:
        //     Set flatness tolerance. i
        //
        // Parameters:
        //   i:
        //     Operator i
        public void Visit(SetFlat i)
        {
            if (query is SetFlat)
            {
                Selected.Add(i);
            }
        }

        // Summary:
        //     Begin inline image data (paired with BI and EI). ID
        //
        // Parameters:
        //   ID:
        //     Operator ID
        public void Visit(ID ID)
        {
            if (query is ID)
            {
                Selected.Add(ID);
            }
        }

        // Summary:
        //     Set line cap style. J
        //
        // Parameters:
        //   J:
        //     Operator J
        public void Visit(SetLineCap J)
        {
            if (query is SetLineCap)
            {
                Selected.Add(J);
            }
        }

        // Summary:
        //     Set CMYK color for nonstroking operations. k
        //
        // Parameters:
        //   k:
        //     Operator k
        public void Visit(SetCMYKColor k)
        {
            if (query is SetCMYKColor)
            {
                Selected.Add(k);
            }
        }

        // Summary:
        //     Set CMYK color for stroking operations. K
        //
        // Parameters:
        //   K:
        //     Operator K
        public void Visit(SetCMYKColorStroke K)
        {
            if (query is SetCMYKColorStroke)
            {
                Selected.Add(K);
            }
        }

        // Summary:
        //     Append straight line to path. l
        //
        // Parameters:
        //   l:
        //     Operator l
        public void Visit(LineTo l)
        {
            if (query is LineTo)
            {
                Selected.Add(l);
            }
        }

        // Summary:
        //     Begin new subpath. m
        //
        // Parameters:
        //   m:
        //     Operator m
        public void Visit(MoveTo m)
        {
            if (query is MoveTo)
            {
                Selected.Add(m);
            }
        }

        // Summary:
        //     Set miter limit. M
        //
        // Parameters:
        //   M:
        //     Parameters M
        public void Visit(SetMiterLimit M)
        {
            if (query is SetMiterLimit)
            {
                Selected.Add(M);
            }
        }

        // Summary:
        //     Define marked-content point. MP
        //
        // Parameters:
        //   MP:
        //     Parameters MP
        public void Visit(MP MP)
        {
            if (query is MP)
            {
                Selected.Add(MP);
            }
        }

        // Summary:
        //     End path without filling or stroking. n
        //
        // Parameters:
        //   n:
        //     Parameters n
        public void Visit(EndPath n)
        {
            if (query is EndPath)
            {
                Selected.Add(n);
            }
        }

        // Summary:
        //     Save graphics state. q
        //
        // Parameters:
        //   q:
        //     Parameters q
        public void Visit(GSave q)
        {
            if (query is GSave)
            {
                Selected.Add(q);
            }
        }

        // Summary:
        //     Restore graphics state. Q
        //
        // Parameters:
        //   Q:
        //     Parameters Q
        public void Visit(GRestore Q)
        {
            if (query is GRestore)
            {
                Selected.Add(Q);
            }
        }

        // Summary:
        //     Append rectangle to path. re
        //
        // Parameters:
        //   re:
        //     Parameters re
        public void Visit(Re re)
        {
            if (query is Re)
            {
                Selected.Add(re);
            }
        }

        // Summary:
        //     Set RGB color for nonstroking operations. rg
        //
        // Parameters:
        //   rg:
        //     Parameters rg
        public void Visit(SetRGBColor rg)
        {
            if (query is SetRGBColor)
            {
                Selected.Add(rg);
            }
        }

        // Summary:
        //     Set RGB color for stroking operations. RG
        //
        // Parameters:
        //   RG:
        //     Parameters RG
        public void Visit(SetRGBColorStroke RG)
        {
            if (query is SetRGBColorStroke)
            {
                Selected.Add(RG);
            }
        }

        // Summary:
        //     Set color rendering intent. ri
        //
        // Parameters:
        //   ri:
        //     Parameters ri
        public void Visit(SetColorRenderingIntent ri)
        {
            if (query is SetColorRenderingIntent)
            {
                Selected.Add(ri);
            }
        }

        // Summary:
        //     Close and stroke path. s
        //
        // Parameters:
        //   s:
        //     Parameters s
        public void Visit(ClosePathStroke s)
        {
            if (query is ClosePathStroke)
            {
                Selected.Add(s);
            }
        }

        // Summary:
        //     Stroke path. S
        //
        // Parameters:
        //   S:
        //     Parameters S
        public void Visit(Stroke S)
        {
            if (query is Stroke)
            {
                Selected.Add(S);
            }
        }

        // Summary:
        //     Set color for nonstroking operations. sc, scn
        //
        // Parameters:
        //   sc:
        //     Parameters sc
        public void Visit(SetColor sc)
        {
            // SetColor and SetAdvancedColor are tested separately, so whether a query selects sc,
            // scn or both follows from its type alone.
            if (query is SetColor)
            {
                Selected.Add(sc);
            }
        }

        // Summary:
        //     Set color for stroking operations. SC, SCN
        //
        // Parameters:
        //   SC:
        //     Parameters SC
        public void Visit(SetColorStroke SC)
        {
            // The same separation applies to the stroking pair SetColorStroke and
            // SetAdvancedColorStroke.
            if (query is SetColorStroke)
            {
                Selected.Add(SC);
            }
        }

        // Summary:
        //     Set color for nonstroking operations. sc, scn
        //
        // Parameters:
        //   scn:
        //     Parameters scn
        public void Visit(SetAdvancedColor scn)
        {
            if (query is SetAdvancedColor)
            {
                Selected.Add(scn);
            }
        }

        // Summary:
        //     Set color for stroking operations. SC, SCN
        //
        // Parameters:
        //   SCN:
        //     Parameters SCN
        public void Visit(SetAdvancedColorStroke SCN)
        {
            if (query is SetAdvancedColorStroke)
            {
                Selected.Add(SCN);
            }
        }

        // Summary:
        //     Fill according to shading dictionary. sh
        //
        // Parameters:
        //   sh:
        //     Parameters sh
        public void Visit(ShFill sh)
        {
            if (query is ShFill)
            {
                Selected.Add(sh);
            }
        }

        // Summary:
        //     Move to start of next line. T*
        //
        // Parameters:
        //   T_:
        //     Parameters T*
        public void Visit(MoveToNextLine T_)
        {
            // T* answers to the wider TextOperator test, whereas Td, TD and Tm answer to
            // TextPlaceOperator. Any query that is a TextOperator selects T*, and so does any
            // query whose type derives from TextOperator.
            if (query is TextOperator || query is MoveToNextLine)
            {
                Selected.Add(T_);
            }
        }

        // Summary:
        //     Set character spacing. Tc
        //
        // Parameters:
        //   Tc:
        //     Parameters Tc
        public void Visit(SetCharacterSpacing Tc)
        {
            // Tc, TL, Tr, Ts, Tw, Tz and Tf all accept a TextStateOperator query, so one such
            // query collects the whole text-state group in visit order.
            if (query is TextStateOperator || query is SetCharacterSpacing)
            {
                Selected.Add(Tc);
            }
        }

        // Summary:
        //     Move text position. Td
        //
        // Parameters:
        //   Td:
        //     Parameters Td
        public void Visit(MoveTextPosition Td)
        {
            // Td, TD and Tm form the text-positioning family. A query that is a TextPlaceOperator
            // selects all three, and T* is not part of this test.
            if (query is TextPlaceOperator || query is MoveTextPosition)
            {
                Selected.Add(Td);
            }
        }

        // Summary:
        //     Move text position and set leading. TD
        //
        // Parameters:
        //   TD:
        //     Parameters TD
        public void Visit(MoveTextPositionSetLeading TD)
        {
            // This is part of the TextPlaceOperator family together with Td and Tm.
            if (query is TextPlaceOperator || query is MoveTextPositionSetLeading)
            {
                Selected.Add(TD);
            }
        }

        // Summary:
        //     Select font and size. Tf
        //
        // Parameters:
        //   Tf:
        //     Parameters Tf
        public void Visit(SelectFont Tf)
        {
            if (query is TextStateOperator || query is SelectFont)
            {
                Selected.Add(Tf);
            }
        }

        // Summary:
        //     Show text. Tj
        //
        // Parameters:
        //   Tj:
        //     Parameters Tj
        public void Visit(ShowText Tj)
        {
            // This is the Tj branch of the text-showing family test shared with ', " and TJ.
            if (query is ShowText || Operator.IsTextShowOperator(query))
            {
                Selected.Add(Tj);
            }
        }

        // Summary:
        //     Show text, allowing individual glyph positioning. TJ
        //
        // Parameters:
        //   TJ:
        //     Parameters TJ
        public void Visit(SetGlyphsPositionShowText TJ)
        {
            // This is the TJ branch of the same text-showing family test.
            if (query is SetGlyphsPositionShowText || Operator.IsTextShowOperator(query))
            {
                Selected.Add(TJ);
            }
        }

        // Summary:
        //     Set text leading. TL
        //
        // Parameters:
        //   TL:
        //     Parameters TL
        public void Visit(SetTextLeading TL)
        {
            if (query is TextStateOperator || query is SetTextLeading)
            {
                Selected.Add(TL);
            }
        }

        // Summary:
        //     Set text matrix and text line matrix. Tm
        //
        // Parameters:
        //   Tm:
        //     Parameters Tm
        public void Visit(SetTextMatrix Tm)
        {
            // This is part of the TextPlaceOperator family together with Td and TD.
            if (query is TextPlaceOperator || query is SetTextMatrix)
            {
                Selected.Add(Tm);
            }
        }

        // Summary:
        //     Set text rendering mode. Tr
        //
        // Parameters:
        //   Tr:
        //     Parameters Tr
        public void Visit(SetTextRenderingMode Tr)
        {
            if (query is TextStateOperator || query is SetTextRenderingMode)
            {
                Selected.Add(Tr);
            }
        }

        // Summary:
        //     Set text rise. Ts
        //
        // Parameters:
        //   Ts:
        //     Parameters Ts
        public void Visit(SetTextRise Ts)
        {
            if (query is TextStateOperator || query is SetTextRise)
            {
                Selected.Add(Ts);
            }
        }

        // Summary:
        //     Set word spacing. Tw
        //
        // Parameters:
        //   Tw:
        //     Parameters Tw
        public void Visit(SetWordSpacing Tw)
        {
            if (query is TextStateOperator || query is SetWordSpacing)
            {
                Selected.Add(Tw);
            }
        }

        // Summary:
        //     Set horizontal text scaling. Tz
        //
        // Parameters:
        //   Tz:
        //     Parameters Tz
        public void Visit(SetHorizontalTextScaling Tz)
        {
            if (query is TextStateOperator || query is SetHorizontalTextScaling)
            {
                Selected.Add(Tz);
            }
        }

        // Summary:
        //     Draw Bezier curve.
        //
        // Parameters:
        //   v:
        //     Parameters v
        public void Visit(CurveTo1 v)
        {
            if (query is CurveTo1)
            {
                Selected.Add(v);
            }
        }

        // Summary:
        //     Set clipping path (even-odd rule). W*
        //
        // Parameters:
        //   W_:
        //     Parameters W_
        public void Visit(EOClip W_)
        {
            if (query is EOClip)
            {
                Selected.Add(W_);
            }
        }

        // Summary:
        //     Set line width. w
        //
        // Parameters:
        //   w:
        //     Parameters w
        public void Visit(SetLineWidth w)
        {
            if (query is SetLineWidth)
            {
                Selected.Add(w);
            }
        }

        // Summary:
        //     Set clipping path (nonzero winding number rule). W
        //
        // Parameters:
        //   W:
        //     Parameters W
        public void Visit(Clip W)
        {
            if (query is Clip)
            {
                Selected.Add(W);
            }
        }

        // Summary:
        //     Draw Bezier curve.
        //
        // Parameters:
        //   y:
        //     Parameters y
        public void Visit(CurveTo2 y)
        {
            if (query is CurveTo2)
            {
                Selected.Add(y);
            }
        }

        // Summary:
        //     Text operator
        //
        // Parameters:
        //   textOperator:
        public void Visit(TextOperator textOperator)
        {
            // This runs for commands dispatched through their TextOperator type. Any query that is
            // a TextOperator, including one whose type derives from it, selects the command, which
            // makes this the widest text match in the class.
            if (query is TextOperator)
            {
                Selected.Add(textOperator);
            }
        }
    }
}
