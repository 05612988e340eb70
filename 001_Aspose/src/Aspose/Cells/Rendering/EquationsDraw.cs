/*
 * Lays out and paints a tree of equation nodes in two passes. MeasureEquation walks the tree
 * bottom-up and stores on each node its Size and two vertical extents. As the code uses them,
 * CoordinateY_Down is the room above the center line and CoordinateY_Up the room below it. The
 * walk also tracks how deep it is inside scripts (subDepth) and fractions (fractionDepth), which
 * shrinks fonts and spacing. DrawEquation runs that pass, then DrawOMath repeats the walk with the
 * same depth rules, moving one shared pen position before each subtree, drawing text through
 * DrawR, and restoring and advancing the pen afterward. All sizes come from MeasureMathFont.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing.Equations;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Utility;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
    using Font = System.Drawing.Font;

    /// <summary>
    /// Keeps the pen position and string format as instance state, so one instance draws one
    /// paragraph at a time. Nested paragraphs get their own instance in DrawOMath.
    /// </summary>
    class EquationsDraw
    {
        /// <summary>
        /// Current pen position shared by DrawOMath, DrawR and AdjustX. Text is drawn with its left
        /// edge at X and centered vertically on Y. Every DrawOMath call puts it back to its entry
        /// value before advancing X, which lays sibling nodes out left to right.
        /// </summary>
        private PointF FPoint;
        /// <summary>
        /// Set to near horizontal and centered vertical alignment in DrawEquation. Every DrawString
        /// here uses it, which is why Y marks the center line of the text rather than its top.
        /// </summary>
        private StringFormat FStringFormat;

        /// <summary>
        /// Scale for script text and accents. One script level gives 0.75 of the font size and two
        /// or more give 0.5625 through GetSizeFix. Nary operators inside scripts use it directly.
        /// </summary>
        float f_sup = 0.75f; 
        /// <summary>
        /// Fraction of a measured plus-sign width inserted as a gap beside a plus or minus in
        /// top-level text. With a plus 8 units wide, each gap is 2.8.
        /// </summary>
        float Oper_Fix = 0.35f;
        /// <summary>
        /// Delimiter stretch threshold and multiplier. A bracket is stretched only when the content
        /// is more than 1.1 times the glyph height, and the scale applied is that ratio times 1.1
        /// again.
        /// </summary>
        float Delimiter_Fix = 1.1f;
        internal EquationsDraw()
        {
            // The pen starts at the origin, and DrawEquation resets only Y. X therefore runs on
            // from wherever earlier drawing with this instance left it.
            FPoint = new PointF(0f, 0f);
            FStringFormat = new StringFormat();
        }
       
        /// <summary>
        /// Draws a paragraph by remeasuring it first and then drawing each child in order from the
        /// current X.
        /// </summary>
        public void DrawEquation(AbstractGraphics g, EquationNodeParagraph m, int subDepth, int fractionDepth)
        {
            int i = 0;
            // These settings are applied on every call because DrawOMath and DrawR place all text
            // by its vertical center.
            FStringFormat.Alignment = StringAlignment.Near;
            FStringFormat.LineAlignment = StringAlignment.Center;
            // Measurement must come before drawing, because DrawOMath and DrawR read the values
            // this pass stores on the nodes. These include Size, the extents, OperatorFixInfos and
            // the per-type widths and heights.
            MeasureEquation(g, m, subDepth, fractionDepth);
            // Placing the center line CoordinateY_Down below the top leaves exactly the measured
            // room for everything that rises above it.
            FPoint.Y = m.CoordinateY_Down;
            foreach (EquationNode nn in m.Nodes)
            {
                EquationNode petpMNode = (EquationNode)nn;
                // The child index is passed so that delimiter bases know whether a separator comes
                // before them. The X advance between children happens inside DrawOMath.
                DrawOMath(g, petpMNode, i, subDepth, fractionDepth);
                i++;
            }
        }

        /// <summary>
        /// Measures each child together with its index among the paragraph's children, which
        /// MeasureR uses to decide operator gaps at run edges. It then folds the children into the
        /// paragraph's own size. GetNodeSizeAndCoordinateY adds widths to the paragraph's current
        /// Size and takes maxima with its current extents, so the paragraph is expected to start
        /// from zero.
        /// </summary>
        internal void MeasureEquation(AbstractGraphics g, EquationNodeParagraph m, int subDepth, int fractionDepth)
        {
          
            int i = 0;
            foreach (EquationNode nn in m.Nodes)
            {
                EquationNode petpMNode = (EquationNode)nn;
                MeasureNodeSize(g, petpMNode, i, subDepth, fractionDepth);
                i++;
            }
            GetNodeSizeAndCoordinateY(m);
        }

        /// <summary>
        /// Combines children laid side by side on a shared center line. Widths add, Size.Height
        /// takes the tallest child, and each extent takes the largest value among the children. A
        /// text child counts as half its height above and below the line, while other children
        /// bring their own stored extents. Callers must zero Size first, since the width is
        /// accumulated.
        /// </summary>
        private void GetNodeSizeAndCoordinateY(EquationNode node)
        {
            float cy;
            foreach (EquationNode thissubnode in node.Nodes)
            {
                node.Size.Width += (thissubnode.Size.Width);
                node.Size.Height = Math.Max(node.Size.Height, thissubnode.Size.Height);
                switch (thissubnode.EquationType)
                {
                    case EquationNodeType.Text:
                        // Text runs carry no extents of their own, so a run 20 tall is treated as
                        // 10 above and 10 below the center line.
                        cy = thissubnode.Size.Height / 2;
                        node.CoordinateY_Up = Math.Max(node.CoordinateY_Up, cy);
                        node.CoordinateY_Down = Math.Max(node.CoordinateY_Down, cy);
                        break;
                    case EquationNodeType.MathematicalEquation:
                        node.CoordinateY_Up = Math.Max(node.CoordinateY_Up, thissubnode.CoordinateY_Up);
                        node.CoordinateY_Down = Math.Max(node.CoordinateY_Down, thissubnode.CoordinateY_Down);
                        break;
                    default:
                        node.CoordinateY_Up = Math.Max(node.CoordinateY_Up, thissubnode.CoordinateY_Up);
                        node.CoordinateY_Down = Math.Max(node.CoordinateY_Down, thissubnode.CoordinateY_Down);
                        break;
                }
            }
            switch (node.EquationType)
            {
                case EquationNodeType.MathematicalEquation:
                case EquationNodeType.FractionEquation:
                    // Children with unequal extents can need more height than the tallest child.
                    // One child 15 above and 5 below and another 5 above and 15 below are each 20
                    // tall, yet together they span 30, which this sum gives.
                    node.Size.Height = node.CoordinateY_Up + node.CoordinateY_Down;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Measures a node after measuring all of its children, so every branch below reads
        /// finished child sizes. Script, degree and limit children are measured one subDepth
        /// deeper, and fraction children one fractionDepth deeper. DrawOMath applies the same
        /// increments, and the two passes must stay in step because fonts and spacing depend on the
        /// depths. Each node type either fills its own layout fields and returns, or falls through
        /// to the row rule of GetNodeSizeAndCoordinateY.
        /// </summary>
        private void MeasureNodeSize(AbstractGraphics g, EquationNode node, int nodeNum, int subDepth, int fractionDepth)
        {
            int j = 0;
            // Resolved once per node from its own or its nearest ancestor's text options. Several
            // branches below base their spacing on a plus sign measured in this font.
            Font nodefont = GetFontFromNode(node);
            EquationNode thissubnode, subsubnode;
            foreach (EquationNode thissubnodeall in node.Nodes)
            {
                thissubnode = (EquationNode)thissubnodeall;
                subsubnode = (EquationNode)thissubnode;
                switch (subsubnode.EquationType)
                {
                    case EquationNodeType.EquationParagraph:
                        MeasureEquation(g, (EquationNodeParagraph)subsubnode, subDepth, fractionDepth);
                        break;
                    case EquationNodeType.Superscript:
                    case EquationNodeType.Subscript:
                    case EquationNodeType.Degree:
                    case EquationNodeType.Limit:
                        MeasureNodeSize(g, subsubnode, j, subDepth + 1, fractionDepth);
                        break;

                    case EquationNodeType.FractionEquation:
                        MeasureNodeSize(g, subsubnode, j, subDepth, fractionDepth + 1);
                        break;

                    case EquationNodeType.Text:
                        TextRunEquationNode tr = (TextRunEquationNode)thissubnodeall;
                        // Text runs are measured with their index among their siblings, which
                        // decides whether operators at the run's edges get gaps.
                        MeasureR(g, tr, j, subDepth, fractionDepth);
                        break;
                    default:
                        MeasureNodeSize(g, subsubnode, j, subDepth, fractionDepth);
                        break;
                }
                j++;
            }
            // Size is reset only after the children are measured, because each branch below
            // accumulates into it.
            node.Size.Width = 0.0f;
            node.Size.Height = 0.0f;
            switch (node.EquationType)
            {
                // These container types are treated as a plain row and drop through to the shared
                // row rule after the switch.
                case EquationNodeType.MathematicalEquation:
                case EquationNodeType.FunctionEquation:
                case EquationNodeType.PreSubSupEquation:
                case EquationNodeType.BarEquation:
                case EquationNodeType.BorderBoxEquation:
                case EquationNodeType.BoxEquation:
                case EquationNodeType.GroupCharacterEquation:
                case EquationNodeType.MatrixEquation:
                    break;

                // A superscript keeps the base's room below the line and adds half its own height
                // above. With a base 20 tall (10 on each side) and a superscript 15 tall, the
                // height is 27.5 and the room above is 17.5. When the superscript is taller than
                // the base, the height is half the base plus the whole superscript, and the room
                // above becomes the superscript's height. The width is the sum of all children.
                case EquationNodeType.SuperscriptEquation:
                    SubSupEquationNode edupNode = (SubSupEquationNode)node;
                    foreach (EquationNode thissubnodeall1 in node.Nodes)
                    {
                        node.Size.Width += (thissubnodeall1.Size.Width);
                        subsubnode = (EquationNode)thissubnodeall1;
                        if (subsubnode.EquationType == EquationNodeType.Base)
                        {
                            edupNode.baseHeight = thissubnodeall1.Size.Height;
                            edupNode.CoordinateY_Up_Base = subsubnode.CoordinateY_Up;
                            edupNode.CoordinateY_Down_Base = subsubnode.CoordinateY_Down;
                            node.CoordinateY_Up = subsubnode.CoordinateY_Up;
                        }
                        else if (subsubnode.EquationType == EquationNodeType.Superscript)
                        {
                            edupNode.supHeight = thissubnodeall1.Size.Height;
                            edupNode.CoordinateY_Up_Sup = subsubnode.CoordinateY_Up;
                            edupNode.CoordinateY_Down_Sup = subsubnode.CoordinateY_Down;
                        }
                    }
                    if (edupNode.baseHeight >= edupNode.supHeight)
                    {
                        node.Size.Height = edupNode.baseHeight + edupNode.supHeight / 2;
                        node.CoordinateY_Down = edupNode.CoordinateY_Down_Base + edupNode.supHeight / 2;
                    }
                    else
                    {
                        node.Size.Height = edupNode.baseHeight / 2 + edupNode.supHeight;
                        node.CoordinateY_Down = edupNode.supHeight;
                    }
                    return;
                // Mirror of the superscript case, with the subscript hanging below. The base's
                // room above the line is kept, and half the subscript height is added below. With
                // a base 20 tall (10 each side) and a subscript 12 tall, the height is 26 and the
                // room below is 16.
                case EquationNodeType.SubscriptEquation:
                    SubSupEquationNode sub1Node = (SubSupEquationNode)node;
                    foreach (EquationNode thissubnodeall2 in node.Nodes)
                    {
                        node.Size.Width += (thissubnodeall2.Size.Width);
                        subsubnode = (EquationNode)thissubnodeall2;
                        if (subsubnode.EquationType == EquationNodeType.Base)
                        {
                            sub1Node.baseHeight = thissubnodeall2.Size.Height;
                            sub1Node.CoordinateY_Up_Base = subsubnode.CoordinateY_Up;
                            sub1Node.CoordinateY_Down_Base = subsubnode.CoordinateY_Down;
                            node.CoordinateY_Down = subsubnode.CoordinateY_Down;
                        }
                        else if (subsubnode.EquationType == EquationNodeType.Subscript)
                        {
                            sub1Node.subHeight = thissubnodeall2.Size.Height;
                            sub1Node.CoordinateY_Up_Sub = subsubnode.CoordinateY_Up;
                            sub1Node.CoordinateY_Down_Sub = subsubnode.CoordinateY_Down;
                        }
                    }
                    if (sub1Node.baseHeight >= sub1Node.subHeight)
                    {
                        node.Size.Height = sub1Node.baseHeight + sub1Node.subHeight / 2;
                        node.CoordinateY_Up = sub1Node.CoordinateY_Up_Base + sub1Node.subHeight / 2;
                    }
                    else
                    {
                        node.Size.Height = sub1Node.baseHeight / 2 + sub1Node.subHeight;
                        node.CoordinateY_Up = sub1Node.subHeight;
                    }
                    return;
                // In a combined script, only the base and superscript shape the height and
                // extents. The subscript counts only through the width, which is the base width
                // plus the wider of the two scripts, because DrawOMath stacks both scripts in one
                // column.
                case EquationNodeType.SubSupEquation:
                    SubSupEquationNode subsupNode = (SubSupEquationNode)node;
                    foreach (EquationNode thissubnodeall3 in node.Nodes)
                    {
                        subsubnode = (EquationNode)thissubnodeall3;
                        if (subsubnode.EquationType == EquationNodeType.Base)
                        {
                            subsupNode.baseHeight = thissubnodeall3.Size.Height;
                            subsupNode.baseWidth = thissubnodeall3.Size.Width;
                            subsupNode.CoordinateY_Up_Base = subsubnode.CoordinateY_Up;
                            subsupNode.CoordinateY_Down_Base = subsubnode.CoordinateY_Down;
                            node.CoordinateY_Up = subsubnode.CoordinateY_Up;
                        }
                        else if (subsubnode.EquationType == EquationNodeType.Superscript)
                        {
                            subsupNode.supHeight = thissubnodeall3.Size.Height;
                            subsupNode.supWidth = thissubnodeall3.Size.Width;
                            subsupNode.CoordinateY_Up_Sup = subsubnode.CoordinateY_Up;
                            subsupNode.CoordinateY_Down_Sup = subsubnode.CoordinateY_Down;
                        }
                        else if (subsubnode.EquationType == EquationNodeType.Subscript)
                        {
                            subsupNode.subHeight = thissubnodeall3.Size.Height;
                            subsupNode.subWidth = thissubnodeall3.Size.Width;
                            subsupNode.CoordinateY_Up_Sub = subsubnode.CoordinateY_Up;
                            subsupNode.CoordinateY_Down_Sub = subsubnode.CoordinateY_Down;
                        }
                    }
                    node.Size.Width = subsupNode.baseWidth + Math.Max(subsupNode.supWidth, subsupNode.subWidth);
                    if (subsupNode.baseHeight >= subsupNode.supHeight)
                    {
                        node.Size.Height = subsupNode.baseHeight + subsupNode.supHeight / 2;
                        node.CoordinateY_Down = subsupNode.CoordinateY_Down_Base + subsupNode.supHeight / 2;
                    }
                    else
                    {
                        node.Size.Height = subsupNode.baseHeight / 2 + subsupNode.supHeight;
                        node.CoordinateY_Down = subsupNode.supHeight;
                    }
                    return;
                case EquationNodeType.RadicalEquation:
                    RadicalEquationNode radNode = (RadicalEquationNode)node;
                    // The radical's fixed spacing comes from a plus sign in the node's font. Half
                    // its width is the room for the sign's stroke, and an eighth of its height
                    // lifts the overbar above the base. With a plus 8 wide and 16 tall, these are
                    // 4 and 2.
                    SizeF s = MeasureMathFont("+", g, nodefont);
                    radNode.RadFixWidth = s.Width / 2;
                    radNode.RadFixHeight = s.Height / 8;
                    foreach (EquationNode thissubnodeall4 in node.Nodes)
                    {
                        subsubnode = (EquationNode)thissubnodeall4;
                        if (subsubnode.EquationType == EquationNodeType.Base)
                        {
                            node.Size.Width += thissubnodeall4.Size.Width;
                            radNode.baseHeight = thissubnodeall4.Size.Height;
                            radNode.baseWidth = thissubnodeall4.Size.Width;
                            radNode.CoordinateY_Up_Base = subsubnode.CoordinateY_Up;
                            radNode.CoordinateY_Down_Base = subsubnode.CoordinateY_Down;
                            node.CoordinateY_Up = subsubnode.CoordinateY_Up;
                        }
                        else if (subsubnode.EquationType == EquationNodeType.Degree)
                        {
                            // A hidden degree adds no width or height, although the Degree child
                            // was still measured above.
                            if (!radNode.degHide)
                            {
                                node.Size.Width += thissubnodeall4.Size.Width;
                                radNode.degHeight = thissubnodeall4.Size.Height;
                                radNode.degWidth = thissubnodeall4.Size.Width;
                                radNode.CoordinateY_Up_Deg = subsubnode.CoordinateY_Up;
                                radNode.CoordinateY_Down_Deg = subsubnode.CoordinateY_Down;
                            }
                        }
                    }
                    // Without a degree, the full stroke width is added and the room above grows by
                    // twice the lift, which leaves space for the overbar. With a degree, only half
                    // the stroke width is added, since the degree already widens the node. The
                    // height then follows the superscript's half-overlap rule, or uses three
                    // quarters of the base when the degree is taller.
                    if (radNode.degHide)
                    {
                        node.Size.Width += radNode.RadFixWidth ;
                        node.Size.Height = radNode.baseHeight + radNode.RadFixHeight;
                        node.CoordinateY_Down = radNode.CoordinateY_Down_Base + radNode.RadFixHeight*2;
                    }
                    else
                    {
                        node.Size.Width += radNode.RadFixWidth / 2;
                        if (radNode.baseHeight >= radNode.degHeight)
                        {
                            node.Size.Height = radNode.baseHeight + radNode.degHeight / 2;
                            node.CoordinateY_Down = radNode.CoordinateY_Down_Base + radNode.degHeight / 2;
                        }
                        else
                        {
                            node.Size.Height = radNode.baseHeight *0.75f + radNode.degHeight;//*3/4
                            node.CoordinateY_Down = radNode.degHeight;
                        }
                    }
                    return;
                case EquationNodeType.FractionEquation: 
                    // This plus-sign measure feeds only the bar and no-bar layouts; the other
                    // layouts remeasure with a slash.
                    s = MeasureMathFont("+", g, nodefont);
                    FractionEquationNode fNode = (FractionEquationNode)node;
                    foreach (EquationNode thissubnodeall5 in node.Nodes)
                    {
                        subsubnode = (EquationNode)thissubnodeall5;
                        if (subsubnode.EquationType == EquationNodeType.Numerator)
                        {
                            fNode.NumeratorHeight = thissubnodeall5.Size.Height;
                            fNode.NumeratorWidth = thissubnodeall5.Size.Width;
                        }
                        else if (subsubnode.EquationType == EquationNodeType.Denominator)
                        {
                            fNode.DenominatorHeight = thissubnodeall5.Size.Height;
                            fNode.DenominatorWidth = thissubnodeall5.Size.Width;
                        }
                    }
                    if (((FractionEquationNode)node).FractionType == EquationFractionType.Bar
                        || ((FractionEquationNode)node).FractionType == EquationFractionType.NoBar)
                    {
                        // A stacked fraction is as wide as its wider part plus padding of one
                        // plus-sign width times GetBarFixNum. With parts 30 and 18 wide and a plus
                        // 8 wide at top level, the width is 30 + 4 = 34. The numerator sits wholly
                        // above the center line and the denominator wholly below, so the two
                        // extents are simply their heights.
                        node.Size.Width = Math.Max(fNode.NumeratorWidth, fNode.DenominatorWidth);
                        float t_fix = GetBarFixNum(subDepth, fractionDepth);
                        fNode.FixWidth = s.Width * t_fix;
                        node.Size.Width += fNode.FixWidth;
                        node.Size.Height = fNode.NumeratorHeight + fNode.DenominatorHeight;
                        node.CoordinateY_Up = fNode.DenominatorHeight;
                        node.CoordinateY_Down = fNode.NumeratorHeight;
                    }
                    else if (((FractionEquationNode)node).FractionType == EquationFractionType.Linear)
                    {
                        // A linear fraction puts numerator, slash and denominator in one row
                        // centered on the line, so the height is the taller part, split evenly
                        // above and below.
                        node.Size.Width = fNode.NumeratorWidth + fNode.DenominatorWidth;
                        node.Size.Height = Math.Max(fNode.NumeratorHeight, fNode.DenominatorHeight);
                        s = MeasureMathFont("/", g, nodefont);
                        node.Size.Width += s.Width;
                        node.CoordinateY_Up = node.Size.Height / 2;
                        node.CoordinateY_Down = node.Size.Height / 2;
                    }
                    else if (((FractionEquationNode)node).FractionType == EquationFractionType.Skewed)
                    {
                        // A skewed fraction is as wide as a linear one but keeps the stacked
                        // height and extents. DrawOMath raises the numerator and lowers the
                        // denominator around the slash.
                        node.Size.Width = fNode.NumeratorWidth + fNode.DenominatorWidth;
                        node.Size.Height = fNode.NumeratorHeight + fNode.DenominatorHeight;
                        s = MeasureMathFont("/", g, nodefont);
                        node.Size.Width += s.Width;
                        node.CoordinateY_Up = fNode.DenominatorHeight;
                        node.CoordinateY_Down = fNode.NumeratorHeight;
                    }
                    return;
                case EquationNodeType.DelimiterEquation:
                    // A delimiter first combines its children as a row, which works because Size
                    // was just zeroed. It then adds the opening and closing characters and one
                    // separator between each pair of children, so three children add two
                    // separators.
                    GetNodeSizeAndCoordinateY(node);
                    Font tfont = nodefont;
                    s = MeasureMathFont(((DelimiterEquationNode)node).BeginChar, g, tfont);
                    node.Size.Width += s.Width;
                    s = MeasureMathFont(((DelimiterEquationNode)node).EndChar, g, tfont);
                    node.Size.Width += s.Width;
                    int count = node.Nodes.Count;
                    if (count > 1)
                    {
                        s = MeasureMathFont(((DelimiterEquationNode)node).SeparatorChar, g, nodefont);
                        node.Size.Width += s.Width * (count - 1);
                    }
                    return;
                case EquationNodeType.NaryEquation:
                    s = MeasureMathFont("+", g, nodefont);
                    NaryEquationNode nNode = (NaryEquationNode)node;
                    // The operator is measured in a font scaled by GetFixNary. At top level, an 11
                    // point font gives a 22 point operator, or 19.8 points when NaryGrow is set.
                    // From here on, s holds the operator's size, so FixWidth below is a tenth of
                    // the operator width, not of a plus sign.
                    float t_size = nodefont.Size * GetFixNary(subDepth, fractionDepth, nNode.NaryGrow);
                    tfont = new Font(nodefont.Name, t_size, nodefont.Style);
                    s = MeasureMathFont(nNode.NaryOperator, g, tfont);
                    nNode.AccentCharWidth = s.Width;
                    nNode.AccentCharHeight = s.Height;
                    foreach (EquationNode thissubnodeall6 in node.Nodes)
                    {
                        subsubnode = (EquationNode)thissubnodeall6;
                        switch (subsubnode.EquationType)
                        {
                            case EquationNodeType.Superscript:
                                nNode.supWidth = subsubnode.Size.Width;
                                nNode.supHeight = subsubnode.Size.Height;
                                break;
                            case EquationNodeType.Subscript:
                                nNode.subWidth = subsubnode.Size.Width;
                                nNode.subHeight = subsubnode.Size.Height;
                                break;
                            case EquationNodeType.Base:
                                nNode.baseWidth = subsubnode.Size.Width;
                                nNode.baseHeight = subsubnode.Size.Height;
                                nNode.baseY_UP = subsubnode.CoordinateY_Up;
                                nNode.baseY_Down = subsubnode.CoordinateY_Down;
                                break;
                            default: break;
                        }
                    }
                    // Hidden limits are zeroed after collection so that they take no space in
                    // either layout, even though their nodes were measured.
                    if (nNode.IsHideSubscript)
                    {
                        nNode.subWidth = 0;
                        nNode.subHeight = 0;
                    }
                    if (nNode.IsHideSuperscript)
                    {
                        nNode.supWidth = 0;
                        nNode.supHeight = 0;
                    }
                    // Limits go beside the operator when the limit location says so, or whenever
                    // the operator sits inside a script or fraction. The operator column is then
                    // the wider limit plus the operator plus a tenth of the operator. Each side of
                    // the line needs the larger of half the operator height and that limit's
                    // height. With an operator 20 tall, a superscript 6 tall and a subscript 14
                    // tall, this gives 10 above and 14 below, 24 in total.
                    if (nNode.LimitLocation == EquationLimitLocationType.SubSup
                        || subDepth > 0 || fractionDepth > 0)
                    {
                        nNode.NaryPrWidth = Math.Max(nNode.supWidth, nNode.subWidth);
                        nNode.FixWidth = s.Width / 10;
                        nNode.NaryPrWidth = nNode.NaryPrWidth + nNode.AccentCharWidth + nNode.FixWidth;
                        float fix = nNode.AccentCharHeight / 2;
                        float sup_Y = Math.Max(fix, nNode.supHeight);
                        float sub_Y = Math.Max(fix, nNode.subHeight);
                        nNode.NaryPrHeight = sup_Y + sub_Y;
                        nNode.CoordinateY_Up = sub_Y;
                        nNode.CoordinateY_Up = Math.Max(nNode.CoordinateY_Up, nNode.baseY_UP);
                        nNode.CoordinateY_Down = sup_Y;
                        nNode.CoordinateY_Down = Math.Max(nNode.CoordinateY_Down, nNode.baseY_Down);
                    }
                    else
                    {
                        // Otherwise the limits are stacked above and below the operator. The
                        // column is as wide as the widest of operator and limits, and as tall as
                        // all three together. Each extent is half the operator plus the limit on
                        // that side, but never less than the base's extent.
                        nNode.FixWidth = s.Width / 10;
                        float supsubWidth = Math.Max(nNode.supWidth, nNode.subWidth);
                        nNode.NaryPrWidth = Math.Max(supsubWidth, nNode.AccentCharWidth);
                        nNode.NaryPrHeight = nNode.subHeight + nNode.supHeight + nNode.AccentCharHeight;
                        nNode.CoordinateY_Up = nNode.AccentCharHeight / 2 + nNode.subHeight;
                        nNode.CoordinateY_Up = Math.Max(nNode.CoordinateY_Up, nNode.baseY_UP);
                        nNode.CoordinateY_Down = nNode.AccentCharHeight / 2 + nNode.supHeight;
                        nNode.CoordinateY_Down = Math.Max(nNode.CoordinateY_Down, nNode.baseY_Down);
                    }
                    // The base follows the operator column, and the node is as tall as the taller
                    // of the column and the base.
                    node.Size.Width = nNode.NaryPrWidth + nNode.baseWidth;
                    node.Size.Height = Math.Max(nNode.NaryPrHeight, nNode.baseHeight);
                    return;
                case EquationNodeType.LowerLimit:
                case EquationNodeType.UpperLimit:
                    // A limit construct is as wide as the wider of base and limit, since DrawOMath
                    // draws them in the same column. Both extents get half the base height plus
                    // the whole limit height, so equal room is reserved on the side without the
                    // limit. With a base 20 tall and a limit 10 tall, each extent is 20 unless the
                    // base's own extent is larger.
                    s = MeasureMathFont("+", g, nodefont);
                    LimLowUppEquationNode limNode = (LimLowUppEquationNode)node;
                    foreach (EquationNode thissubnodeall7 in node.Nodes)
                    {
                        subsubnode = (EquationNode)thissubnodeall7;
                        switch (subsubnode.EquationType)
                        {
                            case EquationNodeType.Base:
                                limNode.baseWidth = subsubnode.Size.Width;
                                limNode.baseHeight = subsubnode.Size.Height;
                                limNode.baseY_UP = subsubnode.CoordinateY_Up;
                                limNode.baseY_Down = subsubnode.CoordinateY_Down;
                                break;
                            case EquationNodeType.Limit:
                                limNode.limWidth = subsubnode.Size.Width;
                                limNode.limHeight = subsubnode.Size.Height;
                                break;
                            default: break;
                        }
                    }
                    limNode.FixWidth = s.Width / 10;
                    limNode.LimLowUppPrWidth = Math.Max(limNode.baseWidth, limNode.limWidth);
                    limNode.LimLowUppPrHeight = Math.Max(limNode.baseHeight, limNode.limHeight);
                    limNode.CoordinateY_Up = limNode.baseHeight / 2 + limNode.limHeight;
                    limNode.CoordinateY_Up = Math.Max(limNode.CoordinateY_Up, limNode.baseY_UP);
                    limNode.CoordinateY_Down = limNode.baseHeight / 2 + limNode.limHeight;
                    limNode.CoordinateY_Down = Math.Max(limNode.CoordinateY_Down, limNode.baseY_Down);
                    node.Size.Width = limNode.LimLowUppPrWidth;
                    node.Size.Height = limNode.LimLowUppPrHeight;
                    return;
                case EquationNodeType.AccentEquation:
                    s = MeasureMathFont("+", g, nodefont);
                    AccentEquationNode aNode = (AccentEquationNode)node;
                    // Accents are measured at script size. A character that measures zero width is
                    // replaced by a letter for sizing, so the accent still gets room; DrawOMath
                    // makes the same substitution when centering it.
                    tfont = new Font(nodefont.Name, nodefont.Size * f_sup, nodefont.Style);
                    s = MeasureMathFont(aNode.AccentCharacter, g, tfont);
                    if(s.Width == 0f)
                    {
                        s = MeasureMathFont("a", g, tfont);
                    }
                    aNode.AccentCharWidth = s.Width;
                    aNode.AccentCharHeight = s.Height;
                    foreach (EquationNode thissubnodeall8 in node.Nodes)
                    {
                        subsubnode = (EquationNode)thissubnodeall8;
                        switch (subsubnode.EquationType)
                        {
                            case EquationNodeType.Base:
                                aNode.baseWidth = subsubnode.Size.Width;
                                aNode.baseHeight = subsubnode.Size.Height;
                                aNode.baseY_UP = subsubnode.CoordinateY_Up;
                                aNode.baseY_Down = subsubnode.CoordinateY_Down;
                                break;
                            default: break;
                        }
                    }
                    aNode.FixWidth = s.Width / 10;
                    // As with limits, both extents reserve half the base plus the accent height,
                    // while the height counts base and accent only once.
                    aNode.CoordinateY_Up = aNode.baseHeight / 2 + aNode.AccentCharHeight;
                    aNode.CoordinateY_Up = Math.Max(aNode.CoordinateY_Up, aNode.baseY_UP);
                    aNode.CoordinateY_Down = aNode.baseHeight / 2 + aNode.AccentCharHeight;
                    aNode.CoordinateY_Down = Math.Max(aNode.CoordinateY_Down, aNode.baseY_Down);
                    aNode.Size.Width = aNode.baseWidth + aNode.AccentCharWidth;
                    aNode.Size.Height = aNode.baseHeight + aNode.AccentCharHeight;
                    return;
                case EquationNodeType.ArrayEquation:
                    // Array rows are stacked, so the array is as wide as its widest row and as
                    // tall as all its rows together. Its extents are not set here.
                    ArrayEquationNode aaNode = (ArrayEquationNode)node;
                    foreach (EquationNode thissubnodeall9 in node.Nodes)
                    {
                        aaNode.Size.Width = Math.Max(aaNode.Size.Width, thissubnodeall9.Size.Width);
                        aaNode.Size.Height += thissubnodeall9.Size.Height;
                    }
                    return;
                default: break;
            }
            // Types not handled above fall back to the row rule.
            GetNodeSizeAndCoordinateY(node);
        }
        /// <summary>
        /// Padding factor for stacked fractions, measured in plus-sign widths. Inside any script it
        /// is 0.3. Otherwise it is 0.5 at depth 0 or 1, 0.3 at depth 2, and 0.15 deeper. A fraction
        /// directly under the paragraph sees depth 0, one inside another node sees 1, and a
        /// fraction nested in another fraction sees 2.
        /// </summary>
        private float GetBarFixNum(int subDepth, int fractionDepth)
        {
            float t_fix = 0.3f;
            if (subDepth > 0)
                return t_fix;
            switch (fractionDepth)
            {
                case 0:
                case 1:
                    t_fix = 0.5f;
                    break;
                case 2:
                    t_fix = 0.3f;
                    break;
                default:
                    t_fix = 0.15f;
                    break;
            }
            return t_fix;
        }

        /// <summary>
        /// Scale for the nary operator font. It is 1.8 or 2 at top level depending on NaryGrow,
        /// 0.75 inside any script, and unchanged inside a fraction that is not within a script.
        /// Measurement and drawing call it with the same depths, so the drawn glyph matches the
        /// measured column.
        /// </summary>
        private float GetFixNary(int subDepth, int fractionDepth, bool NaryGrow)
        {
            float f = 1f;
            if (subDepth == 0 && fractionDepth == 0)
            {
                if (NaryGrow)
                    f = 1.8f;
                else
                    f = 2f;
                return f;
            }
            if (subDepth > 0)
                f = f_sup ;
            return f;
        }

        /// <summary>
        /// Sizes one text run. The font comes from the run's own text options or the nearest
        /// ancestor's, scaled by GetSizeFix for the script depth. Operator gaps are computed only
        /// at top script depth. OperatorFixInfos is rebuilt on each measurement, and DrawR reads it
        /// at the same depth, so drawing at depth 0 requires this pass to have run at depth 0. For
        /// example, with a plus 8 wide, 'a+b' gets two gaps of 2.8, adding 5.6 to its width.
        /// </summary>
        void MeasureR(AbstractGraphics g, TextRunEquationNode tr, int nodeNum, int subDepth, int fractionDepth)
        {
            TextOptions tc;
            if (tr.TextFont != null)
            {
                tc = tr.TextFont;
            }
            else
            {
                tc = GetTextFontFromNode(tr.ParentNode);
            }
            Font tmp_font = GetFontFromTextFont(tc);
            Font tmp_font1 = new Font(tmp_font.Name, tmp_font.Size * GetSizeFix(subDepth), tmp_font.Style);
            tr.Size = MeasureMathFont(tr.Text, g, tmp_font1);
            if (subDepth == 0)
            {
                tr.OperatorFixInfos = new ArrayList();
                float OperatorWidth;
                int NumOperator = GetOperatorFixNum(tr, nodeNum);
                if (NumOperator > 0)
                {
                    OperatorWidth = MeasureMathFont("+", g, tmp_font1).Width * Oper_Fix;
                    tr.Size.Width += OperatorWidth * NumOperator;
                }
            }

            if (fractionDepth > 1 || subDepth > 0)
            {
                // Runs inside scripts, or in a fraction nested at least two deep, get a shorter
                // line height of 0.795 of the measured value. This tightens stacked layouts: a run
                // 16 tall becomes 12.72.
                tr.Size.Height = tr.Size.Height * 0.795f;
            }
          
        }
        /// <summary>
        /// Counts the gaps to insert around each plus or minus in a run. It records, for each
        /// operator in text order, whether a gap goes before it (FrontFix) and after it (BackFix),
        /// and DrawR walks these records in order. Adjacent operators get no gap between them: in
        /// 'a+-b' the plus gets only a front gap and the minus only a back gap. At the run's edges
        /// the neighbor lies in another node, so the run's position among its siblings decides.
        /// </summary>
        int GetOperatorFixNum(TextRunEquationNode tr, int nodeNum)
        {
            int NumOperator, length, operJudge;
            OperatorFixInfo operatorFixInfo;
            string tx = tr.Text;
            NumOperator = 0;
            length = tx.Length;
            EquationNode eqParentNode = tr.ParentNode;
            // nodeNum is compared with this count, so it must be the run's index among this same
            // parent's children, as MeasureNodeSize passes it.
            int eqParentNodeChileNodeNum = eqParentNode.Nodes.Count;
            for (int i = 0; i < length; i++)
            {
                operJudge = IsOperator(tx[i]);
                if (operJudge == 1)
                {
                    operatorFixInfo = new OperatorFixInfo(i, 0, 0);
                    if (i == 0)
                    {

                        if (nodeNum > 0)
                        {
                            NumOperator++;
                            operatorFixInfo.FrontFix = 1;
                        }

                        // A leading operator gets gaps only when another sibling precedes the run.
                        // A run that is a single operator character gets both gaps in that case.
                        if (i == length - 1)
                        {
                            if (nodeNum > 0)
                            {
                                NumOperator++;
                                operatorFixInfo.BackFix = 1;
                            }
                        }
                        else
                        {

                            if (IsOperator(tx[i + 1]) == 0)
                            {
                                if (nodeNum > 0)
                                {
                                    NumOperator++;
                                    operatorFixInfo.BackFix = 1;
                                }
                            }
                        }

                    }
                    else if (i == length - 1)
                    {
                        if (IsOperator(tx[i - 1]) == 0)
                        {
                            //前面不存在Operator
                            NumOperator++;
                            operatorFixInfo.FrontFix = 1;
                        }

                        // When the run is the last child of its parent, nothing follows it, so a
                        // trailing operator gets no back gap.
                        if (nodeNum == eqParentNodeChileNodeNum - 1)
                        {
                            //最后的节点
                        }
                        else
                        {
                            NumOperator++;
                            operatorFixInfo.BackFix = 1;
                        }
                    }
                    else
                    {

                        if (IsOperator(tx[i - 1]) == 0)
                        {
                            //前面不存在Operator
                            NumOperator++;
                            operatorFixInfo.FrontFix = 1;
                        }

                        if (IsOperator(tx[i + 1]) == 0)
                        {
                            //后面不存在Operator
                            NumOperator++;
                            operatorFixInfo.BackFix = 1;
                        }
                    }
                    tr.OperatorFixInfos.Add(operatorFixInfo);


                }
                else if (operJudge > 1)
                {
                    //前后都存在Operator
                    NumOperator += 2;
                    operatorFixInfo = new OperatorFixInfo(i, 1, 1);
                    tr.OperatorFixInfos.Add(operatorFixInfo);
                }
            }
            return NumOperator;
        }
        /// <summary>
        /// Returns 1 for plus and minus and 0 for any other character. GetOperatorFixNum treats 1
        /// as an operator.
        /// </summary>
        int IsOperator(char c)
        {
            int fix = 0;
            switch (c)
            {
                case '-':
                case '+':
                    fix = 1;
                    break;
                default: break;
            }
            return fix;
        }
        /// <summary>
        /// Font scale for a script depth: 1 at depth 0 or below, 0.75 at depth 1, and 0.5625 at
        /// depth 2 and beyond. An 11 point run inside a script within a script is therefore drawn
        /// at about 6.19 points.
        /// </summary>
        float GetSizeFix(int subDepth)
        {
            if (subDepth <= 0)
            {
                return 1f;
            }
            float fix = 1f;
            if (subDepth == 0)
            {
                fix = 1f;
            }
            else if (subDepth == 1)
            {
                fix = f_sup;
            }
            else if (subDepth >= 2)
            {
                fix = f_sup * f_sup;
            }
            return fix;
        }
        /// <summary>
        /// Centers an item of Width1 inside a column of Width2 by moving the pen right by half the
        /// difference. A 10 wide item in a 30 wide column moves 10. A wider item leaves the pen
        /// where it is.
        /// </summary>
        void AdjustX(float Width1, float Width2)
        {
            if (Width1 < Width2)
                FPoint.X += (Width2 - Width1) / 2;
        }
        /// <summary>
        /// Draws one node and its subtree in three steps. First, based on the node's type and its
        /// parent's, it moves the pen to where the subtree belongs, or draws what comes before the
        /// children: separators, accents, opening brackets and nary operators. Then it draws the
        /// children with the same depth rules as MeasureNodeSize. Finally it draws closing
        /// brackets, puts the pen back at its entry point and advances X by the node's width,
        /// unless the layout keeps siblings in one column.
        /// </summary>
        void DrawOMath(AbstractGraphics g, EquationNode node, int ChildPos, int subDepth, int fractionDepth)
        {
            // Entry pen position. It is restored after the children, so vertical shifts and
            // centering made for this subtree do not leak into the next sibling.
            float _pX = FPoint.X;
            float _pY = FPoint.Y;
            float dY;//Y坐标调整
            Font drawFont, efont;
            Color tcolor;
            SizeF textSize, subTextSize;
            float fix;//Delimiter垂直缩放比
            bool IsDrawSelfX = true; //递归 X调整是否调用本节点标记
            bool IsDrawDelimiterFix = false;//标记是否垂直缩放，缩放后再次使用_fix递归 DrawOMath,比例调整在DrawOMath递归后调整                        
            float _Width;
            fix = 0f;
            int i;
            var parentNode = node.ParentNode;
            drawFont = GetFontFromNode(node);
            tcolor = node.TextOptions.Color;
            // One brush per node in the node's text color, disposed at the end of the call.
            SolidBrush brush = new SolidBrush(tcolor);
            dY = 0.0f;

                    switch (node.EquationType)
                    {
                        case EquationNodeType.Base:
                            // In a delimiter, each base after the first is preceded by the
                            // separator character in the delimiter's font. The pen moves past the
                            // separator before the base is drawn.
                            if (parentNode.EquationType == EquationNodeType.DelimiterEquation
                                || parentNode.EquationType == EquationNodeType.DelimiterEquation)
                            {
                                if (ChildPos > 0)
                                {
                                    efont = GetFontFromNode(parentNode);
                                    subTextSize = MeasureMathFont(((DelimiterEquationNode)parentNode).SeparatorChar, g, efont);
                                    g.DrawString(((DelimiterEquationNode)parentNode).SeparatorChar, efont, brush, FPoint, FStringFormat);
                                    FPoint.X = FPoint.X + subTextSize.Width;
                                }
                            }
                            else if (parentNode.EquationType == EquationNodeType.AccentEquation
                                || parentNode.EquationType == EquationNodeType.AccentEquation)
                            {
                                // The accent is drawn over the base before the base itself. The
                                // pen is raised by half the base's room below the line and
                                // centered across the accent node's width. It is then restored, so
                                // the base starts at the original point. The zero-width fallback
                                // repeats the one in MeasureNodeSize, so centering uses the same
                                // width that was reserved.
                                AccentEquationNode aNode = (AccentEquationNode)parentNode;
                                PointF tem_p = FPoint;
                                dY = aNode.baseHeight / 2;
                                FPoint.Y -= node.CoordinateY_Up / 2;
                                efont = new Font(drawFont.Name, drawFont.Size * f_sup, drawFont.Style);
                                subTextSize = MeasureMathFont(aNode.AccentCharacter, g, efont);
                                if(subTextSize.Width == 0f)
                                {
                                    subTextSize = MeasureMathFont("a", g, efont);
                                }
                                FPoint.X += (parentNode.Size.Width - subTextSize.Width) / 2;
                                g.DrawString(aNode.AccentCharacter, efont, brush, FPoint, FStringFormat);
                                FPoint = tem_p;
                            }
                            break;
                        case EquationNodeType.Superscript:
                            switch (parentNode.EquationType)
                            {
                                case EquationNodeType.SubSupEquation:
                                    SubSupEquationNode sup1 = (SubSupEquationNode)parentNode;
                                    // In a combined script, the superscript rises by its own room
                                    // below its center, so its bottom meets the center line.
                                    dY = sup1.CoordinateY_Up_Sup;
                                    FPoint.Y -= dY;
                                    break;
                                case EquationNodeType.SuperscriptEquation:
                                    SubSupEquationNode sup2 = (SubSupEquationNode)parentNode;
                                    // Places the superscript's center above the base's top by half
                                    // the superscript's room below center. With the pen at 50, a
                                    // base reaching 10 above the line and that room 5, the new Y
                                    // is 42.5. If the superscript's bottom would then reach
                                    // halfway into the base's part below the line, an alternative
                                    // placement relative to the base's upper half is used.
                                    dY = FPoint.Y - sup2.CoordinateY_Down_Base + sup2.CoordinateY_Up_Sup / 2;
                                    if (dY + sup2.CoordinateY_Up_Sup >= FPoint.Y + sup2.CoordinateY_Up_Base / 2)
                                    {
                                        dY = FPoint.Y - sup2.CoordinateY_Up_Sup + sup2.CoordinateY_Down_Base / 2;
                                    }
                                    FPoint.Y = dY;
                                    break;
                                case EquationNodeType.NaryEquation:
                                    // Beside the operator, the upper limit rises by the larger of
                                    // its room below center and half the operator height. For
                                    // operators that are not integrals, it is nudged back down by
                                    // a tenth of the operator height. The test uses subDepth > 1
                                    // because this call already carries the superscript's
                                    // increment, matching subDepth > 0 at the nary level during
                                    // measurement. When stacked, the limit is centered over the
                                    // column and raised past half the operator, its own room below
                                    // center and FixWidth.
                                    NaryEquationNode n1 = (NaryEquationNode)parentNode;
                                    dY = n1.AccentCharHeight / 2;
                                    if (n1.LimitLocation == EquationLimitLocationType.SubSup
                                        || subDepth > 1 || fractionDepth > 0)
                                    {
                                        FPoint.Y -= (Math.Max(node.CoordinateY_Up, dY));
                                        if (!EquationsUtil.IsIntegral(n1.NaryOperator))
                                        {
                                            FPoint.Y += dY / 5;
                                        }

                                    }
                                    else
                                    {
                                        AdjustX(node.Size.Width, n1.NaryPrWidth);
                                        FPoint.Y -= dY + node.CoordinateY_Up;
                                        FPoint.Y -= n1.FixWidth;
                                    }
                                    break;
                                case EquationNodeType.PreSubSupEquation:
                                    break;
                                default:
                                    // Anywhere else, a superscript is raised by a third of its
                                    // height.
                                    FPoint.Y -= node.Size.Height / 3;
                                    break;
                            }
                            break;
                        case EquationNodeType.Subscript:
                            switch (parentNode.EquationType)
                            {
                                case EquationNodeType.SubSupEquation:
                                    SubSupEquationNode sub1 = (SubSupEquationNode)parentNode;
                                    // In a combined script, the subscript drops by its room above
                                    // center, so its top meets the line. It starts at the same X
                                    // as the superscript, because neither one advances the pen in
                                    // this layout.
                                    dY = sub1.CoordinateY_Down_Sub;
                                    FPoint.Y += dY;
                                    break;
                                case EquationNodeType.SubscriptEquation:
                                    SubSupEquationNode sub2 = (SubSupEquationNode)parentNode;
                                    // Mirror of the superscript rule. The subscript's center goes
                                    // below the base's bottom by half the subscript's room above
                                    // center. An alternative placement is used when it would climb
                                    // too far into the base.
                                    dY = FPoint.Y + sub2.CoordinateY_Up_Base - sub2.CoordinateY_Down_Sub / 2;
                                    if (dY - sub2.CoordinateY_Down_Sub <= FPoint.Y - sub2.CoordinateY_Down_Base / 2)
                                    {
                                        dY = FPoint.Y + sub2.CoordinateY_Down_Sub - sub2.CoordinateY_Up_Base / 2;
                                    }
                                    FPoint.Y = dY;
                                    break;
                                case EquationNodeType.NaryEquation:
                                    NaryEquationNode n1 = (NaryEquationNode)parentNode;
                                    dY = n1.AccentCharHeight / 2;
                                    if (n1.LimitLocation == EquationLimitLocationType.SubSup
                                        || subDepth > 1 || fractionDepth > 0)
                                    {
                                        // Beside an integral sign, the lower limit is pulled left
                                        // by half the operator column, so it tucks under the
                                        // glyph. It then drops by the larger of its room above
                                        // center and half the operator height.
                                        if (EquationsUtil.IsIntegral(n1.NaryOperator))
                                        {
                                            FPoint.X -= (n1.AccentCharWidth + n1.FixWidth) / 2;
                                        }
                                        FPoint.Y += Math.Max(node.CoordinateY_Down, dY);
                                    }
                                    else
                                    {
                                        AdjustX(node.Size.Width, n1.NaryPrWidth);
                                        // Stacked lower limits are centered and then dropped by
                                        // half the operator, one and a half times their room above
                                        // center, and FixWidth.
                                        FPoint.Y += dY + node.CoordinateY_Down * 1.5f;
                                        FPoint.Y += n1.FixWidth;
                                    }
                                    break;
                                case EquationNodeType.PreSubSupEquation:
                                    break;
                                default:
                                    FPoint.Y += node.Size.Height / 3;
                                    break;
                            }
                           
                            // The subscript advances the pen only when its parent is a plain
                            // subscript construct. Under combined scripts, nary operators and
                            // other parents it leaves X alone, so it shares a column with the
                            // superscript or operator.
                            if (!(parentNode.EquationType == EquationNodeType.SubscriptEquation && parentNode.EquationType == EquationNodeType.SubscriptEquation))
                            {
                                IsDrawSelfX = false;
                            }
                            break;
                        case EquationNodeType.Degree:
                            RadicalEquationNode rNode = (RadicalEquationNode)parentNode;
                            // The degree is raised like a superscript over the base. Only when the
                            // degree is taller than the base is its bottom checked against a point
                            // half the base's lower room above the line. If the bottom would reach
                            // that point, the degree is moved up so its bottom sits exactly there.
                            dY = FPoint.Y - rNode.CoordinateY_Down_Base + rNode.CoordinateY_Up_Deg / 2;
                            if (rNode.degHeight > rNode.baseHeight)
                            {
                                if (dY + rNode.CoordinateY_Up_Deg >= FPoint.Y - rNode.CoordinateY_Up_Base / 2)
                                {
                                    dY = FPoint.Y - rNode.CoordinateY_Up_Deg - rNode.CoordinateY_Up_Base / 2;
                                }
                            }
                            FPoint.Y = dY;
                            break;
                        case EquationNodeType.Numerator:
                            SizeF sizeo, sizep;
                            // In stacked fractions, the numerator is raised by its room below
                            // center, so it sits fully above the bar, and it is centered across
                            // the fraction's width. It does not advance X, which lets the
                            // denominator start from the same X.
                            FractionEquationNode fNode2 = (FractionEquationNode)parentNode;
                            sizeo = node.Size;
                            sizep = parentNode.Size;
                            switch (fNode2.FractionType)
                            {
                                case EquationFractionType.NoBar:
                                case EquationFractionType.Bar:
                                    IsDrawSelfX = false;
                                    FPoint.Y -= node.CoordinateY_Up;
                                    AdjustX(sizeo.Width, sizep.Width);
                                    break;
                                case EquationFractionType.Linear:
                                    break;
                                case EquationFractionType.Skewed:
                                    FPoint.Y -= node.CoordinateY_Up;
                                    break;
                                default: break;
                            }
                            break;
                        case EquationNodeType.Denominator:
                            SizeF sizeo2, sizep2;
                            // The denominator drops by 1.3 times its room above center, which
                            // leaves a gap below the bar, and it is centered like the numerator.
                            // In skewed fractions it drops by exactly that room.
                            FractionEquationNode fNode3 = (FractionEquationNode)parentNode;
                            sizeo2 = node.Size;
                            sizep2 = parentNode.Size;
                            switch (fNode3.FractionType)
                            {
                                case EquationFractionType.NoBar:
                                case EquationFractionType.Bar:
                                    FPoint.Y += node.CoordinateY_Down * 1.3f;
                                    AdjustX(sizeo2.Width, sizep2.Width);
                                    break;
                                case EquationFractionType.Linear:
                                    break;
                                case EquationFractionType.Skewed:
                                    FPoint.Y += node.CoordinateY_Down;
                                    break;
                                default: break;
                            }

                            break;
                        case EquationNodeType.DelimiterEquation:
                            // Opening bracket. When the content is more than one unit taller than
                            // the bracket glyph and over 1.1 times its height, the glyph is drawn
                            // under a vertical scale of that ratio times 1.1. With content 44 tall
                            // and a bracket 20 tall, the ratio is 2.2 and the scale is 2.42.
                            DelimiterEquationNode dc = (DelimiterEquationNode)node;
                            textSize = MeasureMathFont(dc.BeginChar, g, drawFont);
                            _Width = node.Size.Height - textSize.Height;
                            fix = node.Size.Height / textSize.Height;
                            if (_Width > 1 && fix > Delimiter_Fix)
                            {
                                IsDrawDelimiterFix = true;
                                var scale = new SizeF(1, fix * Delimiter_Fix);
                                //画之前X Y缩放
                                GraphicsState grstate = g.Save();
                                Matrix Mat3 = new Matrix();
                                Mat3.Scale(scale.Width, scale.Height, MatrixOrder.Prepend);
                                g.MultiplyTransform(Mat3);
                                float tY = FPoint.Y;

                                // The pen's Y is the center line, not the middle of the
                                // delimiter's box. Moving by half the difference of the two
                                // extents targets that middle, so the stretched glyph spans the
                                // content.
                                if (node.CoordinateY_Up > node.CoordinateY_Down)
                                {
                                    tY += (node.CoordinateY_Up - node.CoordinateY_Down) / 2;
                                }
                                else if (node.CoordinateY_Down > node.CoordinateY_Up)
                                {
                                    tY -= (node.CoordinateY_Down - node.CoordinateY_Up) / 2;
                                }

                                // The transform multiplies Y by the scale, so Y is divided by it
                                // first. For example, 50 at a scale of 2.42 becomes about 20.66
                                // and lands back at 50 on the page. X is not scaled, so the pen
                                // still advances by the unscaled glyph width. The saved graphics
                                // state is restored so the scale affects only this glyph.
                                tY /= fix * Delimiter_Fix;
                                g.DrawString(dc.BeginChar, drawFont, brush, FPoint.X, tY, FStringFormat);   
                                FPoint.X = FPoint.X + textSize.Width;
                                g.Restore(grstate);
                            }
                            else
                            {
                                g.DrawString(dc.BeginChar, drawFont, brush, FPoint, FStringFormat);   
                                FPoint.X = FPoint.X + textSize.Width;
                            }
                            // The closing bracket's width is kept in dY for the step after the
                            // children, where the bracket is drawn and the pen moves past it.
                            subTextSize = MeasureMathFont(dc.EndChar, g, drawFont);
                            dY = subTextSize.Width;
                            break;
                        case EquationNodeType.NaryEquation:
                            NaryEquationNode nNode2 = (NaryEquationNode)node;
                            // An empty operator string draws nothing, but the node still occupies
                            // its measured column.
                            if (nNode2.NaryOperator != "")
                            {
                                _Width = drawFont.Size * GetFixNary(subDepth, fractionDepth, nNode2.NaryGrow);
                                efont = new Font(drawFont.Name, _Width, drawFont.Style);
                                // In beside mode, the operator is drawn at the pen, and the pen
                                // moves past it and FixWidth so the limits follow. In stacked
                                // mode, the operator is centered in the column, shifted left by
                                // twice FixWidth, and then X is restored; the superscript's
                                // closing step later advances past the column. The variable fix
                                // holds the saved X here.
                                if (nNode2.LimitLocation == EquationLimitLocationType.SubSup
                                    || subDepth > 0 || fractionDepth > 0)
                                {
                                    g.DrawString(nNode2.NaryOperator, efont, brush, FPoint, FStringFormat);
                                    FPoint.X = FPoint.X + nNode2.AccentCharWidth + nNode2.FixWidth;
                                }
                                else
                                {
                                    fix = FPoint.X;
                                    AdjustX(nNode2.AccentCharWidth, nNode2.NaryPrWidth);
                                    FPoint.X -= nNode2.FixWidth * 2;
                                    g.DrawString(nNode2.NaryOperator, efont, brush, FPoint, FStringFormat);
                                    FPoint.X = fix;
                                }
                            }

                            break;
                        case EquationNodeType.Limit:
                            // A lower limit drops by half the base height plus its own room above
                            // center, so it sits just below the base. An upper limit rises by the
                            // mirror amount.
                            LimLowUppEquationNode lieqNode = (LimLowUppEquationNode)parentNode;
                            dY = lieqNode.baseHeight / 2;
                            if (parentNode.EquationType == EquationNodeType.LowerLimit)
                            {
                                FPoint.Y += dY + node.CoordinateY_Down;
                            }
                            else
                            {
                                FPoint.Y -= dY + node.CoordinateY_Up;
                            }
                            break;
                        case EquationNodeType.ArrayEquation:

                            break;
                        case EquationNodeType.FunctionName:
                        case EquationNodeType.MathematicalEquation:
                        case EquationNodeType.FractionEquation:
                        case EquationNodeType.FunctionEquation:

                        case EquationNodeType.SuperscriptEquation:
                        case EquationNodeType.SubscriptEquation:
                            break;
                        case EquationNodeType.MatrixRow:

                            break;
                        case EquationNodeType.RadicalEquation:

                            break;
                        default: break;
                    }

            i = 0;
            // Children are drawn with the same depth increments as MeasureNodeSize. This must stay
            // in step with measurement, or script font sizes and the OperatorFixInfos read by
            // DrawR would not match.
            foreach (FontSetting fontSetting in node.Nodes)
            {
                FontSetting thissubnode = (FontSetting)fontSetting;
                EquationNode subsubnode = (EquationNode)thissubnode;
                switch (subsubnode.EquationType)
                {
                    case EquationNodeType.EquationParagraph:
                        EquationNodeParagraph mNode = (EquationNodeParagraph)thissubnode;
                        // A nested paragraph is drawn by a new instance, whose pen starts at X 0
                        // with Y taken from the nested paragraph's own extent. This instance's pen
                        // is therefore not moved by the nested drawing.
                        EquationsDraw ed2 = new EquationsDraw();
                        ed2.DrawEquation(g, mNode, subDepth, fractionDepth);
                        break;
                    case EquationNodeType.Superscript:
                    case EquationNodeType.Subscript:
                    case EquationNodeType.Degree:
                    case EquationNodeType.Limit:
                        DrawOMath(g, subsubnode, i, subDepth + 1, fractionDepth);
                        break;
                    case EquationNodeType.FractionEquation:
                        DrawOMath(g, subsubnode, i, subDepth, fractionDepth + 1);
                        break;
                    case EquationNodeType.Text:
                        TextRunEquationNode rNode = (TextRunEquationNode)thissubnode;
                        // Text runs are drawn by DrawR, which advances the shared pen by the run's
                        // width itself.
                        DrawR(g, rNode, subDepth, fractionDepth);

                        break;
                    default:
                        DrawOMath(g, subsubnode, i, subDepth, fractionDepth);
                        break;
                }
                i++;
            }
                    switch (node.EquationType)
                    {                   
                        case EquationNodeType.DelimiterEquation:
                            // The closing bracket reuses the opening bracket's scale decision and
                            // centering, carried in IsDrawDelimiterFix and fix. The pen then moves
                            // by the closing glyph width saved in dY.
                            if (IsDrawDelimiterFix)
                            {
                                var scale = new SizeF(1, fix * Delimiter_Fix);
                                //画之前X Y缩放
                                GraphicsState grstate = g.Save();
                                Matrix Mat3 = new Matrix();
                                Mat3.Scale(scale.Width, scale.Height, MatrixOrder.Prepend);
                                g.MultiplyTransform(Mat3);
                                float tY = FPoint.Y;

                                if (node.CoordinateY_Up > node.CoordinateY_Down)
                                {
                                    tY += (node.CoordinateY_Up - node.CoordinateY_Down) / 2;
                                }
                                else if (node.CoordinateY_Down > node.CoordinateY_Up)
                                {
                                    tY -= (node.CoordinateY_Down - node.CoordinateY_Up) / 2;
                                }
                                tY /= fix * Delimiter_Fix;
                                g.DrawString(((DelimiterEquationNode)node).EndChar, drawFont,
                                        brush, FPoint.X, tY, FStringFormat);
                                FPoint.X = FPoint.X + dY;
                                g.Restore(grstate);
                            }
                            else
                            {        
                                g.DrawString(((DelimiterEquationNode)node).EndChar, drawFont,
                                 brush, FPoint, FStringFormat);
                                FPoint.X = FPoint.X + dY; 
                            }
                            break;
                        default:
                            break;
                    }
            // The pen returns to its entry point before this node's own advance. Whatever the
            // children moved is discarded, and only the cases below decide where the next sibling
            // begins.
            FPoint.X = _pX;
            FPoint.Y = _pY;
            switch (node.EquationType)
            {

                case EquationNodeType.ArrayEquation:
                    FPoint.X += node.Size.Width;
                    break;
                case EquationNodeType.FractionEquation:
                    FractionEquationNode fNode3 = (FractionEquationNode)node;
                    switch (fNode3.FractionType)
                    {
                        case EquationFractionType.Bar:
                            // The bar runs along the center line, inset into the fraction's
                            // padding: 0.55 of it on the left and 0.2 on the right. With FixWidth
                            // 4 and a width of 30, it spans from X + 2.2 to X + 29.2.
                            var pen = new GarmenixPen(tcolor);
                            pen.Width = GetPenWidthFromFont(drawFont);
                            g.DrawLine(pen, FPoint.X + fNode3.FixWidth * 0.55f, FPoint.Y,
                                FPoint.X + node.Size.Width - fNode3.FixWidth * 0.2f, FPoint.Y);
                            break;
                        default: break;
                    }
                    FPoint.X += node.Size.Width;
                    break;
                case EquationNodeType.Numerator:
                    // For linear and skewed fractions, the slash is drawn right after the
                    // numerator, and the pen is left past it, where the denominator starts. That
                    // is why the numerator's advance happens here rather than by the default rule.
                    FractionEquationNode fNode2 = (FractionEquationNode)parentNode;
                    switch (fNode2.FractionType)
                    {
                        case EquationFractionType.Skewed:
                        case EquationFractionType.Linear:
                            FPoint.X += node.Size.Width;
                            subTextSize = MeasureMathFont("/", g, drawFont);
                            g.DrawString("/", drawFont, brush, FPoint, FStringFormat);      
                            FPoint.X += subTextSize.Width;
                            break;
                        default: break;
                    }
                    break;
                case EquationNodeType.Superscript:
                    // After the upper limit, the pen moves past the operator column, so a base
                    // drawn afterward starts beside it. In beside mode the pre step already
                    // advanced over the operator glyph, so only the remaining column width is
                    // added here.
                    if (parentNode.EquationType == EquationNodeType.NaryEquation)
                    {
                        NaryEquationNode n2 = (NaryEquationNode)parentNode;
                        if (n2.LimitLocation == EquationLimitLocationType.SubSup
                             || subDepth > 1 || fractionDepth > 0)
                        {
                            FPoint.X += n2.NaryPrWidth - n2.AccentCharWidth;
                        }
                        else
                        {
                            FPoint.X += n2.NaryPrWidth;
                        }
                    }
                    break;
                case EquationNodeType.Degree:
                    // The radical sign is drawn here, after the degree subtree, so a radical gets
                    // its sign only through its Degree child. The sign's top-left corner sits
                    // above the base by the base's room above the line plus the overbar lift.
                    // Horizontally it sits right of the degree plus half the stroke width, or
                    // right by the full stroke width when the degree is hidden. These offsets
                    // match the widths added in MeasureNodeSize.
                    RadicalEquationNode RadNode = (RadicalEquationNode)parentNode;
                    var tmp_x = FPoint.X;
                    var tmp_y = FPoint.Y;
                    var h = RadNode.baseHeight + RadNode.RadFixHeight;
                    FPoint.Y -= RadNode.CoordinateY_Down_Base + RadNode.RadFixHeight;

                    if (RadNode.degHide)
                    {
                        FPoint.X = FPoint.X + RadNode.RadFixWidth;
                        DrawRadicalSign(g, tcolor, FPoint, RadNode.baseWidth, h, RadNode.RadFixWidth);
                        FPoint.Y = tmp_y;
                    }
                    else
                    {
                        FPoint.X = FPoint.X + RadNode.degWidth + RadNode.RadFixWidth / 2;
                        DrawRadicalSign(g, tcolor, FPoint, RadNode.baseWidth, h, RadNode.RadFixWidth);
                        FPoint.Y = tmp_y;
                    }
                    break;
                case EquationNodeType.Base:
                    // Under a limit construct, the pen moves by half the difference between the
                    // base and limit widths instead of advancing. A narrower limit drawn from this
                    // point is then centered on the base.
                    if (parentNode.EquationType == EquationNodeType.LowerLimit || parentNode.EquationType == EquationNodeType.UpperLimit)
                    {
                        LimLowUppEquationNode limNode = (LimLowUppEquationNode)parentNode;
                        FPoint.X += (limNode.baseWidth - limNode.limWidth) / 2;
                    }
                    else if (parentNode.EquationType == EquationNodeType.ArrayEquation)
                    {
                        // Array rows are stacked: each row leaves the pen one row height lower, at
                        // the same X.
                        FPoint.Y += node.Size.Height;
                    }
                    else if (IsDrawSelfX)
                    {
                        FPoint.X += node.Size.Width;
                    }
                    break;
                default:
                    if (IsDrawSelfX)
                    {
                        FPoint.X += node.Size.Width;
                    }
                    break;
            }
            brush.Dispose();
        }

        /// <summary>
        /// Bar thickness grows with the font. It is the size divided by 25.4, so 11 points gives
        /// about 0.43; bold multiplies it by 1.65, to about 0.71.
        /// </summary>
        float GetPenWidthFromFont(Font font)
        {
            float t_FontSizePenW = font.Size / 25.4f;
            if (font.Bold)
            {
                t_FontSizePenW *= 1.65f;
            }
            return t_FontSizePenW;
        }
         /// <summary>
         /// Returns a font with the same name and style at the given size.
         /// </summary>
         Font GetFontFromHeight(float  AHeight, Font AFont)
        {
            Font tmAFonprpt = new Font(AFont.Name,(AHeight) , AFont.Style);
            return tmAFonprpt;
        }
        /// <summary>
        /// Draws the radical sign from four strokes anchored at APoint, the left end of the
        /// overbar. A long stroke runs down and left by half WidthFix to the bottom, and the
        /// overbar runs across AWidth. A short hook goes from the bottom up and left, to 0.8
        /// WidthFix left and a third of WidthFix up, then on to WidthFix left and a fifth up. With
        /// APoint (100, 40), WidthFix 8 and height 24, the bottom is (96, 64) and the hook ends at
        /// (92, 62.4).
        /// </summary>
        void DrawRadicalSign(AbstractGraphics g, Color AColor, PointF APoint, float AWidth, float AHeight, float WidthFix)
        {
            float x1, y1;
            float x2, y2;
            float x3, y3;
            float x4;
            GarmenixPen pen = new GarmenixPen(AColor);
            x1 = APoint.X;
            y1 = APoint.Y;
            x2 = APoint.X - WidthFix / 2;
            y2 = APoint.Y + AHeight;

            x3 = APoint.X + AWidth;
            y3 = y1;

            g.DrawLine(pen, x1, y1, x2, y2);
            g.DrawLine(pen, x1, y1, x3, y3);

            x4 = APoint.X - WidthFix;
            y3 = y2 - WidthFix / 5;

            var x5 = APoint.X - WidthFix * 0.8f;
            float y35 = y2 - WidthFix / 3;
            g.DrawLine(pen, x2, y2, x5, y35);
            g.DrawLine(pen, x5, y35, x4, y3);
        }

        /// <summary>
        /// Every size in this class comes through here. Text is measured with a copy of the generic
        /// typographic format, and the height is shortened by GetMathFontHeightFixAxis. For
        /// example, a measured height of 20 at 11 points becomes 16.8. Both the measuring and the
        /// drawing pass use this method.
        /// </summary>
        SizeF MeasureMathFont(string tx, AbstractGraphics g, Font font)
        {
            SizeF s;
            using (var sf = new StringFormat(StringFormat.GenericTypographic))
                s = UtilDrawing.MeasureString(g, true, tx, font, sf);
            s.Height = s.Height * GetMathFontHeightFixAxis( font.Size );
            return s;
        }
       
        /// <summary>
        /// Height factor by font size: 0.84 up to 20 points, 0.82 above 20 up to 30, and 0.80 above
        /// 30.
        /// </summary>
        float  GetMathFontHeightFixAxis(float _fontSize )
        {
            float _fix = 1.0f;
            if (_fontSize <= 20)
            {
                _fix = 0.84f;
            }
            else if (_fontSize > 20 && _fontSize <= 30)
            {
                _fix = 0.82f;
            }
            else
            {
                _fix = 0.80f;
            }
            return _fix;
        }

        /// <summary>
        /// Trims the text and, when exactly one character remains and it is one particular code
        /// point, swaps in another glyph for drawing. DrawR applies this only where a run is drawn
        /// whole. The operator path reads tr.Text again, because the OperatorFixInfos indices refer
        /// to the untrimmed text.
        /// </summary>
        string ReplaceSpecialChr(string s)//替换字符
        {
            string tem = s.Trim();
            if (tem.Length == 1)
            {
                if (tem[0] == '\u2146')
                {                   
                    tem = "𝑑";
                }
            }
            return tem;
        }
        /// <summary>
        /// Draws one text run at the pen, using the same font and scaling as MeasureR, and advances
        /// X. At top script depth with recorded operators, the text is split at each operator in
        /// turn. Each step draws the text before the operator, an optional front gap, and the
        /// operator advanced by a plus-sign width. An optional back gap follows, and the text after
        /// the last operator comes at the end. Otherwise the run is drawn whole, and the pen moves
        /// by its measured width.
        /// </summary>
        void DrawR(AbstractGraphics g, TextRunEquationNode tr, int subDepth, int fractionDepth)
        {
            TextOptions tc;
            Font tmp_font, tmp_font2;
            Color tcolor;
            SizeF textSize, subTextSize;
            string tx, OLtx, tx2, tx3;
            int i, j;
            EquationNode parentNode = tr.ParentNode;
            if (tr.TextFont != null)
            {
                tc = tr.TextFont;
            }
            else
            {
                tc = GetTextFontFromNode(parentNode);
            }
            tmp_font = GetFontFromTextFont(tc);
            tmp_font2 = new Font(tmp_font.Name, tmp_font.Size * GetSizeFix(subDepth), tmp_font.Style);
            tcolor = tc.Color;
            SolidBrush brush = new SolidBrush(tcolor);
            tx = ReplaceSpecialChr(tr.Text);
            textSize = tr.Size;
            if (subDepth == 0)
            {
                // OFCount is the index of the last operator record; -1 means there are none.
                int OFCount = tr.OperatorFixInfos.Count - 1;
                if (OFCount > -1)
                {
                    tx = tr.Text;
                    SizeF tSizeO = MeasureMathFont("+", g, tmp_font2);
                    float NoFix = tSizeO.Width * Oper_Fix;
                    int txlength = tx.Length;
                    OperatorFixInfo operatorFixInfo = (OperatorFixInfo)tr.OperatorFixInfos[0];
                    i = operatorFixInfo.Index;
                    OLtx = tx.Substring(0, i);
                    if (OLtx.Length > 0)
                    {
                        subTextSize = MeasureMathFont(OLtx, g, tmp_font2);
                        g.DrawString(OLtx, tmp_font2, brush, FPoint, FStringFormat);
                        FPoint.X = FPoint.X + subTextSize.Width;
                    }
                    if (operatorFixInfo.FrontFix == 1)
                    {
                        FPoint.X = FPoint.X + NoFix;
                    }

                    tx2 = tx.Substring(i, 1);
                    g.DrawString(tx2, tmp_font2, brush, FPoint, FStringFormat);
                    FPoint.X = FPoint.X + tSizeO.Width;

                    if (operatorFixInfo.BackFix == 1)
                    {
                        FPoint.X = FPoint.X + NoFix;
                    }

                    // A single operator is followed directly by the rest of the run; for 'x-1',
                    // that is '1'.
                    if (OFCount == 0)
                    {
                        //最后一个 后面没有运算符
                        if (txlength > i + 1)
                        {
                            tx3 = tx.Substring(i + 1, txlength - i - 1);
                            subTextSize = MeasureMathFont(tx3, g, tmp_font2);
                            g.DrawString(tx3, tmp_font2, brush, FPoint, FStringFormat);     
                            FPoint.X = FPoint.X + subTextSize.Width;
                        }
                    }
                    else
                    {
                        // Operators between the first and the last are handled in this loop, each
                        // preceded by the text since the previous operator. With only two
                        // operators the loop does not run, and the last-operator step below
                        // follows the first directly. For 'a+b-c', the steps draw 'a', '+', 'b',
                        // '-' and 'c'.
                        if (OFCount > 1)
                        {
                            for (int s = 1; s < OFCount; s++)
                            {
                                j = i;
                                operatorFixInfo = (OperatorFixInfo)tr.OperatorFixInfos[s];
                                i = operatorFixInfo.Index;

                                // The segment lies strictly between two operators. Adjacent
                                // operators give an empty segment, and nothing is drawn for it.
                                OLtx = tx.Substring(j + 1, i - j - 1);
                                if (OLtx.Length > 0)
                                {
                                    subTextSize = MeasureMathFont(OLtx, g, tmp_font2);
                                    g.DrawString(OLtx, tmp_font2, brush, FPoint, FStringFormat);      
                                    FPoint.X = FPoint.X + subTextSize.Width;
                                }

                                tx2 = tx.Substring(i, 1);

                                if (operatorFixInfo.FrontFix == 1)
                                {
                                    FPoint.X = FPoint.X + NoFix;
                                }

                                g.DrawString(tx2, tmp_font2, brush, FPoint, FStringFormat);     
                                FPoint.X = FPoint.X + tSizeO.Width;
                                if (operatorFixInfo.BackFix == 1)
                                {
                                    FPoint.X = FPoint.X + NoFix;
                                }

                            }
                        }
                        j = i;
                        operatorFixInfo = (OperatorFixInfo)tr.OperatorFixInfos[OFCount];
                        i = operatorFixInfo.Index;

                        OLtx = tx.Substring(j + 1, i - j - 1);

                        if (OLtx.Length > 0)
                        {
                            subTextSize = MeasureMathFont(OLtx, g, tmp_font2);
                            g.DrawString(OLtx, tmp_font2, brush, FPoint, FStringFormat);  
                            FPoint.X = FPoint.X + subTextSize.Width;
                        }

                        tx2 = tx.Substring(i, 1);
                        if (operatorFixInfo.FrontFix == 1)
                        {
                            FPoint.X = FPoint.X + NoFix;
                        }
                        g.DrawString(tx2, tmp_font2, brush, FPoint, FStringFormat);     
                        FPoint.X = FPoint.X + tSizeO.Width;

                        if (operatorFixInfo.BackFix == 1)
                        {
                            FPoint.X = FPoint.X + NoFix;
                        }


                        OLtx = tx.Substring(i + 1, txlength - i - 1);
                        if (OLtx.Length > 0)
                        {
                            subTextSize = MeasureMathFont(OLtx, g, tmp_font2);
                            g.DrawString(OLtx, tmp_font2, brush, FPoint, FStringFormat);  
                            FPoint.X = FPoint.X + subTextSize.Width;
                        }


                    }

                }
                else
                {
                    //没有Operator
                    g.DrawString(tx, tmp_font2, brush, FPoint, FStringFormat);  
                    // Without operators, MeasureR added no gaps, so the measured width matches the
                    // drawn string.
                    FPoint.X = FPoint.X + textSize.Width;
                }
            }
            else
            {
                // Inside scripts no gaps were computed, so the run is drawn whole at the smaller
                // font.
                g.DrawString(tx, tmp_font2, brush, FPoint, FStringFormat);   
                FPoint.X = FPoint.X + textSize.Width;
            }
            brush.Dispose();
        }

        Color GetDefColor(Color c)
        {
            if (c == Color.Empty)
                return Color.Black;
            else
                return Color.Red;
        }

        
        /// <summary>
        /// Font for a node, from its own or its nearest ancestor's text options, or a default 11
        /// point regular math font when no node up the chain has options.
        /// </summary>
        Font GetFontFromNode(EquationNode node)
        {
          
            TextOptions tc = GetTextFontFromNode(node);
            if (tc != null)
            {
                return GetFontFromTextFont(tc);
            }
            else
            {
                return GetDefMathFont();
            }
        }
        Font GetDefMathFont()
        {
            Font tFont= new Font("Cambria Math", 11, FontStyle.Regular);
            return tFont;
        }
        /// <summary>
        /// Walks up the parent chain until it finds a node with m_Font set and returns that node's
        /// TextOptions. Returns null once it passes the root without finding one.
        /// </summary>
        TextOptions GetTextFontFromNode(EquationNode node)
        {
            if (node.m_Font != null)
            {
                return node.TextOptions;
            }
            else
            {
                if (node.ParentNode != null && node.ParentNode != null)
                {
                    return GetTextFontFromNode(node.ParentNode);
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Builds the drawing font from text options. A size of zero or less becomes 11, only bold
        /// and strikeout are carried into the style, and the family is always the fixed math font
        /// name.
        /// </summary>
        Font GetFontFromTextFont(TextOptions tf)
        {
            FontStyle tfs;
            float s;
            s = tf.Size;
            if (s <= 0)
            {
                s = 11;
            }
            tfs = FontStyle.Regular;
            if (tf.IsBold)
            {
                tfs |= FontStyle.Bold;
            }
            if (tf.StrikeType != TextStrikeType.None)
            {
                tfs |= FontStyle.Strikeout;
            }
            string fname = "Cambria Math";
            Font t = new Font(fname, s, tfs);
            return t;
        }
    }
}
