using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{	/// <summary>
    /// Represents operator selector
    /// </summary>
    public sealed class OperatorSelector : IOperatorSelector
    {
        /// <summary>
        /// Holds every match in the order the Visit calls arrive. Nothing here clears it, so
        /// visiting the same content twice with one selector appends the same operators again.
        /// </summary>
        internal List<Operator> Matches;
        /// <summary>
        /// The sample that decides what is collected. Most visits test it with `is`, which also
        /// accepts a sample whose type derives from the named type. The BT and ET visits compare
        /// exact runtime types instead, so only a sample of exactly BT, ET or BlockTextOperator
        /// counts there. A BlockTextOperator sample selects both the BT and the ET of every text
        /// block.
        /// </summary>
        private Operator _op;
        /// <summary>
        /// Creates a new instance
        /// </summary>
        public OperatorSelector()
        {
            // With this constructor the sample stays null. `is` is false for null, so every visit
            // guarded by an `is` test selects nothing.
            Matches = new List<Operator>();
        }
        /// <summary>
        /// Creates a new instance with operators
        /// </summary>
        /// <param name="op">Operator</param>
        public OperatorSelector(Operator op)
        {
            // Each constructor creates its own list, so Selected is never null and starts empty.
            Matches = new List<Operator>();
            // The sample is kept by reference and read on every visit, so a Do name changed after
            // construction changes which Do operators later match.
            _op = op;
        }
        /// <summary>
        /// Encloses selected operators
        /// </summary>
        public IList<Operator> Selected
        {
            get
            {
                // Returns the live list itself, not a copy. Items added or removed through
                // Selected change Matches directly.
                return Matches;
            }
        }

        /// <summary>
        /// Visit  SetLineJoin operator (“j”,“SetLineJoin”) 
        /// Sets the line join style in the graphics state to one of three values that specify the shape to be used at the corners of paths that are stroked.
        /// </summary>
        /// <param name="j">SetLineJoin operator object </param>
        public void Visit(SetLineJoin j)
        {
            //SetLineJoin operator (“j” )
            if (_op is SetLineJoin)
            {
                // The visited operator is appended after those already found, exactly as passed
                // in; no null check is made on it.
                this.Selected.Add(j);
            }
        }
        /// <summary>
        /// Visit EX operator (“EX”,“EX”)
        /// </summary>
        /// <param name="EX">EX operator object</param>
        public void Visit(EX EX)
        {
            //EX operator (“EX” )
            if (_op is EX)
            {
                this.Selected.Add(EX);
            }
        }
        /// <summary>
        /// Visit ET operator (“ET”,“ET”)
        /// </summary>
        /// <param name="ET">ET operator object</param>
        public void Visit(ET ET)
        {
            //ET operator (“ET” )
            if (_op != null && (_op.GetType() == typeof(BlockTextOperator) || _op.GetType() == typeof(ET)))
                this.Selected.Add(ET);
        }

        /// <summary>
        /// EMC operator (“EMC”,“EMC”)
        /// </summary>
        /// <param name="EMC">EMC operator object</param>
        public void Visit(EMC EMC)
        {
            //EMC operator (“EMC” )
            if (_op is EMC)
            {
                this.Selected.Add(EMC);
            }
        }
        /// <summary>
        /// Visit EXI operator (“EI”,“EI”)
        /// </summary>
        /// <remarks>
        /// operands maybe empty
        /// </remarks>
        /// <param name="EI">EXI operator object</param>
        public void Visit(EI EI)
        {
            //EI operator (“EI” )
            if (_op is EI)
            {
                this.Selected.Add(EI);
            }
        }

        /// <summary>
        /// Visit DP operator (“DP”,“DP”)
        /// </summary>
        /// <param name="DP">DP operator object</param>
        public void Visit(DP DP)
        {
            //DP operator (“DP” )
            if (_op is DP)
            {
                this.Selected.Add(DP);
            }
        }

        /// <summary>
        /// Visit Do operator (“Do”,“Do”)
        /// </summary>
        /// <param name="Do">Do operator object</param>
        public void Visit(Do Do)
        {
            //Do operator (“Do” )
            if (_op is Do)
            {
                // Two-level test: the sample must be a Do, and then its Name filters by resource.
                // A null or empty sample name selects every Do. Otherwise the names must be equal
                // under the ordinal, case-sensitive comparison of string ==, so a sample named
                // "Im1" selects a Do named "Im1" but not one named "im1" or "Im10". The casts
                // cannot fail because they run only after `_op is Do` has held.
                if (string.IsNullOrEmpty(((Do)_op).Name) || ((Do)_op).Name == Do.Name)
                {
                    // The visited Do is added, not the sample, so callers get the operator
                    // instance from the content, with its own name.
                    this.Selected.Add(Do);
                }
            }
        }
        /// <summary>
        /// Visit d1 operator (“d1”,“d1”)
        /// </summary>
        /// <param name="d1">d1 operator object</param>
        public void Visit(SetCharWidthBoundingBox d1)
        {
            //d1 operator (“d1” )
            if (_op is SetCharWidthBoundingBox)
            {
                this.Selected.Add(d1);
            }
        }

        /// <summary>
        /// Visit d0 (“d0”,“SetCharWidth”) 
        /// Sets the horizontal width of the current Type 3 font glyph and specifies that it shall not cache or color information.
        /// </summary>
        /// <param name="d0">d0 operator object</param>
        public void Visit(SetCharWidth d0)
        {
            //d0 operator (“d0” )
            if (_op is SetCharWidth)
            {
                this.Selected.Add(d0);
            }
        }

        /// <summary>
        /// Visit d (“d”,“SetDash”) 
        /// Sets the dash line pattern in the graphics state.
        /// </summary>
        /// <param name="d">d operator object</param>
        public void Visit(SetDash d)
        {
            //d operator (“d” )
            if (_op is SetDash)
            {
                this.Selected.Add(d);
            }
        }

        /// <summary>
        /// Visit CS operator (“CS”,“CS”)
        /// </summary>
        /// <param name="CS">CS operator object</param>
        public void Visit(SetColorSpaceStroke CS)
        {
            //CS operator (“CS” )
            if (_op is SetColorSpaceStroke)
            {
                // Stroking and non-stroking colour operators have separate visits. Each is
                // selected only by a sample that passes its own type test, so a CS sample is not
                // matched against cs here.
                this.Selected.Add(CS);
            }
        }

        /// <summary>
        /// Visit cs (“cs”,“SetColorSpace”)
        /// Sets the current colour space to use for filling paths.
        /// </summary>
        /// <param name="cs">cs operator object</param>
        public void Visit(SetColorSpace cs)
        {
            //cs operator (“cs” )
            if (_op is SetColorSpace)
            {
                this.Selected.Add(cs);
            }
        }

        /// <summary>
        /// Visit cm (“cm”,“Concatenate”) 
        /// Modifies the current transformation matrix (CTM) by concatenating the specified matrix. 
        /// Though the operands specify a matrix,they are written as six separate numbers, not as an array.
        /// </summary>
        /// <param name="cm">cm operator object</param>
        public void Visit(ConcatenateMatrix cm)
        {
            //cm operator (“cm” )
            if (_op is ConcatenateMatrix)
            {
                this.Selected.Add(cm);
            }
        }

        /// <summary>
        /// Visit c (“c”,“CurveTo”) 
        /// This operator appends a curved segment to the current path. 
        /// The segment extends from the current point to the point. 
        /// Both the current point and the (y3, y3) point are used as the Bezier control points.  
        /// </summary>
        /// <param name="c">c operator object</param>
        public void Visit(CurveTo c)
        {
            //c operator (“c” )
            if (_op is CurveTo)
            {
                this.Selected.Add(c);
            }
        }

        /// <summary>
        /// Visit BX operator (“BX”,“BX”)
        /// </summary>
        /// <param name="BX">BX operator object</param>
        public void Visit(BX BX)
        {
            //BX operator (“BX” )
            if (_op is BX)
            {
                this.Selected.Add(BX);
            }
        }
        /// <summary>
        /// Visit BT operator (“BT”,“BT”)
        /// </summary>
        /// <param name="BT">BT operator object</param>
        public void Visit(BT BT)
        {
            //BT operator (“BT” )
            if  (_op != null && (_op.GetType() == typeof(BlockTextOperator) || _op.GetType() == typeof(BT)))
                this.Selected.Add(BT);
        }

        /// <summary>
        /// BMC operator (“BMC”,“BMC”)
        /// </summary>
        /// <param name="BMC">BMC operator object</param>
        public void Visit(BMC BMC)
        {
            //BMC operator (“BMC” )
            if (_op is BMC)
            {
                // BMC and BDC open marked content and EMC closes it. Each is matched by its own
                // sample, so selecting BMC or BDC does not bring the closing EMC along.
                this.Selected.Add(BMC);
            }
        }
        /// <summary>
        /// Visit BI operator (“BI”,“BI”)
        /// </summary>
        /// <param name="BI">BI operator object</param>
        public void Visit(BI BI)
        {
            //BI operator (“BI” )
            if (_op is BI)
            {
                // An inline image spans BI, ID and EI, which are selected separately. A BI sample
                // collects only the BI parts, not the ID data or the EI end.
                this.Selected.Add(BI);
            }
        }

        /// <summary>
        /// Visit BDC operator (“BDC”,“BDC”)
        /// </summary>
        /// <param name="BDC">BDC operator object</param>
        public void Visit(BDC BDC)
        {
            //BDC operator (“BDC” )
            if (_op is BDC)
            {
                this.Selected.Add(BDC);
            }
        }

        /// <summary>
        /// Visit B operator (“B”,“FillStroke”) 
        ///  Fills and then strokes the path, using the nonzero winding number rule to determine the region to fill. 
        ///  This operator has the same effect as the sequence `f̀` `S`.
        /// </summary>
        /// <param name="B">B operator object</param>
        public void Visit(FillStroke B)
        {
            //B operator (“B” )
            if (_op is FillStroke)
            {
                // Combined paint operators such as B, b, B* and b* are their own types. A Fill or
                // Stroke sample does not collect them through these visits.
                this.Selected.Add(B);
            }
        }

        /// <summary>
        /// Visit b (“b”,“ClosePathFillStroke”) 
        /// This has the same effect as the sequence h followed by f̀ and S
        /// </summary>
        /// <param name="b">b operator object</param>
        public void Visit(ClosePathFillStroke b)
        {
            //b operator (“b” )
            if (_op is ClosePathFillStroke)
            {
                this.Selected.Add(b);
            }
        }

        /// <summary>
        /// Visit B* (“B\*”,“EOFillStroke”) 
        /// Fills and then strokes the path, using the even odd rule to determine the region to fill. 
        /// This operator has the same effect as the sequence `f̀` `S`.
        /// </summary>
        /// <param name="B_">B* operator object</param>
        public void Visit(EOFillStroke B_)
        {
            //B* operator (“B*” )
            if (_op is EOFillStroke)
            {
                this.Selected.Add(B_);
            }
        }

        /// <summary>
        /// Visit b* (“b\*”,“ClosePathEOFillStroke”) 
        /// This has the same effect as the sequence h followed by f and S
        /// </summary>
        /// <param name="b_">b* operator object</param>
        public void Visit(ClosePathEOFillStroke b_)
        {
            //b* operator (“b*” )
            if (_op is ClosePathEOFillStroke)
            {
                this.Selected.Add(b_);
            }
        }

        /// <summary>
        /// Visit ' (“'”,“MoveToNextLineShowText”) 
        /// Moves to the start of the next line (equivalent to TD Tj)
        /// </summary>
        /// <param name="a">' operator object</param>
        public void Visit(MoveToNextLineShowText a)
        {
            //' operator (“'” )
            if (_op is MoveToNextLineShowText || Operator.IsTextShowOperator(_op))
            {
                // The apostrophe operator is picked up either by its own type or whenever
                // Operator.IsTextShowOperator accepts the sample. The same call with the same
                // sample guards '', Tj and TJ too. A sample it accepts therefore selects all four
                // text-showing operators together, and a sample it rejects selects only its own
                // kind.
                this.Selected.Add(a);
            }
        }
        /// <summary>
        /// Visit '' (“,”,“SetSpacingMoveToNextLineShowText”) 
        /// Moves to the next line and show text, 
        /// using the character and word spacing.(equivalent to Tw Tc string ’)
        /// </summary>
        /// <param name="__">'' operator object</param>
        public void Visit(SetSpacingMoveToNextLineShowText __)
        {
            //'' operator (“,” )
            if (_op is SetSpacingMoveToNextLineShowText || Operator.IsTextShowOperator(_op))
            {
                this.Selected.Add(__);
            }
        }
        /// <summary>
        /// Visit f (“f\*”,“EOFill”) 
        /// Fills the path, using the even-odd rule to determine the region to fill. 
        /// Any subpaths that are open are implicitly closed before being filled.
        /// </summary>
        /// <param name="f_">f* operator object</param>
        public void Visit(EOFill f_)
        {
            //f* operator (“f*” )
            if (_op is EOFill)
            {
                this.Selected.Add(f_);
            }
        }

        /// <summary>
        /// Visit f (“f”,“Fill”) 
        /// Fills the path, using the nonzero winding number rule to determine the region to fill. 
        /// Any subpaths that are open are implicitly closed before being filled.
        /// </summary>
        /// <param name="f">f operator object</param>
        public void Visit(Fill f)
        {
            //f operator (“f” )
            if (_op is Fill)
            {
                this.Selected.Add(f);
            }
        }

        /// <summary>
        /// Visit F (“F”,“ObsoleteFill”) 
        /// Fills the path, using the nonzero winding number rule to determine the region to fill. 
        /// Obsolescent synonym for 'f'.
        /// </summary>
        /// <param name="F">F operator object</param>
        public void Visit(ObsoleteFill F)
        {
            //F operator (“F” )
            if (_op is ObsoleteFill)
            {
                // F and f are separate visits. Whether a Fill sample also selects F depends only
                // on whether ObsoleteFill derives from Fill, because of the `is` test.
                this.Selected.Add(F);
            }
        }

        /// <summary>
        /// Visit g (“g”,“SetGray”) 
        /// Sets the colour space to DeviceGray (or the DefaultGray colour space) 
        /// and sets the gray level to use for filling paths.
        /// </summary>
        /// <param name="g">g operator object</param>
        public void Visit(SetGray g)
        {
            //g operator (“g” )
            if (_op is SetGray)
            {
                this.Selected.Add(g);
            }
        }
        /// <summary>
        /// Visit G (“G”,“SetGrayStroke”) 
        /// Same as 'g' but used for stroking operations.
        /// </summary>
        /// <param name="G">G operator object</param>
        public void Visit(SetGrayStroke G)
        {
            //G operator (“G” )
            if (_op is SetGrayStroke)
            {
                this.Selected.Add(G);
            }
        }

        /// <summary>
        /// Visit gs (“gs”,“GS”) 
        /// Sets the specified parameters in the graphics state. 
        /// gs operators may include parameters that are not part of the PDF standard 
        /// and therefore do not have corresponding operators of their own.
        /// </summary>
        /// <param name="gs">gs operator object</param>
        public void Visit(GS gs)
        {
            //gs operator (“gs” )
            if (_op is GS)
            {
                // Any GS sample selects every gs, whichever graphics-state parameters either one
                // names.
                this.Selected.Add(gs);
            }
        }

        /// <summary>
        /// Visit h (“h”,“ClosePath”)
        /// Closes the current subpath by appending a straight line segment 
        /// from the current point to the starting point of the subpath. 
        /// If the current subpath is already closed, h does nothing.
        /// </summary>
        /// <param name="h">h operator object</param>
        public void Visit(ClosePath h)
        {
            //h operator (“h” )
            if (_op is ClosePath)
            {
                this.Selected.Add(h);
            }
        }
        /// <summary>
        /// Visit i (“i”,“SetFlat”)
        /// Sets the flatness tolerance in the graphics state.  
        /// </summary>
        /// <param name="i">i operator object</param>
        public void Visit(SetFlat i)
        {
            //i operator (“i” )
            if (_op is SetFlat)
            {
                this.Selected.Add(i);
            }
        }
        /// <summary>
        /// Visit Inline image serie of operator (“ID”,“ID”)
        /// </summary>
        /// <param name="ID">ID operator object</param>
        public void Visit(ID ID)
        {
            //ID operator (“ID” )
            if (_op is ID)
            {
                this.Selected.Add(ID);
            }
        }

        /// <summary>
        /// Visit J (“J”,“SetLineCap”)  
        /// Sets the line cap style in the graphics state to one of three values
        /// that specify the shape to be used at the ends of open subpaths.
        /// </summary>
        /// <param name="J">J operator object</param>
        public void Visit(SetLineCap J)
        {
            //J operator (“J” )
            if (_op is SetLineCap)
            {
                this.Selected.Add(J);
            }
        }
        /// <summary>
        /// Visit k (“k”, “SetCMYKColor”)
        /// Sets the colour space to DeviceCMYK (or the DefaultCMYK colour space) 
        /// and sets the colour to use for filling paths.
        /// </summary>
        /// <param name="k">k operator object</param>
        public void Visit(SetCMYKColor k)
        {
            //k operator (“k” )
            if (_op is SetCMYKColor)
            {
                this.Selected.Add(k);
            }
        }

        /// <summary>
        /// Visit K (“K”,“SetCMYKColorStroke”)
        /// Same as 'k' but used for stroking operations.
        /// </summary>
        /// <param name="K">K operator object</param>
        public void Visit(SetCMYKColorStroke K)
        {
            //K operator (“K” )
            if (_op is SetCMYKColorStroke)
            {
                this.Selected.Add(K);
            }
        }

        /// <summary>
        /// Visit l (“l”,“LineTo”)
        /// </summary>
        /// <param name="l">l operator object</param>
        public void Visit(LineTo l)
        {
            //l operator (“l” )
            if (_op is LineTo)
            {
                this.Selected.Add(l);
            }
        }

        /// <summary>
        /// Visit m (“m”,“MoveTo”)  
        /// </summary>
        /// <param name="m">m operator object</param>
        public void Visit(MoveTo m)
        {
            //m operator (“m” )
            if (_op is MoveTo)
            {
                this.Selected.Add(m);
            }
        }

        /// <summary>
        /// Visit M (“M”,“SetMiterLimit”) 
        /// </summary>
        /// <param name="M">M operator object</param>
        public void Visit(SetMiterLimit M)
        {
            //M operator (“M” )
            if (_op is SetMiterLimit)
            {
                this.Selected.Add(M);
            }
        }

        /// <summary>
        /// Visit MP (“MP”,“MP”)
        /// </summary>
        /// <param name="MP">MP operator object</param>
        public void Visit(MP MP)
        {
            //MP operator (“MP” )
            if (_op is MP)
            {
                this.Selected.Add(MP);
            }
        }
        /// <summary>
        /// Visit n (“n”,“EndPath”) 
        /// End the path object without filling or stroking it.
        /// </summary>
        /// <param name="n">n operator object</param>
        public void Visit(EndPath n)
        {
            //n operator (“n” )
            if (_op is EndPath)
            {
                this.Selected.Add(n);
            }
        }
        /// <summary>
        /// Visit q (“q”,“GSave”)
        /// Saves the current graphics state on the graphics state stack
        /// </summary>
        /// <param name="q">q operator object</param>
        public void Visit(GSave q)
        {
            //q operator (“q” )
            if (_op is GSave)
            {
                // Selecting q does not pull in the Q that closes it. A GSave sample yields only
                // the saves, so the result is not a balanced sequence of state pushes and pops.
                this.Selected.Add(q);
            }
        }
        /// <summary>
        /// Visit Q (“Q”,“GRestore”)
        /// Restores the graphics state by removing the most recently saved state from the stack
        /// and making it the current state
        /// </summary>
        /// <param name="Q">Q operator object</param>
        public void Visit(GRestore Q)
        {
            //Q operator (“Q” )
            if (_op is GRestore)
            {
                this.Selected.Add(Q);
            }
        }
        /// <summary>
        /// Visit re (“re”,“Re”)
        /// </summary>
        /// <param name="re">re operator object</param>
        public void Visit(Re re)
        {
            //re operator (“re” )
            if (_op is Re)
            {
                this.Selected.Add(re);
            }
        }

        /// <summary>
        /// Visit rg (“rg”,“SetRGBColor”)
        /// Sets the colour space to DeviceRGB (or the DefaultRGB colour space) 
        /// and sets the colour to use for filling paths
        /// </summary>
        /// <param name="rg">rg operator object</param>
        public void Visit(SetRGBColor rg)
        {
            //rg operator (“rg” )
            if (_op is SetRGBColor)
            {
                // Apart from the Do name, only the sample's type is compared and never its
                // operands. A SetRGBColor sample for one colour selects every rg, whatever colour
                // it sets.
                this.Selected.Add(rg);
            }
        }

        /// <summary>
        /// Visit RG (“RG”,“SetRGBColorStroke”)
        /// Same as `rg` but used for stroking operations 
        /// </summary>
        /// <param name="RG">RG operator object</param>
        public void Visit(SetRGBColorStroke RG)
        {
            //RG operator (“RG” )
            if (_op is SetRGBColorStroke)
            {
                this.Selected.Add(RG);
            }
        }
        /// <summary>
        /// Visit ri (“ri”,“SetColorRenderingIntent”) 
        /// Sets the colour rendering intent in the graphics state. 
        /// This operator may be overridden by an `ri` or `RI` in a content stream
        /// </summary>
        /// <param name="ri">ri operator object</param>
        public void Visit(SetColorRenderingIntent ri)
        {
            //ri operator (“ri” )
            if (_op is SetColorRenderingIntent)
            {
                this.Selected.Add(ri);
            }
        }

        /// <summary>
        /// Visit s (“s”,“ClosePathStroke”)
        /// This has the same effect as the sequence `h` and `S` 
        /// </summary>
        /// <param name="s">s operator object</param>
        public void Visit(ClosePathStroke s)
        {
            //s operator (“s” )
            if (_op is ClosePathStroke)
            {
                this.Selected.Add(s);
            }
        }

        /// <summary>
        /// Visit S (“S”,“Stroke”) 
        /// Strokes the path using the current colour and other graphics state parameters
        /// </summary>
        /// <param name="S">S operator object</param>
        public void Visit(Stroke S)
        {
            //S operator (“S” )
            if (_op is Stroke)
            {
                this.Selected.Add(S);
            }
        }

        /// <summary>
        /// Visit sc (“sc”,“SetColor”) 
        /// Sets the current colour, using all the available colour components in the current 
        /// colour space. 
        /// Ususlly not intended to be used from Filters.
        /// </summary>
        /// <param name="sc">sc operator object</param>
        public void Visit(SetColor sc)
        {
            //sc operator (“sc” )
            if (_op is SetColor)
            {
                this.Selected.Add(sc);
            }
        }


        /// <summary>
        /// Visit SC (“SC”,“SetColorStroke”) 
        /// Same as `sc` but used with stroking operations
        /// </summary>
        /// <param name="SC">SC operator object</param>
        public void Visit(SetColorStroke SC)
        {
            //SC operator (“SC” )
            if (_op is SetColorStroke)
            {
                this.Selected.Add(SC);
            }
        }
        /// <summary>
        /// Visit SCN (“SCN”,“SetAdvancedColorStroke”)
        /// Same as `scn` but used with stroking operations 
        /// </summary>
        /// <param name="SCN">SCN operator object</param>
        public void Visit(SetAdvancedColorStroke SCN)
        {
            //SCN operator (“SCN” )
            if (_op is SetAdvancedColorStroke)
            {
                this.Selected.Add(SCN);
            }
        }
        /// <summary>
        /// Visit scn (“scn”, “SetAdvancedColor”)
        /// Same as `sc` but also supports Pattern colour space 
        /// and other colour spaces with more than four components.
        /// </summary>
        /// <param name="scn">scn operator object</param>
        public void Visit(SetAdvancedColor scn)
        {
            //scn operator (“scn” )
            if (_op is SetAdvancedColor)
            {
                this.Selected.Add(scn);
            }
        }

        /// <summary>
        /// Visit sh (“sh”, “ShFill”) Paints the shape and colour shading described by a shading dictionary,
        /// subject to the current clipping path. The current colour space is not used.
        /// </summary>
        /// <param name="sh">sh operator object</param>
        public void Visit(ShFill sh)
        {
            //sh operator (“sh” )
            if (_op is ShFill)
            {
                this.Selected.Add(sh);
            }
        }
        /// <summary>
        /// Visit T* (“T\*”,“MoveToNextLine”)
        /// Moves to the start of the next line (equivalent to 0 -TL Td)
        /// </summary>
        /// <param name="T_">T* operator object</param>
        public void Visit(MoveToNextLine T_)
        {
            //T* operator (“T*” )
            if (_op is TextOperator || _op is MoveToNextLine)
            {
                // T* has the broadest group: any sample that is a TextOperator selects it. Tc, Tf,
                // TL, Tr, Ts, Tw and Tz need a TextStateOperator sample instead, and Td, TD and Tm
                // need a TextPlaceOperator sample.
                this.Selected.Add(T_);
            }
        }

        /// <summary>
        /// Visit Tc (“Tc”,“SetCharacterSpacing”)
        /// Set the character spacing (A number expressed in unscaled text space units). 
        /// Character spacing will be used to set from now on.
        /// This parameter is initial value of a text stateonly – not text object state.
        /// At the beginning of each text object, it will be copied from the graphics state.
        /// Therefore the text object state is not used in the first loop during retrieving text glyps attributes.
        /// </summary>
        /// <param name="Tc">Tc operator object</param>
        public void Visit(SetCharacterSpacing Tc)
        {
            //Tc operator (“Tc” )
            if (_op is TextStateOperator || _op is SetCharacterSpacing)
            {
                // Part of the text-state group. A TextStateOperator sample selects this together
                // with Tf, TL, Tr, Ts, Tw and Tz. A SetCharacterSpacing sample selects Tc through
                // its own type test.
                this.Selected.Add(Tc);
            }
        }
        /// <summary>
        /// Visit Td (“Td”,“MoveTextPosition”)
        /// Move the current text position by the given offset.
        /// </summary>
        /// <param name="Td">Td operator object</param>
        public void Visit(MoveTextPosition Td)
        {
            //Td operator (“Td” )
            if (_op is TextPlaceOperator || _op is MoveTextPosition)
            {
                // Part of the text-placement group with TD and Tm. A TextPlaceOperator sample
                // selects all three, while a MoveTextPosition sample is matched here through its
                // own type test.
                this.Selected.Add(Td);
            }
        }

        /// <summary>
        /// Visit TD (“TD”,“MoveTextPositionSetLeading”)
        /// </summary>
        /// <param name="TD">TD operator object</param>
        public void Visit(MoveTextPositionSetLeading TD)
        {
            //TD operator (“TD” )
            if (_op is TextPlaceOperator || _op is MoveTextPositionSetLeading)
            {
                this.Selected.Add(TD);
            }
        }

        /// <summary>
        /// Visit Tf (“Tf”,“SelectFont”)
        /// Set font by font name and font size. The font name is in order to look up the font dictionary
        /// in the current resource container.Text rendering will be use this font dictionary.
        /// This value will replace the value in TextState.
        /// </summary>
        /// <param name="Tf">Tf operator object</param>
        public void Visit(SelectFont Tf)
        {
            //Tf operator (“Tf” )
            if (_op is TextStateOperator || _op is SelectFont)
            {
                // Because Tf shares the state group, a group sample meant to find font changes
                // also returns the spacing, leading, rendering-mode, rise and scaling operators.
                this.Selected.Add(Tf);
            }
        }
        /// <summary>
        /// Visit Tj (“Tj”,“ShowText”)
        /// Draw text in current point.
        /// </summary>
        /// <param name="Tj">Tj operator object</param>
        public void Visit(ShowText Tj)
        {
            //Tj operator (“Tj” )
            if (_op is ShowText || Operator.IsTextShowOperator(_op))
            {
                this.Selected.Add(Tj);
            }
        }

        /// <summary>
        /// Visit TJ (“TJ”,“SetGlyphsPositionShowText”)
        /// Moves to the next line and show text (see also Tj
        /// </summary>
        /// <param name="TJ">TJ operator object</param>
        public void Visit(SetGlyphsPositionShowText TJ)
        {
            //TJ operator (“TJ” )
            if (_op is SetGlyphsPositionShowText || Operator.IsTextShowOperator(_op))
            {
                this.Selected.Add(TJ);
            }
        }
        /// <summary>
        /// Visit TL (“TL”,“SetTextLeading”)
        /// Set the text leading. Text leading is the vertical distance between text lines
        /// </summary>
        /// <param name="TL">TL operator object</param>
        public void Visit(SetTextLeading TL)
        {
            //TL operator (“TL” )
            if (_op is TextStateOperator || _op is SetTextLeading)
            {
                this.Selected.Add(TL);
            }
        }

        /// <summary>
        /// Visit Tm (“Tm”,“SetTextMatrix”)
        /// Set the text matrix. The text matrix will replace the current text matrix. 
        /// A huge deal of calculating relates to this value in text rendering process.
        /// </summary>
        /// <param name="Tm">Tm operator object</param>
        public void Visit(SetTextMatrix Tm)
        {
            //Tm operator (“Tm” )
            if (_op is TextPlaceOperator || _op is SetTextMatrix)
            {
                // Tm is tested against the placement group and SetTextMatrix only, not against
                // IsTextShowOperator.
                this.Selected.Add(Tm);
            }
        }
        /// <summary>
        /// Visit Tr (“Tr”,“SetTextRenderingMode”)
        /// Set the text rendering mode
        /// </summary>
        /// <param name="Tr">Tr operator object</param>
        public void Visit(SetTextRenderingMode Tr)
        {
            //Tr operator (“Tr” )
            if (_op is TextStateOperator || _op is SetTextRenderingMode)
            {
                this.Selected.Add(Tr);
            }
        }

        /// <summary>
        /// Visit Ts (“Ts”,“SetTextRise”)
        /// Set the text ruse
        /// </summary>
        /// <param name="Ts">Ts operator object</param>
        public void Visit(SetTextRise Ts)
        {
            //Ts operator (“Ts” )
            if (_op is TextStateOperator || _op is SetTextRise)
            {
                this.Selected.Add(Ts);
            }
        }

        /// <summary>
        /// Visit Tw (“Tw”, “SetWordSpacing”)
        /// Set the word spacing that is a number expressed in unscaled text space units.
        /// </summary>
        /// <param name="Tw">Tw operator object</param>
        public void Visit(SetWordSpacing Tw)
        {
            //Tw operator (“Tw” )
            if (_op is TextStateOperator || _op is SetWordSpacing)
            {
                this.Selected.Add(Tw);
            }
        }
        /// <summary>
        /// Visit Tz (“Tz”,“SetHorizontalTextScaling”)
        /// Set the horizontal scaling, condensed (scaling &lt; 100) or expanded (scaling &gt; 100).
        /// </summary>
        /// <param name="Tz">Tz operator object</param>
        public void Visit(SetHorizontalTextScaling Tz)
        {
            //Tz operator (“Tz” )
            if (_op is TextStateOperator || _op is SetHorizontalTextScaling)
            {
                this.Selected.Add(Tz);
            }
        }

        /// <summary>
        /// Visit v (“v”,“CurveTo1”)
        /// Curve
        /// </summary>
        /// <param name="v">v operator object</param>
        public void Visit(CurveTo1 v)
        {
            //v operator (“v” )
            if (_op is CurveTo1)
            {
                // v and y are tested apart from c. A curve sample collects only the forms whose
                // own type test it passes.
                this.Selected.Add(v);
            }
        }

        /// <summary>
        /// Visit W* (“W\*“,“EOClip”)  
        /// Modified path clipping operator that uses the even-odd rule to determine which points lie inside the clipping path. 
        /// </summary>
        /// <param name="W_">W* operator object</param>
        public void Visit(EOClip W_)
        {
            //W* operator (“W*” )
            if (_op is EOClip)
            {
                // W and W* are tested separately. A Clip sample is not matched against EOClip
                // here, and neither is matched against the n that usually ends the clipping path.
                this.Selected.Add(W_);
            }
        }
        /// <summary>
        /// Visit w (“w”,“SetLineWidth”) 
        /// Sets the line width.
        /// </summary>
        /// <param name="w">w operator object</param>
        public void Visit(SetLineWidth w)
        {
            //w operator (“w” )
            if (_op is SetLineWidth)
            {
                this.Selected.Add(w);
            }
        }

        /// <summary>
        /// Visit W (“W”, “Clip”,) 
        /// Modify the current clipping path by intersecting it with the current path, 
        /// using the nonzero winding number rule to determine which regions lie inside the clipping path.
        /// </summary>
        /// <param name="W">W operator object</param>
        public void Visit(Clip W)
        {
            //W operator (“W” )
            if (_op is Clip)
            {
                this.Selected.Add(W);
            }
        }

        /// <summary>
        /// Visit y (“y”,“CurveTo2”)
        /// Curve
        /// </summary>
        /// <param name="y">y operator object</param>
        public void Visit(CurveTo2 y)
        {
            //y operator (“y” )
            if (_op is CurveTo2)
            {
                this.Selected.Add(y);
            }
        }

        /// <summary>
        /// Visit <see cref="TextOperator"/>
        /// </summary>
        /// <param name="textOperator"><see cref="TextOperator"/> object</param>
        public void Visit(TextOperator textOperator)
        {
            //TextOperator (“Operator TJ|Tj|' etc”)
            if (_op is TextOperator)
            {
                // Selects the visited TextOperator only when the sample is one. Unlike the Tj, TJ,
                // ' and '' visits, this test does not consult IsTextShowOperator.
                this.Selected.Add(textOperator);
            }
        }
    }
}
