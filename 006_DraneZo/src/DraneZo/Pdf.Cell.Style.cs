namespace DraneZo
{
    using System;

    /// <summary>
    /// Represents cell border style.
    /// </summary>
    public sealed class CellBorderStyle : ICloneable
    {
        #region Fields

        /// <summary>
        /// False by default, so a style from the no-argument or colour-only constructor draws no
        /// border until IsBorderEnabled is set.
        /// </summary>
        private bool isBorderEnabled;
        /// <summary>
        /// Default width is 1.0. LineWidth applies no range check to what it is given.
        /// </summary>
        private float lineWidth = 1.0f;
        /// <summary>
        /// Black unless a colour is passed in.
        /// </summary>
        private Color color = Color.Black;

        #endregion

        #region Constructors

        /// <summary>
        /// Create CellBorderStyle.
        /// </summary>
        public CellBorderStyle()
        {
        }

        /// <summary>
        /// Create CellBorderStyle with parameters.
        /// </summary>
        /// <param name="color">Color for border line.</param>
        public CellBorderStyle( Color color )
        {
            this.color = color;
        }

        /// <summary>
        /// Create CellBorderStyle with parameters.
        /// </summary>
        /// <param name="color">Color for border line.</param>
        /// <param name="isBorderEnabled">
        /// Set it True to draw cell border,False otherwise.
        /// </param>
        public CellBorderStyle( Color color, bool isBorderEnabled )
        {
            this.color = color;
            this.isBorderEnabled = isBorderEnabled;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Changes or gets cell border flag.
        /// </summary>
        public bool IsBorderEnabled
        {
            get { return isBorderEnabled; }
            set { isBorderEnabled = value; }
        }

        /// <summary>
        /// Changes or gets width of border line.
        /// </summary>
        public float LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }

        /// <summary>
        /// Changes or gets color of border line.
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        #endregion

        #region ICloneable implimentaion
        /// <summary>
        /// Create a shallow copy object of CellBorderStyle.
        /// Implimentation of ICloneable interface.
        /// </summary>
        /// <returns>Shallow copy object of CellBorderStyle.</returns>
        public object Clone(  )
        {
            // Copies all three settings through the properties, so later changes to the copy's
            // flag or width leave this style as it was.
            CellBorderStyle style = new CellBorderStyle(  );

            style.Color = this.Color;
            style.IsBorderEnabled = this.IsBorderEnabled;
            style.LineWidth = this.LineWidth;

            return style;
        }
        #endregion
    }
}
