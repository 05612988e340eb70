namespace DraneZo
{
    /// <summary>
    /// General Save Options class.
    /// </summary>
    public abstract partial class SaveOptions
    {
        /// <summary>Specifies borders for the element being saved.</summary>
        public class BorderInfo
        {
            /// <summary>For Pdf to Html: top border target options.</summary>
            public SaveOptions.BorderPartStyle TopStyleIfAny;
            /// <summary>For Pdf to Html: left border target options.</summary>
            public SaveOptions.BorderPartStyle LeftStyleIfAny;
            /// <summary>For Pdf to Html: right border target options.</summary>
            public SaveOptions.BorderPartStyle RightStyleIfAny;
            /// <summary>For Pdf to Html: bottom border target options.</summary>
            public SaveOptions.BorderPartStyle BottomStyleIfAny;

            /// <summary>Initializes a new instance of the <see cref="T:DraneZo.SaveOptions.BorderInfo" /> class.</summary>
            /// <param name="commonStyle">Border part style.</param>
            public BorderInfo(SaveOptions.BorderPartStyle commonStyle)
            {
                // Each side gets its own Clone() call rather than commonStyle itself. If one
                // reference were assigned to all four fields, changing the top style through one
                // field would also show up on the left, right and bottom. Every call uses the same
                // commonStyle, so all four sides start from the same values.
                this.TopStyleIfAny = commonStyle.Clone();
                this.LeftStyleIfAny = commonStyle.Clone();
                this.RightStyleIfAny = commonStyle.Clone();
                this.BottomStyleIfAny = commonStyle.Clone();
            }
        }

        /// <summary>Specifies margins for the element being saved.</summary>
        public class MarginInfo
        {
            /// <summary>For Pdf to Png or Pdf to Jpg:top margin.</summary>
            public SaveOptions.MarginPartStyle TopMarginIfAny;
            /// <summary>For Pdf to Png or Pdf to Jpg:right margin.</summary>
            public SaveOptions.MarginPartStyle RightMarginIfAny;
            /// <summary>For Pdf to Png or Pdf to Jpg: bottom margin.</summary>
            public SaveOptions.MarginPartStyle BottomMarginIfAny;
            /// <summary>For Pdf to Png or Pdf to Jpg:left margin.</summary>
            public SaveOptions.MarginPartStyle LeftMarginIfAny;

            /// <summary>Initializes a new instance of the <see cref="T:DraneZo.SaveOptions.MarginInfo" /> class.</summary>
            /// <param name="commonMargin">(Common) margin part.</param>
            public MarginInfo(SaveOptions.MarginPartStyle commonMargin)
            {
                // As in BorderInfo, each side gets its own Clone() result rather than sharing the
                // commonMargin reference. Later edits to one margin field then do not reach the
                // other three.
                this.TopMarginIfAny = commonMargin.Clone();
                this.RightMarginIfAny = commonMargin.Clone();
                this.BottomMarginIfAny = commonMargin.Clone();
                this.LeftMarginIfAny = commonMargin.Clone();
            }
        }
    }
}
