namespace DraneZo.Annotations
{
    /// <summary>
    /// Class for describing pattern of dash.
    /// </summary>
    public sealed class Dash
    {
        /// <summary>
        /// At least two entries always: index 0 is the on length, index 1 the off length.
        /// </summary>
        private int[] dashPattern = new int[2];

        /// <summary>
        /// Constructor with presents two simple dash type - on and off .
        /// </summary>
        /// <param name="on">Length dash on.</param>
        /// <param name="off">Length dash off.</param>
        public Dash(int on, int off)
        {
            dashPattern[0] = on;
            dashPattern[1] = off;
        }

        /// <summary>
        /// Constructor with users pattern.
        /// </summary>
        /// <param name="pattern">Length dash pattern.</param>
        public Dash(int[] pattern)
        {
            if (pattern == null || pattern.Length < 2)
                throw new PdfException("Wrong dash array");
            // The caller's array is kept, not copied, so later changes to either side are shared.
            dashPattern = pattern;
        }

        ///<summary>
        /// Constructor with PdfObject array.
        /// </summary>
        /// <param name="pattern">PdfObject array.</param>
        internal Dash(IMutableNodeList pattern)
        {
            // Each entry is read as an integer, so fractional dash lengths are truncated.
            if (pattern == null || pattern.GetCount() < 2)
                throw new PdfException("Wrong dash array");
            int[] d = new int[pattern.GetCount()];
            for (int i = 0; i < pattern.GetCount(); i++)
                d[i] = pattern[i].GetSm().IntValue();
            dashPattern = d;
        }

        internal IMutableNodeList ToPdfArray(DocumentContext doc)
        {
            IMutableNodeList pdfArray = new JsonArrayNode(doc);
            // A pattern starting with 0 and 0 becomes an empty array, meaning a solid line, even
            // when more entries follow.
            if (dashPattern[0] == 0 && dashPattern[1] == 0)
                return pdfArray;
            // Two equal lengths collapse to one value, which has the same on and off meaning.
            if (dashPattern[0] == dashPattern[1] && dashPattern.Length == 2)
            {
                pdfArray.Add(new NumericValue4(dashPattern[0]));
                return pdfArray;
            }
            foreach (int t in dashPattern)
                pdfArray.Add(new NumericValue4(t));
            return pdfArray;
        }

        /// <summary>
        /// Gets/sets length of dash on.
        /// </summary>
        public int On
        {
            get => dashPattern[0];
            set => dashPattern[0] = value;
        }

        /// <summary>
        /// Gets/sets length of dash off.
        /// </summary>
        public int Off
        {
            get => dashPattern[1];
            set => dashPattern[1] = value;
        }

        /// <summary>
        /// Gets/sets pattern of dash.
        /// </summary>
        public int[] Pattern => dashPattern;
    }
}
