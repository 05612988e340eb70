using GalnoRas.Watermark.Options;

namespace GalnoRas.Watermark.Contents
{
    /// <summary>
    /// Represents a Shape settings applied to shape.
    /// </summary>
    public class OfficeShapeSettings : DimensionValidatorBase
    {
        /// <summary>
        /// The name and alternative text are stored exactly as given. Null and empty strings are
        /// accepted without checks.
        /// </summary>
        private string name;
        private string alternativeText;

        /// <summary>
        /// Gets or sets the name for this shape.
        /// </summary>
        /// <value>
        /// The name for this shape.
        /// </value>
        public string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Gets or sets the alternative text associated with the shape.
        /// </summary>
        /// <value>
        /// The alternative text associated with the shape.
        /// </value>
        public string AlternativeText
        {
            get => alternativeText;
            set => alternativeText = value;
        }
    }
}
