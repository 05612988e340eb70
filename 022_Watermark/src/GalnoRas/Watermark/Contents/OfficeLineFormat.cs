namespace GalnoRas.Watermark.Contents
{
    using GalnoRas.Watermark.Watermarks;

    /// <summary>
    /// Line formatting properties.
    /// </summary>
    public sealed class OfficeLineFormat
    {
        private double opacity;
        private double weight;
        private Color color;
        private bool enabled;
        private OfficeDashStyle dashStyle;
        private OfficeLineStyle lineStyle;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeLineFormat"/> class.
        /// </summary>
        public OfficeLineFormat()
        {
            // Defaults are enabled, weight 0.75, black and fully opaque. Opacity is written to the
            // field directly, so the range check does not run here.
            Enabled = true;
            Weight = 0.75;
            Color = Color.Black;
            opacity = 1.0;
        }

        /// <summary>
        /// Gets or sets the width of line in units of measure.
        /// </summary>
        /// <value>
        /// The width of line in units of measure.
        /// </value>
        public double Weight { get => weight; set => weight = value; }

        /// <summary>
        /// Gets or sets the color of lines in the border.
        /// </summary>
        /// <value>
        /// The color of lines in the border.
        /// </value>
        public Color Color { get => color; set => color = value; }

        /// <summary>
        /// Gets or sets the opacity of border where 0.0 is transparent, 1.0 is opaque.
        /// </summary>
        /// <value>
        /// The opacity of border where 0.0 is transparent, 1.0 is opaque.
        /// </value>
        public double Opacity
        {
            get => opacity;
            set
            {
                // The range check runs before the write, so opacity outside 0.0 to 1.0 throws and
                // the old value stays.
                ArgumentChecker.CheckRange(StringLookup.GetString(1145195239), value, 0.0, 1.0);
                opacity = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether line format is enabled. The default value is <c>true</c>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if line format enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Enabled { get => enabled; set => enabled = value; }

        /// <summary>
        /// Gets or sets a dash style for line format.
        /// </summary>
        /// <value>
        /// The dash style for line format.
        /// </value>
        public OfficeDashStyle DashStyle { get => dashStyle; set => dashStyle = value; }

        /// <summary>
        /// Gets or sets a line style for line format.
        /// </summary>
        /// <value>
        /// The line style for line format.
        /// </value>
        public OfficeLineStyle LineStyle { get => lineStyle; set => lineStyle = value; }

        /// <summary>
        /// Transparency is the complement of opacity: opacity 0.3 gives transparency 0.7, and 1.0
        /// gives 0.
        /// </summary>
        internal double GetTransparency()
        {
            const double opaque = 1.0;
            return opaque - opacity;
        }

        /// <summary>
        /// Returns Color combined with the current opacity. The Color property itself is not
        /// changed.
        /// </summary>
        internal Color GetColorWithOpacity() => ColorConverter.ApplyOpacity(Color, opacity);
    }
}
