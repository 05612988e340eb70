namespace DraneZo.Annotations
{
    /// <summary>
    /// Color bar printer mark
    /// </summary>
    public sealed class ColorBarAnnotation : PrinterMarkAnnotation
    {
        private ColorsOfCMYK color;
        private readonly bool isVertical;
        private readonly byte colors = 7;

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="page">
        /// Page to put annotation in
        /// </param>
        /// <param name="rect">
        /// Rect of the annotation
        /// </param>
        /// <param name="colorOfCMYK">
        /// Color of the color bar (Black by default)
        /// </param>
        public ColorBarAnnotation(Page page, Rectangle rect, ColorsOfCMYK colorOfCMYK = ColorsOfCMYK.Black)
            : base(page, rect)
        {
            // Writes the same entry whether or not the key exists, replacing any earlier value.
            if (GetDictionary().ContainsKey(MessageLookup.DecodeString(1581217983)))
                GetDictionary().SetValue(MessageLookup.DecodeString(1581217983), new PathReference(MessageLookup.DecodeString(1581218772)));
            else
                GetDictionary().Add(MessageLookup.DecodeString(1581217983), new PathReference(MessageLookup.DecodeString(1581218772)));

            color = colorOfCMYK;
            // A bar taller than it is wide counts as vertical; this is fixed at construction and
            // decides which side of the trim box the bar is moved to.
            isVertical = rect.Width < rect.Height;

            // The bar must sit outside the trimmed page area, so a rectangle placed inside is
            // relocated before the first appearance is built.
            if (!IsOutsideOfPageBox())
                MoveOutsideOfPageBox();
            UpdateAppearance(this);
        }

        /// <summary>
        /// Color of the color bar
        /// </summary>
        public ColorsOfCMYK ColorOfCMYK
        {
            get => color;
            set
            {
                color = value;
                // Changing the color rebuilds the appearance at once.
                UpdateAppearance(this);
            }
        }
        internal override XForm CreateAppearanceForm(string resourceName, Annotation annotation)
        {
            var xForm = base.CreateAppearanceForm(resourceName, annotation);

            xForm.BBox = new Rectangle(annotation.Rect.LLX, annotation.Rect.LLY, annotation.Rect.URX, annotation.Rect.URY, true);
            xForm.Matrix = new Matrix(1.0, 0.0, 0.0, 1.0, -xForm.BBox.LLX, -xForm.BBox.LLY);

            return xForm;
        }

        private Operator SetCMYKBarColor(double x)
        {
            switch (color)
            {
                case ColorsOfCMYK.Cyan:
                    return new Operators.SetCMYKColor(x, 0, 0, 0);
                case ColorsOfCMYK.Magenta:
                    return new Operators.SetCMYKColor(0, x, 0, 0);
                case ColorsOfCMYK.Yellow:
                    return new Operators.SetCMYKColor(0, 0, x, 0);
                case ColorsOfCMYK.Black:
                    return new Operators.SetCMYKColor(0, 0, 0, x);
            }
            // Any color outside the four named values falls back to black.
            return new Operators.SetCMYKColor(0, 0, 0, x);
        }
        private Operator SetCMYKBarColorStroke(double x)
        {
            switch (color)
            {
                case ColorsOfCMYK.Cyan:
                    return new Operators.SetCMYKColorStroke(x, 0, 0, 0);
                case ColorsOfCMYK.Magenta:
                    return new Operators.SetCMYKColorStroke(0, x, 0, 0);
                case ColorsOfCMYK.Yellow:
                    return new Operators.SetCMYKColorStroke(0, 0, x, 0);
                case ColorsOfCMYK.Black:
                    return new Operators.SetCMYKColorStroke(0, 0, 0, x);
            }
            return new Operators.SetCMYKColorStroke(0, 0, 0, x);
        }

        /// <summary>
        /// Centres the bar in the margin between the trim box and the nearest page edge, on the
        /// side where the bar already lies closer, and clamps its thickness to that margin. Only
        /// the cross-axis coordinates change; the length along the edge stays.
        /// </summary>
        protected override void MoveOutsideOfPageBox()
        {
            var trimBox = GetPage().TrimBox;
            var loc = Rect;

            if (isVertical)
            {
                // Compares the gap to the left trim edge with the gap to the right; a tie goes to
                // the right side.
                if (loc.LLX - trimBox.LLX < trimBox.URX - loc.URX)
                {
                    // place to left side
                    var designatedWidth = loc.Width < trimBox.LLX - GetPage().MediaBox.LLX ? loc.Width : trimBox.LLX - GetPage().MediaBox.LLX;
                    // The left margin is measured from the media box LLX. Example: media LLX 0,
                    // trim LLX 36 and width 20 give LLX 8, URX 28.
                    loc.LLX = GetPage().MediaBox.LLX + (trimBox.LLX - GetPage().MediaBox.LLX - designatedWidth) / 2;
                    loc.URX = loc.LLX + designatedWidth;
                }
                else
                {
                    // place to right side
                    var designatedWidth = loc.Width < GetPage().MediaBox.URX - trimBox.URX ? loc.Width : GetPage().MediaBox.URX - trimBox.URX;
                    // Example: media URX 612, trim URX 576, width 20 give LLX 584, URX 604.
                    loc.LLX = trimBox.URX + (GetPage().MediaBox.URX - trimBox.URX - designatedWidth) / 2;
                    loc.URX = loc.LLX + designatedWidth;
                }
            }
            else
            {
                // Same rule vertically; a tie goes to the top.
                if (loc.LLY - trimBox.LLY < trimBox.URY - loc.URY)
                {
                    // place to bottom
                    var designatedHeight = loc.Height < trimBox.LLY - GetPage().MediaBox.LLY ? loc.Height : trimBox.LLY - GetPage().MediaBox.LLY;
                    loc.LLY = GetPage().MediaBox.LLY + (trimBox.LLY - GetPage().MediaBox.LLY - designatedHeight) / 2;
                    loc.URY = loc.LLY + designatedHeight;
                }
                else
                {
                    // place to top
                    var designatedHeight = loc.Height < GetPage().MediaBox.URY - trimBox.URY ? loc.Height : GetPage().MediaBox.URY - trimBox.URY;
                    loc.LLY = trimBox.URY + (GetPage().MediaBox.URY - trimBox.URY - designatedHeight) / 2;
                    loc.URY = loc.LLY + designatedHeight;
                }
            }

            Rect = loc;
            UpdateAppearance(this);
        }


        /// <summary>
        /// Method that uses for visiting the Annotation node into the tree using concrete visitor
        /// </summary>
        /// <param name="visitor">
        /// AnnotationSelector object with business logic for visiting node
        /// </param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// AnnotationType type.
        /// </summary>
        public override AnnotationType AnnotationType => AnnotationType.ColorBar;

        /// <summary>
        /// Changes bounds after changes of the matrix
        /// </summary>
        /// <param name="transform">
        /// Transform of the page
        /// </param>
        public override void ChangeAfterResize(Matrix transform)
        {
            base.ChangeAfterResize(transform);
            // Resizing the page can bring the bar back inside the page area, so it is moved out
            // again.
            if (!IsOutsideOfPageBox())
                MoveOutsideOfPageBox();
        }
    }
}
