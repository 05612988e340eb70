/*
 * Lays out a bordered, optionally filled box of paragraphs at an absolute or flow position,
 * splitting its content across one or more columns, and saves and loads it as XML. LayoutBlock
 * works out the box origin, draws background and image, then calls CreateColumns, which lays out
 * each column through a BaseParagraphFactory and tracks the tallest column and the largest footer
 * height. When a column after the first produced footer content, LayoutBlock restores cloned
 * copies of the body and footer paragraphs and lays out again, calling UpdateFooter if the footer
 * lost paragraphs. The Width setter and Clone both depend on ColumnInfo already existing, which
 * both constructors guarantee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Operators;
using DraneZo.Text;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents DraneZo.FloatingBox, it can hold and position paragraphs with absolute coordinates
    /// </summary>
    public class FloatingBox : BaseParagraph
    {
        /// <summary>
        /// Create new instance of the FloatingBox object.
        /// </summary>
        public FloatingBox()
        {
            // A new box repeats by default; WriteToXml writes the isNeedRepeating attribute only
            // when this is false.
            IsNeedRepeating = true;
            // ColumnInfo must exist before any Width assignment, because the Width setter writes
            // into it.
            ColumnInfo = new ColumnInfo();
        }


        /// <summary>
        /// Create new instance of the FloatingBox object.
        /// </summary>
        /// <param name="width">Floating Box width.</param>
        /// <param name="height">Floating Box height.</param>
        public FloatingBox(float width, float height)
        {
            IsNeedRepeating = true;
            ColumnInfo = new ColumnInfo();
            // Goes through the Width setter, so the box becomes one column exactly this wide.
            Width = width;
            Height = height;
        }
 
        /// <summary>
        /// Get or set DraneZo.ColumnInfo object. Defines columns within the Floating Box.
        /// </summary>
        public ColumnInfo ColumnInfo { get; set; }


        /// <summary>
        /// Get or set Floating Box width.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                // Setting a width replaces any column layout with a single column of that width.
                // For example, Width = 200 gives ColumnCount 1 and ColumnWidths "200". Assign
                // ColumnInfo afterwards if more than one column is wanted.
                _isWidth = true;
                ColumnInfo.ColumnCount = 1;
                ColumnInfo.ColumnWidths = value.ToString();
                _width = value;
            }
        }


        /// <summary>
        /// Get or set Floating Box height.
        /// </summary>
        public double Height
        {
            get { return _height; }
            set
            {
                // Marks the height as explicit; layout then uses it as the starting box height and
                // as the lower bound for each column.
                _isHeight = true;
                _height = value;
            }
        }

        /// <summary>
        /// Get or set value indicating, whether FloatingBox must repeating on all pages (true) or not (false).
        /// </summary>
        public bool IsNeedRepeating
        {
            get { return _isNeedRepeating; }
            set { _isNeedRepeating = value; }
        }

        /// <summary>
        /// Get Paragraph in PDF.NET paragraph constructor. 
        /// </summary>
        public Paragraphs Paragraphs
        {
            get { return _paragraphs; }
            set { _paragraphs = value; }
        }

        /// <summary>
        /// Get or set Floating Box border.
        /// </summary>
        public BorderInfo Border
        {
            get { return _border; }
            set { _border = value; }
        }

        /// <summary>
        /// Get or set background color.
        /// </summary>
        public Color BackgroundColor
        {
            get { return _bgColor; }
            set { _bgColor = value; }
        }

        /// <summary>
        /// Get or set background image.
        /// </summary>
        public Image BackgroundImage
        {
            get { return _bgImage; }
            set { _bgImage = value; }
        }

        /// <summary>
        /// Get or set Padding.
        /// </summary>
        public MarginInfo Padding
        {
            get { return _padding; }
            set { _padding = value; }
        }

        public ParagraphPositioningMode PositioningMode
        {
            get { return _positioningMode; }
            set { _positioningMode = value;}
        }
 
        public double Left
        {
            get { return _left; }
            set { _left = value;}
        }
    
        public double Top
        {
            get { return _top; }
            set { _top = value;}
        }

        #region ICloneable Members

        /// <returns>
        /// A new object that is a copy of the current instance.
        /// </returns>
        public override object Clone()
        {
            // The copy takes the background colour, a cloned border, the repeat flag, cloned
            // paragraphs and padding, the background image, position, size and columns.
            var fl = new FloatingBox();
            // The new instance already has its own ColumnInfo from the constructor, so column
            // settings are copied into it field by field further down.
            fl.BackgroundColor = BackgroundColor;
            if (Border != null)
            {
                // The border is cloned, while the background colour and image are shared with the
                // source.
                fl.Border = Border.Clone() as BorderInfo;
            }
            fl.IsNeedRepeating = IsNeedRepeating;
            fl.Paragraphs = Paragraphs?.Clone() as Paragraphs;
            fl.Padding = Padding?.Clone() as MarginInfo;
            fl.BackgroundImage = BackgroundImage;
            fl.PositioningMode = PositioningMode;
            fl.Left = Left;
            fl.Top = Top;
            // Size is copied through the backing fields rather than the Width setter, so the
            // copied column settings are not reset to a single column.
            fl._width = _width;
            fl._isWidth = _isWidth;
            fl._height = _height;
            fl._isHeight = _isHeight;
            if (ColumnInfo == null)
            {
                fl.ColumnInfo = null;
            }
            else
            {
                fl.ColumnInfo.ColumnCount = ColumnInfo.ColumnCount;
                fl.ColumnInfo.ColumnWidths = ColumnInfo.ColumnWidths;
                fl.ColumnInfo.ColumnSpacing = ColumnInfo.ColumnSpacing;
            }

            return fl;
        }

        /// <summary>
        /// Lays out each column in turn, left to right, and returns true when a column other than
        /// the first produced footer height. On return, width holds the width of the last column
        /// processed, and tmpHeight holds the largest column height seen. Column x offsets
        /// accumulate width plus gap; for widths [100, 150] and a gap of 10, column 0 starts at
        /// pageLeft and column 1 at pageLeft + 110.
        /// </summary>
        private bool CreateColumns(double[] listOfWidth, double gap,
            MarginInfo marginInfo,
            ref double width, ref double tmpHeight,
            Page page, List<Operator> commands,
            double pageLeft, double pageTop,
            double pageWidth, ref bool shouldReplaceFooter, ref double maxFooterHeight, bool canSplitColumn)
        {
            var containsBrokenColumn = false;
            var tmpLeft = 0.0;
            for (var i = 0; i < ColumnInfo.ColumnCount; i++)
            {
                width = listOfWidth[i];
                // Each column gets its own table carrying the box Top, with marked content id -1.
                var t = new Table();
                t.Top = Convert.ToSingle(Top);
                t.SetMarkedContentId(-1);

                // The lower bound is pageTop - _height when a height was set explicitly, otherwise
                // the pageWidth argument as passed.
                var fragment = new BaseParagraphFactory(
                    page,
                    Paragraphs,
                    commands, width,
                    pageTop - pageWidth,
                    marginInfo, pageLeft + tmpLeft, pageTop, true, false,
                    true, false,
                    HorizontalAlignment,
                    HorizontalAlignment != HorizontalAlignment.Left,
                    VerticalAlignment, _isHeight ? pageTop - _height : pageWidth, t);

                // Each column starts from the largest footer height reached by the columns laid
                // out before it.
                fragment.SetSectionMaxFooterHeight(maxFooterHeight);

                var result = fragment.Create();

                
                if (fragment.GetFooterHeight() > maxFooterHeight)
                    maxFooterHeight = fragment.GetFooterHeight();

                // A second or later column that reaches into the footer makes the caller redo the
                // layout.
                if (i >= 1 && fragment.GetFooterHeight() > 0)
                    containsBrokenColumn = true;

                // The column height is the distance from pageTop down to the section height. For
                // example, pageTop 700 and section height 550 give 150; the largest such value is
                // kept.
                if (tmpHeight < pageTop - fragment.GetSectionHeight())
                {
                    tmpHeight = pageTop - fragment.GetSectionHeight();
                }
                // If the last column of a repeating box did not complete, the caller's flag turns
                // false, and LayoutBlock returns that flag.
                if (!result && _isNeedRepeating && i == ColumnInfo.ColumnCount - 1)
                {
                    shouldReplaceFooter = false;
                }

                // When splitting columns is not allowed and a column completes, the remaining
                // paragraphs are cleared and no further columns are laid out.
                if (result && !canSplitColumn)
                {

                    Paragraphs.Clear();
                    break;
                }

                tmpLeft += listOfWidth[i] + gap;
            }

            return containsBrokenColumn;
        }

        /// <summary>
        /// Repeats the column layout while the footer holds fewer than footerParagraphsNum
        /// paragraphs. Each pass lowers the footer height limit by 10 (for example 60, then 50,
        /// then 40) and restores body and footer paragraphs from the saved copies. It then writes
        /// the final limit to the footer and updates it.
        /// </summary>
        private void UpdateFooter(Page page,
            Paragraphs savedParagraphs,
            Paragraphs savedFooterParagraphs,
            int footerParagraphsNum, double[] listOfWidth, double gap,
            ref double width, ref double tmpHeight,
            double pageLeft, double height,
            MarginInfo marginInfo,
            double pageWidth, List<Operator> commands,
            double maxFooterHeight, bool canSplitColumn)
        {
            commands.Clear();
            var shouldReplaceFooter = true;
            while (page.Footer.GetParagraphs().Count < footerParagraphsNum)
            {
                commands.Clear();
                maxFooterHeight -= 10;
                // A local copy is passed by ref, so CreateColumns cannot change the per-pass
                // decrement of maxFooterHeight.
                double footerHeight = maxFooterHeight;
                Paragraphs = savedParagraphs.Clone() as Paragraphs;
                page.Footer.SetBodyParagraphs(savedFooterParagraphs == null
                    ? new Paragraphs()
                    : savedFooterParagraphs.Clone() as Paragraphs);
                CreateColumns(listOfWidth, gap, marginInfo, ref width,
                    ref tmpHeight,
                    page, commands,
                    pageLeft, height,
                    pageWidth, ref shouldReplaceFooter,
                    ref footerHeight, canSplitColumn);
            }
            page.Footer.SetSectionMaxFooterHeight(maxFooterHeight);
            page.Footer.UpdateFooterAfterSaving(true);
        }

        /// <summary>
        /// Places the box, draws it and lays out its columns, then advances the caller's left/top
        /// only in Static mode. It returns the footer flag that CreateColumns may clear: true
        /// unless the last column of a repeating box did not complete. The loop body runs once and
        /// ends at the break.
        /// </summary>
        internal bool LayoutBlock(ref double left, ref double top, double heightWithoutMargin, double rightMargin,
            MarginInfo marginInfo, Page page, double lineCorrection, List<Operator> mergeCommands,
            bool clipToFooter)
        {
            bool isFullWidth;
            double height,
                tmpHeight;
            MarginInfo margin;
            List<Operator> commands;
            Paragraphs savedParagraphParagraphs, savedFooterParagraphs;
            double width,
                gap,
                width2;
            double[] columnInfoArr;
            ParagraphPositioningMode mode;
            Paragraphs paragraphCollection;

            isFullWidth = true;
            // Default width is the space between the given right edge and the left and right
            // margins; it is used as the column width when neither Width nor ColumnWidths is set.
            width = rightMargin - marginInfo.Left - marginInfo.Right;
            // An explicit height is the minimum box height; otherwise the box grows only to the
            // tallest column.
            tmpHeight = _isHeight ? _height : 0;

            while (true)
            {
                margin = Padding.Clone() as MarginInfo;
                double heightTmp = 0;
                mode = PositioningMode;
                // Only Absolute mode takes this branch. Here y is measured down from the page top;
                // for example, page height 842, Top 100 and margin top 36 give 706.
                if (mode != ParagraphPositioningMode.Static && mode == ParagraphPositioningMode.Absolute)
                {
                    width2 = marginInfo.Left + Left;
                    height = page.Rect.Height - Top - marginInfo.Top;
                }
                else
                {
                    width2 = left;
                    height = top;
                    // A nonzero Left or Top overrides the flow position with the same formula, but
                    // heightTmp remembers the flow top so Static layout can restore it afterwards.
                    if (Left != 0 || Top != 0)
                    {
                        heightTmp = height;
                        width2 = Left + marginInfo.Left;
                        height = page.Rect.Height - Top - marginInfo.Top;
                    }
                }
                // The negative height makes the background extend downward from the top-left
                // origin.
                Table.DrawBackground(new Point(width2, height), _width, -_height, BackgroundColor, mergeCommands, default(FillMode3), 0);
                if (BackgroundImage != null)
                {
                    Page.DrawImage(BackgroundImage, _width, _height, width2, height, mergeCommands, page);
                }
                if (!_isWidth && ColumnInfo.ColumnWidths == null)
                {
                    ColumnInfo.ColumnWidths = width.ToString();
                }
                columnInfoArr = Table.ParseColumnWidths(ColumnInfo.ColumnWidths, 1000, false);
                // Only the first parsed spacing value is used as the gap between every pair of
                // columns.
                gap = Table.ParseColumnWidths(ColumnInfo.ColumnSpacing, 1000, false)[0];
                savedParagraphParagraphs = null;
                paragraphCollection = null;
                // With several columns, the body and footer paragraphs are cloned before the first
                // pass so a second pass can start from the same content. CreateColumns can only
                // return true when there are at least two columns, so these copies exist whenever
                // the redo branch runs.
                if (ColumnInfo.ColumnCount > 1)
                {
                    savedParagraphParagraphs = Paragraphs.Clone() as Paragraphs;
                    if (page.Footer != null)
                    {
                        paragraphCollection = page.Footer.GetParagraphs().Clone() as Paragraphs;
                    }
                }
                commands = new List<Operator>();
                double maxFooterHeight = 0;
                if (CreateColumns(columnInfoArr, gap, margin, ref width, ref tmpHeight, page, commands, width2, height, lineCorrection, ref isFullWidth, ref maxFooterHeight, clipToFooter))
                {
                    // The first pass is discarded and rerun from the saved content. It is seeded
                    // with the footer height the first pass reached, so every column reserves that
                    // footer space.
                    commands.Clear();
                    Paragraphs = savedParagraphParagraphs.Clone() as Paragraphs;
                    // Records the footer paragraphs the first pass produced, so their count can be
                    // compared after the rerun.
                    savedFooterParagraphs = page.Footer.GetParagraphs().Clone() as Paragraphs;
                    page.Footer.SetBodyParagraphs(paragraphCollection == null
                        ? new Paragraphs()
                        : paragraphCollection.Clone() as Paragraphs);
                    CreateColumns(columnInfoArr, 
                        gap, 
                        margin, 
                        ref width, 
                        ref tmpHeight, 
                        page,                         
                        commands,
                        width2,
                        height,
                        lineCorrection,
                        ref isFullWidth,
                        ref maxFooterHeight,
                        clipToFooter);
                    // If the rerun left fewer footer paragraphs than the first pass, UpdateFooter
                    // shrinks the footer height until the count is restored.
                    if (page.Footer.GetParagraphs().Count < savedFooterParagraphs.Count)
                    {
                        UpdateFooter(page, savedParagraphParagraphs,
                                     paragraphCollection, savedFooterParagraphs.Count,
                                     columnInfoArr, gap, 
                                     ref width, 
                                     ref tmpHeight,
                                     width2, 
                                     height, 
                                     margin,
                                     lineCorrection, commands, maxFooterHeight,
                                     clipToFooter);
                    }
                }
                mergeCommands.AddRange(commands);
                // The border and change rectangle use the width of the last column laid out and
                // the largest column height.
                Table.DrawBorder(Border, new Point(width2, height), new Point(width2 + width, height - tmpHeight), mergeCommands, BorderCornerStyle.None);
                SetChanges(page, new Rectangle(width2, height, width2 + width, height - tmpHeight, true));
                height = height - tmpHeight;
                if (!clipToFooter)
                {
                    // Once laid out without footer clipping, Top is cleared so later layouts of
                    // this box do not use the Top offset branch.
                    Top = 0;
                }
                // Only Static mode moves the caller's position: to the box bottom, or back to the
                // saved flow top when an offset was applied, provided that top was nonzero.
                if (mode == ParagraphPositioningMode.Static)
                {
                    if (heightTmp != 0)
                    {
                        height = heightTmp;
                    }
                    left = width2;
                    top = height;                    
                }
                break;
            }
            return isFullWidth;
        }

        #endregion

        #region Save

        /// <summary>
        /// Attributes are written only when they differ from their defaults, and all come before
        /// any child element, as XmlWriter requires. The border element and the child paragraphs
        /// follow inside the same FloatingBox element.
        /// </summary>
        internal override void WriteToXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement("FloatingBox");
            if (BackgroundColor != null)
            {
                writer.WriteAttributeString("bg", BackgroundColor.ToString());
            }
            if (Left != 0)
            {
                writer.WriteAttributeString("left", "" + Left);
            }
            if (Top != 0)
            {
                writer.WriteAttributeString("top", "" + Top);
            }

            if (Width != 0)
            {
                writer.WriteAttributeString("width", "" + Width);
            }

            if (Height != 0)
            {
                writer.WriteAttributeString("height", "" + Height);
            }
            if (!IsNeedRepeating)
            {
                writer.WriteAttributeString("isNeedRepeating", "" + IsNeedRepeating);
            }

            base.WriteToXml(writer);

            if (Border != null)
            {
                writer.WriteStartElement("border");
                Border.WriteXml(writer);
                writer.WriteEndElement();
            }

            foreach (BaseParagraph paragraph in Paragraphs)
            {
                paragraph.WriteToXml(writer);
            }

            writer.WriteEndElement();
        }

        #endregion
        #region Read

        internal override void ReadXml(System.Xml.XmlReader reader)
        {
            #region TableAttributes
 // Each attribute is applied through its property, so "width" also resets the box to one column of
 // that width. Unknown attribute names are passed to the base class while the reader sits on that
 // attribute.
 for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "bg":
                        BackgroundColor = Color.Parse(reader.Value);
                        break;
                    case "left":
                        Left = Convert.ToDouble(reader.Value);
                        break;
                    case "top":
                        Top = Convert.ToDouble(reader.Value);
                        break;
                    case "width":
                        Width = Convert.ToDouble(reader.Value);
                        break;
                    case "height":
                        Height = Convert.ToDouble(reader.Value);
                        break;
                    case "isNeedRepeating":
                        IsNeedRepeating = Convert.ToBoolean(reader.Value);
                        break;
                    default:
                        base.ReadXml(reader);
                        break;
                }
            }
#endregion
 
            // skipFlag makes the next pass examine the node a child reader stopped on, instead of
            // reading past it.
            bool skipFlag = false;
            while (skipFlag || reader.Read())
            {
                skipFlag = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:

                        if (reader.Name == "border")
                        {
                            Border = new BorderInfo();
                            Border.ReadXml(reader);
                            skipFlag = true;
                        }
                        else if (reader.Name == StringTable5.Lookup(-844174868))
                        {
                            base.ReadXml(reader);
                        }
                        else
                        {
                            if (reader.Name == "paragraph")
                                skipFlag = true;

                            var p = BaseParagraphFactory.FromName(reader.Name);
                            p.ReadXml(reader);
                            this.Paragraphs.Add(p);
                        }

                        break;
                    // The first end element reached at this level ends the read.
                    case XmlNodeType.EndElement:
                        return;

                }
            }
        }
        #endregion

        #region Private members

        private double _width = 0;
        private double _height = 0;
        /// <summary>
        /// These record whether Width and Height were set explicitly, so a value of 0 can be told
        /// apart from "not set".
        /// </summary>
        private bool _isWidth;
        private bool _isHeight;
        /// <summary>
        /// The field starts false, but both constructors set the property to true.
        /// </summary>
        private bool _isNeedRepeating;
        private MarginInfo _padding = new MarginInfo();
        private Paragraphs _paragraphs = new Paragraphs();
        private BorderInfo _border;
        private Color _bgColor;
        private Image _bgImage;
        private ParagraphPositioningMode _positioningMode;
        private double _left;
        private double _top;
        
        #endregion
    }
}
