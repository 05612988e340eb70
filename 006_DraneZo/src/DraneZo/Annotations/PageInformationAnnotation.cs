namespace DraneZo.Annotations
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DraneZo.Operators;
    using DraneZo.Text;

    /// <summary>
    /// Represents PDF Page information <see cref="Annotation"/> that displays page separation marks on printed documents.
    /// </summary>
    /// <remarks>
    /// Page information annotations are formatted in the document area of a page (MediaBox).
    /// In the first step, the annotation is created in the area that is visible on the page (<see cref="PrinterMarkAnnotation.Rect"/>)
    /// and if it is created outside the document area, then it is moved inside the document area.
    /// <para/>
    /// If the annotation is closer to the top of the trimmed area, it is moved into the free space at the top of the document area;
    /// otherwise it is moved into the free space at the bottom of the document area.
    /// The annotation is moved to the top or bottom only in the document area (<see cref="Rectangle "/>).
    /// </remarks>
    /// <seealso cref="Annotation" />
    /// <seealso cref="MarkInformation" />
    /// <seealso cref="StructureElements.StructElem" />
    public sealed class PageInformationAnnotation : PrinterMarkAnnotation
    {
        /// <summary>
        /// Initialize new instance of <see cref="PageInformationAnnotation"/>.
        /// </summary>
        /// <param name="page">Instance of <see cref="Page"/>.</param>
        /// <param name="rect">Instance of <see cref="Rectangle"/>.</param>
        public PageInformationAnnotation(Page page, Rectangle rect) : base(page, rect)
        {
            // Replaces any existing value under this key, so the entry is present exactly once.
            INamedValue operatorSet = PdfObjectFactory.CreateName(MessageLookup.GetString(1581207731));

            if (GetDictionary().ContainsKey(MessageLookup.GetString(1581217983)))
            {
                GetDictionary().Set(MessageLookup.GetString(1581217983), (IStreamObject)operatorSet);
            }
            else
            {
                GetDictionary().Add(MessageLookup.GetString(1581217983), (IStreamObject)operatorSet);
            }

            ApplyPageBounds();
        }

        /// <inheritdoc/>
        public override AnnotationType AnnotationType { get => Annotations.AnnotationType.PageInformation; }

        /// <inheritdoc/>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override void ApplyPageBounds()
        {
            // The mark is moved into the margin before the base bounds are applied, so those
            // bounds act on the moved rectangle.
            MoveOutsideOfPageBox();
            base.ApplyPageBounds();
        }

        internal override List<Operator> CreateAppearanceOperators(Annotation.AnnotationContext context, Annotation annotation)
        {
            var font = FontRepository.FindFont(MessageLookup.GetString(1580463081));
            var operators = new List<Operator>
            {
                new GSave()
            };

            double posY, posX;

            var fontSize = 10.0;
            var height = font.GetInternalFont().GetMetrics().GetAscent(fontSize) - font.GetInternalFont().GetMetrics().GetDescent(fontSize);

            Rectangle rectFull = Rect;
            // Centres one line of text vertically and never goes below the rectangle's bottom edge
            // when the line is taller than the rectangle.
            posY = Math.Max(0.0, (rectFull.Height - height) / 2.0);

            var fileName = DocumentSource2.FileName;
            if (!string.IsNullOrEmpty(fileName))
            {
                fileName = Path.GetFileName(fileName);
                AddTextOperators(operators, fileName, 0.0, posY);
            }

            // The page number follows the file name plus four spaces, measured at the same size of
            // 10 used when drawing. With no file name it starts at the left edge.
            posX = string.IsNullOrEmpty(fileName) ? 0.0 : font.MeasureString(fileName + new string(' ', 4), 10);
            AddTextOperators(operators, GetPage().Number.ToString(), posX, posY);

            var now = System.DateTime.Now;
            var date = now.ToShortDateString() + MessageLookup.GetString(1580706615) + now.ToLongTimeString();
            // Right-aligns the date. It is clamped at 0, so a date wider than the rectangle starts
            // at the left edge and may overlap the other text.
            posX = Math.Max(0.0, rectFull.Width - font.MeasureString(date, 10));
            AddTextOperators(operators, date, posX, posY);

            operators.Add(new GRestore());
            return operators;
        }

        private static void AddTextOperators(List<Operator> operators, string text, double posX, double posY)
        {
            operators.Add(new BT());
            operators.Add(new SelectFont(MessageLookup.GetString(1580498330), 10));
            operators.Add(new MoveTextPosition(posX, posY));
            operators.Add(new SetGrayStroke(1d));
            operators.Add(new ShowText(text));
            operators.Add(new ET());
        }

        /// <summary>
        /// Returns without changes when the annotation already lies outside the trim box; otherwise
        /// it is moved into the margin between the trim box and the media box.
        /// </summary>
        protected override void MoveOutsideOfPageBox()
        {
            if (IsOutsideOfPageBox())
            {
                return;
            }

            var page = GetPage();
            Rectangle trimBox = page.TrimBox;
            Rectangle mediaBox = page.MediaBox;
            Rectangle rect = Rect;

            double centerY = rect.LLY + rect.Height / 2.0;
            double distanceToBottom = Math.Abs(centerY - trimBox.LLY);

            // Ties go to the bottom margin, because the top is chosen only when strictly closer.
            if (Math.Abs(trimBox.URY - centerY) < distanceToBottom)
            {
                double freeSpace = mediaBox.URY - trimBox.URY;
                // Height shrinks to the free margin. If the trim box reaches the media box edge,
                // the margin is zero and so is the height.
                double newHeight = Math.Min(rect.Height, freeSpace);
                // Centres the mark in the top margin. Example: trim URY 792, media URY 842, height
                // 20 gives LLY 807 and URY 827.
                rect.LLY = trimBox.URY + (freeSpace - newHeight) / 2.0;
                rect.URY = rect.LLY + newHeight;
            }
            else
            {
                double freeSpace = trimBox.LLY - mediaBox.LLY;
                double newHeight = Math.Min(rect.Height, freeSpace);
                // Centres the mark in the bottom margin between media LLY and trim LLY.
                rect.LLY = mediaBox.LLY + (freeSpace - newHeight) / 2.0;
                rect.URY = rect.LLY + newHeight;
            }

            // Rect is assigned back so the moved bounds take effect on the annotation.
            Rect = rect;
        }
    }
}
