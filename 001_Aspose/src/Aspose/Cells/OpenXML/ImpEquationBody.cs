/*
 * Builds an in-memory equation tree from Office Open XML math markup, read forward-only from an
 * XmlTextReader. ReadM is the entry point: paragraph and math elements under it become content of
 * the given paragraph node, and ReadOMath then walks each math element recursively. Property
 * elements (names ending in Pr) go to per-kind readers that copy attribute values onto the current
 * node and record presence flags. Structural elements add a child node of the type mapped from the
 * element name and recurse, and anything unrecognised is kept as raw XML. Every reader follows one
 * pattern: skip an empty element, otherwise step inside and loop over child elements, with each
 * branch consuming the child it handled; relMap is only passed through to the shared text-run
 * readers.
 */
using Aspose.Cells.Xml;
using System.Linq;
using System.Collections;
using Aspose.Cells.Drawing.Equations;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Stateless static reader: all state lives in the node objects passed in, and the reader's
    /// position is the only thing shared between calls, so each method must leave it past the
    /// element it was given.
    /// </summary>
    internal class ImpEquationBody
    {

        /// <summary>
        /// Fills paragraph m from the element the reader is on. A top-level oMathPara adds no new
        /// node: its jc and its math children land on m itself. Each oMath adds one child equation
        /// to m. For example, &lt;oMathPara&gt;&lt;oMathParaPr&gt;&lt;jc
        /// val=.../&gt;&lt;/oMathParaPr&gt;&lt;oMath&gt;...&lt;/oMath&gt;&lt;/oMathPara&gt; sets
        /// m.Justification and gives m one child equation.
        /// </summary>
        internal static void ReadM(XmlTextReader rdr, EquationNodeParagraph m, Hashtable relMap)
        {
            // An empty element has no children to loop over, so it is skipped whole; stepping
            // inside it would leave the reader on the next sibling and the loop would consume
            // content that belongs to the caller.
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                // Read steps off the start tag so the loop below sees the first child rather than
                // this element again.
                rdr.Read();
                // The loop runs while PalXmlUtil.MoveToNextElement reports another child element;
                // each case must move the reader past the child it handled, or the same child
                // would be seen again.
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        // Handing m itself on means the paragraph's properties and its equations
                        // are both stored on the caller's paragraph.
                        case "oMathPara":
                            ReadOMathPara(rdr, m, relMap);
                            break;
                        case "oMath":
                            // The node type comes from the element name, and the new node gets m's
                            // workbook and m as its parent before its content is read into it.
                            EquationNode e = m.AddEquation(EquationsUtil.GetMathNodeType(rdr.LocalName), m._Workbook, m);
                            ReadOMath(rdr, e, relMap);
                            break;
                        default:
                            // Any other top-level element is dropped along with all its content.
                            rdr.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the children of an oMathPara element into paragraph m. ReadM calls it with the
        /// caller's paragraph, and ReadOMath calls it with a freshly added EquationParagraph node,
        /// so a nested paragraph keeps its own justification and equations apart from the outer
        /// one.
        /// </summary>
        private static void ReadOMathPara (XmlTextReader rdr, EquationNodeParagraph m, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "oMathParaPr":
                            // Justification is the only paragraph property taken from oMathParaPr;
                            // see ReadOMathParaPr.
                            ReadOMathParaPr(rdr, m);
                            break;
                        case "oMath":
                            // Each oMath becomes a separate child of the paragraph, so two oMath
                            // elements give two sibling equations in document order.
                            EquationNode e = m.AddEquation(EquationsUtil.GetMathNodeType(rdr.LocalName), m._Workbook, m);
                            ReadOMath(rdr, e, relMap);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads oMathParaPr for paragraph m; of its children only jc is used, and all others are
        /// skipped.
        /// </summary>
        private static void ReadOMathParaPr (XmlTextReader rdr, EquationNodeParagraph m)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "jc":
                            // With no val attribute, Justification keeps whatever value it already
                            // had.
                            string val = rdr.GetAttribute("val");
                            if (val != null)
                                m.Justification = EquationsUtil.StringToHorizontalJustificationType(val);
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Core recursive reader for the children of a math element into node. Property elements
        /// modify node itself, structural elements add a child and recurse with the child as node,
        /// and unknown elements are stored verbatim. Property cases cast node to the class matching
        /// the property element, so, for example, fPr is expected inside an element whose mapped
        /// node type yields a FractionEquationNode; under any other node the cast throws
        /// InvalidCastException and reading stops.
        /// </summary>
        private static void ReadOMath(XmlTextReader rdr, EquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "oMathPara":
                            // A paragraph nested inside a math element becomes its own paragraph
                            // node; the cast relies on AddEquation returning an
                            // EquationNodeParagraph for EquationParagraph.
                            EquationNodeParagraph m1 = (EquationNodeParagraph)node.AddEquation(EquationNodeType.EquationParagraph, node._Workbook, node);
                            ReadOMathPara(rdr, m1, relMap);
                            break;
                        case "r":
                            // Text runs are read by ImpShapeTextBody.ReadR, which takes relMap, so
                            // run content and run properties share the shape text reader.
                            TextRunEquationNode r = (TextRunEquationNode)node.AddEquation(EquationNodeType.Text, node._Workbook, node);
                            ImpShapeTextBody.ReadR(rdr, r, relMap);
                            break;
                        // These five property elements share one path: flag 1 is set on node and
                        // ReadEquationProperty reads their children. A ctrlPr met here is
                        // therefore read as an equation property: its rPr goes to TextOptions but
                        // its other children are skipped, unlike a ctrlPr inside a typed property
                        // element, which goes through ReadCtrlPr and keeps them.
                        case "ctrlPr":
                        case "sSupPr":
                        case "funcPr":
                        case "sPrePr":
                        case "sSubPr":
                            node.SetFlag(1);
                            ReadEquationProperty(rdr, node, relMap);
                            break;
                        // argPr marks the component node's properties as present before reading;
                        // an argSz inside it then sets ArgumentValue through ReadEquationProperty.
                        case "argPr":
                            ((EquationComponentNode)node).SetMyFlag(ComponentFlag.EquationProperties);
                            ReadEquationProperty(rdr, node, relMap);
                            break;
                        // From fPr through mPr each case follows one rule: cast node to the
                        // matching class, set that class's "properties present" flag, then let the
                        // class-specific reader fill the values. The flag is set even when the
                        // property element is empty.
                        case "fPr":
                            ((FractionEquationNode)node).SetMyFlag(FractionFlag.FractionProperties);
                            ReadFPr(rdr, (FractionEquationNode)node, relMap);
                            break;
                        case "dPr":
                            ((DelimiterEquationNode)node).SetMyFlag(DelimiterFlag.DelimiterProperties);
                            ReadDPr(rdr, (DelimiterEquationNode)node, relMap);
                            break;
                        case "naryPr":
                            ((NaryEquationNode)node).SetMyFlag(NaryFlag.NaryProperties);
                            ReadNaryPr(rdr, (NaryEquationNode)node, relMap);
                            break;
                        case "radPr":
                            ((RadicalEquationNode)node).SetMyFlag(RadicalFlag.RadicalProperties);
                            ReadRadPr(rdr, (RadicalEquationNode)node, relMap);
                            break;
                        case "sSubSupPr":
                            ((SubSupEquationNode)node).SetMyFlag(SubSupFlag.SubSupProperties);
                            ReadSubSupPr(rdr, (SubSupEquationNode)node, relMap);
                            break;
                        case "accPr":
                            ((AccentEquationNode)node).SetMyFlag(AccentFlag.AccentProperties);
                            ReadAccPr(rdr, (AccentEquationNode)node, relMap);
                            break;
                        case "barPr":
                            ((BarEquationNode)node).SetMyFlag(BarFlag.BarProperties);
                            ReadBarPr(rdr, (BarEquationNode)node, relMap);
                            break;
                        case "borderBoxPr":
                            ((BorderBoxEquationNode)node).SetMyFlag(BorderBoxFlag.BorderBoxProperties);
                            ReadBorderBoxPr(rdr, (BorderBoxEquationNode)node, relMap);
                            break;
                        case "boxPr":
                            ((BoxEquationNode)node).SetMyFlag(BoxFlag.BoxProperties);
                            ReadBoxPr(rdr, (BoxEquationNode)node, relMap);
                            break;
                        case "groupChrPr":
                            ((GroupCharacterEquationNode)node).SetMyFlag(GroupCharacterFlag.GroupCharacterProperties);
                            ReadGroupChrPr(rdr, (GroupCharacterEquationNode)node, relMap);
                            break;
                        case "mPr":
                            ((MatrixEquationNode)node).SetMyFlag(MatrixFlag.MatrixProperties);
                            ReadMatrixPr(rdr, (MatrixEquationNode)node, relMap);
                            break;
                        // Lower and upper limit properties share one node class and one flag, so
                        // after reading, the node does not record which of the two property
                        // elements was present.
                        case "limLowPr":
                        case "limUppPr":
                            ((LimLowUppEquationNode)node).SetMyFlag(LimLowUppFlag.LimLowUppProperties);
                            ReadLimLowUppPr(rdr, (LimLowUppEquationNode)node, relMap);
                            break;
                        // The array node records its properties through the IsSetEqArrPr boolean
                        // rather than a SetMyFlag call.
                        case "eqArrPr":
                            ((ArrayEquationNode)node).IsSetEqArrPr = true;
                            ReadEqArrPr(rdr, (ArrayEquationNode)node, relMap);
                            break;
                        // Structural elements each become a child node whose type is mapped from
                        // the element name, then are read recursively with that child as node. For
                        // <f><fPr>...</fPr><num>...</num><den>...</den></f> the fraction node is
                        // created here, fPr is then seen with node being the fraction, and num and
                        // den become its two children in that order.
                        case "oMath":
                        case "sSup":
                        case "e":
                        case "sup":
                        case "f":
                        case "den":
                        case "num":
                        case "func":
                        case "fName":
                        case "d":
                        case "nary":
                        case "sub":
                        case "rad":
                        case "sPre":
                        case "sSub":
                        case "sSubSup":
                        case "deg":
                        case "acc":
                        case "bar":
                        case "borderBox":
                        case "box":
                        case "groupChr":
                        case "m":
                        case "mr":
                        case "limLow":
                        case "limUpp":
                        case "lim":
                        case "eqArr":
                            EquationNode e = node.AddEquation(EquationsUtil.GetMathNodeType(rdr.LocalName), node._Workbook, node);
                            ReadOMath(rdr, e, relMap);
                            break;
                        // Any element not listed above is added as a node of the mapped type; the
                        // cast expects GetMathNodeType and AddEquation to yield an
                        // UnknowEquationNode for such names.
                        default:
                            UnknowEquationNode u = (UnknowEquationNode)node.AddEquation(EquationsUtil.GetMathNodeType(rdr.LocalName), node._Workbook, node);
                            // ReadOuterXml captures the whole element, its markup and children
                            // included, as a string and moves the reader past it, so nothing
                            // inside is parsed.
                            u.UnknowNodeString = rdr.ReadOuterXml();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the children of a generic property element (ctrlPr, sSupPr, funcPr, sPrePr, sSubPr
        /// or argPr) onto node. Nested ctrlPr and direct rPr both end up in node.TextOptions, and
        /// argSz sets the component argument value; every other child is skipped.
        /// </summary>
        private static void ReadEquationProperty (XmlTextReader rdr, EquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        // A ctrlPr nested in a property element goes through ReadCtrlPr, so its
                        // non-rPr children are kept in CtrlPrKept.
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        // Run properties written here and those read through ReadCtrlPr go into
                        // the same TextOptions object of node.
                        case "rPr":
                            node.SetFlag(1);
                            ImpShapeTextBody.ReadRPr(rdr, node.TextOptions, relMap, false);
                            break;
                        // Unlike most property readers here, the Argument flag is set only when
                        // val is present, so an argSz without val leaves the node unchanged. The
                        // cast means only an EquationComponentNode can take an argument size.
                        case "argSz":
                            string val = rdr.GetAttribute("val");
                            if (val != null)
                            {
                                ((EquationComponentNode)node).SetMyFlag(ComponentFlag.Argument);
                                ((EquationComponentNode)node).ArgumentValue = OpenXMLUtil.ParseInt(val);
                            }
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads a ctrlPr element: rPr fills node.TextOptions, and every other child, del and ins
        /// included, is stored as an outer-XML string in node.CtrlPrKept in document order, so
        /// repeated children give repeated entries.
        /// </summary>
        private static void ReadCtrlPr(XmlTextReader rdr, EquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "rPr":
                            ImpShapeTextBody.ReadRPr(rdr, node.TextOptions, relMap, false);
                            break;
                        case "del":
                        case "ins":
                        default:
                            // ReadOuterXml both captures the child and advances past it, so no
                            // separate Skip is needed in this branch.
                            node.CtrlPrKept.Add(rdr.ReadOuterXml());
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads fPr onto a fraction node; ctrlPr and type are used and all other children are
        /// skipped.
        /// </summary>
        private static void ReadFPr(XmlTextReader rdr, FractionEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        case "type":
                            // The FractionType flag is set before val is checked, so a type
                            // element without val still marks the property as present while
                            // FractionType keeps its previous value.
                            node.SetMyFlag(FractionFlag.FractionType);
                            string val = rdr.GetAttribute("val");
                            if (val != null)
                            {
                                // The val string is turned into a fraction type by
                                // EquationsUtil.StringToFractionType.
                                node.FractionType = EquationsUtil.StringToFractionType(val);
                            }
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads dPr onto a delimiter node: begin, end and separator characters, grow and shape.
        /// Each recognised element sets its flag first, so the flag reflects the element's
        /// presence, not whether a value was read.
        /// </summary>
        private static void ReadDPr(XmlTextReader rdr, DelimiterEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        // Begin, end and separator characters are stored as the raw val string;
                        // when val is absent the property becomes null while its flag is still
                        // set.
                        case "begChr":
                            node.SetMyFlag(DelimiterFlag.BeginCharacter);
                            node.BeginChar = rdr.GetAttribute("val");
                            rdr.Skip();
                            break;
                        case "endChr":
                            node.SetMyFlag(DelimiterFlag.EndCharacter);
                            node.EndChar = rdr.GetAttribute("val");
                            rdr.Skip();
                            break;
                        // The delimiter's grow setting is stored in its NaryGrow property,
                        // converted from the on/off string by GetOnOffValue.
                        case "grow":
                            node.SetMyFlag(DelimiterFlag.DelimiterGrow);
                            string val3 = rdr.GetAttribute("val");
                            if (val3 != null)
                            {
                                node.NaryGrow = EquationsUtil.GetOnOffValue(val3);
                            }
                            rdr.Skip();
                            break;
                        case "sepChr":
                            node.SetMyFlag(DelimiterFlag.SeparatorCharacter);
                            node.SeparatorChar = rdr.GetAttribute("val");
                            rdr.Skip();
                            break;
                        // The shape string is mapped by StringToDelimiterShapeType; without val
                        // the shape keeps its previous value.
                        case "shp":
                            node.SetMyFlag(DelimiterFlag.Shape);
                            string val2 = rdr.GetAttribute("val");
                            if (val2 != null)
                            {
                                node.DelimiterShape = EquationsUtil.StringToDelimiterShapeType(val2);
                            }
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads naryPr onto an n-ary node: operator character, grow, limit location and hidden
        /// sub- and superscripts. Child order matters because chr can also set the limit location.
        /// </summary>
        private static void ReadNaryPr(XmlTextReader rdr, NaryEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        // When the operator is one for which IsIntegral returns false, the limit
                        // location is forced to UndOvr and flagged. So chr followed by limLoc lets
                        // limLoc win, while limLoc followed by chr with such an operator ends with
                        // UndOvr. The operator string is stored as read, and IsIntegral is called
                        // on it even when val is missing.
                        case "chr":
                            node.SetMyFlag(NaryFlag.Operator);
                            node.NaryOperator = rdr.GetAttribute("val");
                            if (!EquationsUtil.IsIntegral(node.NaryOperator))
                            {
                                node.SetMyFlag(NaryFlag.LimitLocation);
                                node.LimitLocation = EquationLimitLocationType.UndOvr;
                            }
                            rdr.Skip();
                            break;
                        case "grow":
                            node.SetMyFlag(NaryFlag.Grow);
                            string val = rdr.GetAttribute("val");
                            if (val != null)
                            {
                                node.NaryGrow = EquationsUtil.GetOnOffValue(val);
                            }
                            rdr.Skip();
                            break;
                        // An explicit limLoc overrides any location set by an earlier chr; without
                        // val only the flag is set.
                        case "limLoc":
                            node.SetMyFlag(NaryFlag.LimitLocation);
                            string val2 = rdr.GetAttribute("val");
                            if (val2 != null)
                            {
                                node.LimitLocation = EquationsUtil.StringToLimitLocationType(val2);
                            }
                            rdr.Skip();
                            break;
                        // subHide and supHide each set their own flag and convert val through
                        // GetOnOffValue; without val the hide setting keeps its previous value.
                        case "subHide":
                            node.SetMyFlag(NaryFlag.HideSubscript);
                            string val3 = rdr.GetAttribute("val");
                            if (val3 != null)
                            {
                                node.IsHideSubscript = EquationsUtil.GetOnOffValue(val3);
                            }
                            rdr.Skip();
                            break;
                        case "supHide":
                            node.SetMyFlag(NaryFlag.HideSuperscript);
                            string val4 = rdr.GetAttribute("val");
                            if (val4 != null)
                            {
                                node.IsHideSuperscript = EquationsUtil.GetOnOffValue(val4);
                            }
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads radPr onto a radical node; only ctrlPr and degHide are used.
        /// </summary>
        private static void ReadRadPr(XmlTextReader rdr, RadicalEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        // degHide sets HideDegreeField and, when val is present, the degHide field
                        // from GetOnOffValue.
                        case "degHide":
                            node.SetMyFlag(RadicalFlag.HideDegreeField);
                            string val = rdr.GetAttribute("val");
                            if (val != null)
                            {
                                node.degHide = EquationsUtil.GetOnOffValue(val);
                            }
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads sSubSupPr onto a sub-superscript node; only ctrlPr and alnScr are used.
        /// </summary>
        private static void ReadSubSupPr(XmlTextReader rdr, SubSupEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        // alnScr sets the AlignScript flag before the value, so an alnScr without
                        // val still marks it present.
                        case "alnScr":
                            node.SetMyFlag(SubSupFlag.AlignScript);
                            string val = rdr.GetAttribute("val");
                            if (val != null)
                            {
                                node.AlignScripts = EquationsUtil.GetOnOffValue(val);
                            }
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads accPr onto an accent node; the accent character is stored as the raw val string,
        /// null when val is absent.
        /// </summary>
        private static void ReadAccPr(XmlTextReader rdr, AccentEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        case "chr":
                            node.SetMyFlag(AccentFlag.Accent);
                            node.AccentCharacter = rdr.GetAttribute("val");
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads barPr onto a bar node; pos is mapped by StringToTopBottom into BarPosition.
        /// </summary>
        private static void ReadBarPr(XmlTextReader rdr, BarEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        case "pos":
                            node.SetMyFlag(BarFlag.Position);
                            string val = rdr.GetAttribute("val");
                            if (val != null)
                            {
                                node.BarPosition = EquationsUtil.StringToTopBottom(val);
                            }
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads borderBoxPr onto a border-box node: four hide flags for the sides and four strike
        /// flags. Each of the eight elements sets its own BorderBoxFlag before checking val, so an
        /// element without val is flagged but leaves its field unchanged.
        /// </summary>
        private static void ReadBorderBoxPr(XmlTextReader rdr, BorderBoxEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        // The four hide elements map one-to-one onto hideBot, hideLeft, hideRight
                        // and hideTop.
                        case "hideBot":
                            node.SetMyFlag(BorderBoxFlag.HideBottom);
                            string val3 = rdr.GetAttribute("val");
                            if (val3 != null)
                            {
                                node.hideBot = EquationsUtil.GetOnOffValue(val3);
                            }
                            rdr.Skip();
                            break;
                        case "hideLeft":
                            node.SetMyFlag(BorderBoxFlag.HideLeft);
                            string val5 = rdr.GetAttribute("val");
                            if (val5 != null)
                            {
                                node.hideLeft = EquationsUtil.GetOnOffValue(val5);
                            }
                            rdr.Skip();
                            break;
                        case "hideRight":
                            node.SetMyFlag(BorderBoxFlag.HideRight);
                            string val7 = rdr.GetAttribute("val");
                            if (val7 != null)
                            {
                                node.hideRight = EquationsUtil.GetOnOffValue(val7);
                            }
                            rdr.Skip();
                            break;
                        case "hideTop":
                            node.SetMyFlag(BorderBoxFlag.HideTop);
                            string val9 = rdr.GetAttribute("val");
                            if (val9 != null)
                            {
                                node.hideTop = EquationsUtil.GetOnOffValue(val9);
                            }
                            rdr.Skip();
                            break;
                        // The four strike elements map onto strikeBLTR, strikeH, strikeTLBR and
                        // strikeV through GetOnOffValue in the same way.
                        case "strikeBLTR":
                            node.SetMyFlag(BorderBoxFlag.StrikeBottomLeftToTopRight);
                            string valb = rdr.GetAttribute("val");
                            if (valb != null)
                            {
                                node.strikeBLTR = EquationsUtil.GetOnOffValue(valb);
                            }
                            rdr.Skip();
                            break;
                        case "strikeH":
                            node.SetMyFlag(BorderBoxFlag.StrikeHorizontal);
                            string vald = rdr.GetAttribute("val");
                            if (vald != null)
                            {
                                node.strikeH = EquationsUtil.GetOnOffValue(vald);
                            }
                            rdr.Skip();
                            break;
                        case "strikeTLBR":
                            node.SetMyFlag(BorderBoxFlag.StrikeTopLeftToBottomRight);
                            string valf = rdr.GetAttribute("val");
                            if (valf != null)
                            {
                                node.strikeTLBR = EquationsUtil.GetOnOffValue(valf);
                            }
                            rdr.Skip();
                            break;
                        case "strikeV":
                            node.SetMyFlag(BorderBoxFlag.StrikeVertical);
                            string vali = rdr.GetAttribute("val");
                            if (vali != null)
                            {
                                node.strikeV = EquationsUtil.GetOnOffValue(vali);
                            }
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads boxPr onto a box node: alignment, break, differential, no-break and operator
        /// emulator. Each element sets its BoxFlag first, then a value only when its attribute is
        /// present.
        /// </summary>
        private static void ReadBoxPr (XmlTextReader rdr, BoxEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        case "aln":
                            node.SetMyFlag(BoxFlag.Alignment);
                            string val = rdr.GetAttribute("val");
                            if (val != null)
                            {
                                node.Alignment = EquationsUtil.GetOnOffValue(val);
                            }
                            rdr.Skip();
                            break;
                        // brk is the only box property read from the alnAt attribute instead of
                        // val, and its value is parsed as an integer by OpenXMLUtil.ParseInt.
                        case "brk":
                            node.SetMyFlag(BoxFlag.Break);
                            string al = rdr.GetAttribute("alnAt");
                            if (al != null)
                            {
                                node.Break = OpenXMLUtil.ParseInt(al);
                            }
                            rdr.Skip();
                            break;
                        // diff, noBreak and opEmu are all on/off values converted by
                        // GetOnOffValue.
                        case "diff":
                            node.SetMyFlag(BoxFlag.Differential);
                            string val3 = rdr.GetAttribute("val");
                            if (val3 != null)
                            {
                                node.Differential = EquationsUtil.GetOnOffValue(val3);
                            }
                            rdr.Skip();
                            break;
                        case "noBreak":
                            node.SetMyFlag(BoxFlag.NoBreak);
                            string val5 = rdr.GetAttribute("val");
                            if (val5 != null)
                            {
                                node.NoBreak = EquationsUtil.GetOnOffValue(val5);
                            }
                            rdr.Skip();
                            break;
                        case "opEmu":
                            node.SetMyFlag(BoxFlag.OperatorEmulator);
                            string valb = rdr.GetAttribute("val");
                            if (valb != null)
                            {
                                node.OperatorEmulator = EquationsUtil.GetOnOffValue(valb);
                            }
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads groupChrPr onto a group-character node. Unlike the other typed property readers,
        /// these cases set no presence flag; a field changes only when its val attribute is
        /// present.
        /// </summary>
        private static void ReadGroupChrPr(XmlTextReader rdr, GroupCharacterEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        // The group character is stored as the raw val string.
                        case "chr":
                            string chr = rdr.GetAttribute("val");
                            if (chr != null)
                                node.GroupChr = chr;
                            rdr.Skip();
                            break;
                        // Both pos and vertJc are converted with StringToTopBottom, into Position
                        // and VertJc.
                        case "pos":
                            string pos = rdr.GetAttribute("val");
                            if (pos != null)
                                node.Position = EquationsUtil.StringToTopBottom(pos);
                            rdr.Skip();
                            break;
                        case "vertJc":
                            string val = rdr.GetAttribute("val");
                            if (val != null)
                                node.VertJc = EquationsUtil.StringToTopBottom(val);
                            rdr.Skip();
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads mPr onto a matrix node: base justification, placeholder hiding and column
        /// settings. Apart from the mPr flag set by ReadOMath, none of these cases sets a presence
        /// flag.
        /// </summary>
        private static void ReadMatrixPr (XmlTextReader rdr, MatrixEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        // baseJc is mapped by StringToVerticalJustificationType; without val
                        // BaseJc keeps its previous value.
                        case "baseJc":
                            string baseJc = rdr.GetAttribute("val");
                            if (baseJc != null)
                                node.BaseJc = EquationsUtil.StringToVerticalJustificationType(baseJc);
                            rdr.Skip();
                            break;
                        case "plcHide":
                            string val = rdr.GetAttribute("val");
                            // Without val the element means on, as for any on/off value.
                            node.IsHidePlaceholder = val == null || EquationsUtil.GetOnOffValue(val);
                            rdr.Skip();
                            break;
                        // Column properties live under mcs/mc/mcPr and are read by ReadMatrixMcs.
                        case "mcs":
                            ReadMatrixMcs(rdr, node, relMap);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads limLowPr or limUppPr; ctrlPr is the only child used, and all others are skipped.
        /// </summary>
        private static void ReadLimLowUppPr(XmlTextReader rdr, LimLowUppEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads eqArrPr onto an array node; ctrlPr is the only child used, and other array
        /// properties are skipped.
        /// </summary>
        private static void ReadEqArrPr(XmlTextReader rdr, ArrayEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "ctrlPr":
                            node.SetFlag(1);
                            ReadCtrlPr(rdr, node, relMap);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads mcs, walking mcs, mc and mcPr in three nested loops that each follow the same
        /// empty-skip and step-inside pattern. All mc elements write the same two node fields, so
        /// with several columns the last mc that carries a count or mcJc wins; with mc elements
        /// holding count 2 and then count 3, McCount ends as 3.
        /// </summary>
        private static void ReadMatrixMcs(XmlTextReader rdr, MatrixEquationNode node, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
                rdr.Skip();
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "mc":
                            // An empty mc has nothing to read; it is skipped and the break leaves
                            // the switch so the outer loop moves on.
                            if (rdr.IsEmptyElement) { rdr.Skip(); break; }
                            rdr.Read();
                            while (PalXmlUtil.MoveToNextElement(rdr))
                            {
                                switch (rdr.LocalName)
                                {
                                    case "mcPr":
                                        // The same guard for an empty mcPr, which leaves the mc
                                        // switch after skipping.
                                        if (rdr.IsEmptyElement) { rdr.Skip(); break; }
                                        rdr.Read();
                                        while (PalXmlUtil.MoveToNextElement(rdr))
                                        {
                                            switch (rdr.LocalName)
                                            {
                                                case "count":
                                                    // A count element with no val attribute sets McCount
                                                    // to -1, the default passed here.
                                                    node.McCount = rdr.GetAttributeIntValue("val", null, -1);
                                                    rdr.Skip();
                                                    break;
                                                case "mcJc":
                                                    // mcJc is mapped by
                                                    // StringToHorizontalJustificationType, the same
                                                    // conversion used for paragraph justification.
                                                    string mcJc = rdr.GetAttribute("val");
                                                    if (mcJc != null)
                                                        node.McJc = EquationsUtil.StringToHorizontalJustificationType(mcJc);
                                                    rdr.Skip();
                                                    break;
                                                default:
                                                    rdr.Skip();
                                                    break;
                                            }
                                        }
                                        break;
                                    default:
                                        rdr.Skip();
                                        break;
                                }
                            }
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
    }
}
