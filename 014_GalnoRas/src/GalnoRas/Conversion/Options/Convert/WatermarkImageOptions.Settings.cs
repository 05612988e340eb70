using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Watermark image options.
    /// </summary>
    [Serializable]
    public sealed partial class WatermarkImageOptions : WatermarkOptions
    {
        /// <summary>
        /// Gets or sets width of watermark.
        /// </summary>
        [DataMember]
        public new int? Width { get; set; }
        /// <summary>
        /// Gets or sets height of watermark.
        /// </summary>
        [DataMember]
        public new int? Height { get; set; }

        /// <summary>
        /// Gets or sets top position of watermark.
        /// </summary>
        [DataMember]
        public new int? Top { get; set; }

        /// <summary>
        /// Gets or sets left position of watermark.
        /// </summary>
        [DataMember]
        public new int? Left { get; set; }

        /// <summary>
        /// Gets or sets rotation angle of watermark.
        /// </summary>
        [DataMember]
        public new int? RotationAngle { get; set; }

        /// <summary>
        /// Gets or sets opacity of watermark.
        /// </summary>
        [DataMember]
        public new int? Transparency { get; set; }

        /// <summary>
        /// Gets or sets background color of watermark.
        /// </summary>
        [DataMember]
        public new Color? Background { get; set; }

        /// <summary>
        /// Gets or sets image/icon path
        /// </summary>
        [DataMember]
        public string Image { get; set; }

        /// <summary>
        /// Gets or sets auto aligning of watermark.
        /// </summary>
        [DataMember]
        public new bool? AutoAlign { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Each property here hides the base property of the same name, and this override
            // replaces the base list without calling it. Values set through a WatermarkOptions
            // reference are stored in the base properties and are not compared.
            yield return Width;
            yield return Height;
            yield return Top;
            yield return Left;
            yield return RotationAngle;
            yield return Transparency;
            yield return Background;
            // Image holds the path string, not the image data, so two paths to the same file
            // compare as different.
            yield return Image;
            // AutoAlign comes last. A new property in this class has to be added here as well.
            yield return AutoAlign;
        }
    }
}
