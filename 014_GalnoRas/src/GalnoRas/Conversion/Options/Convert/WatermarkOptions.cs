using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents watermark settings.
    /// </summary>
    [Serializable]
    public abstract partial class WatermarkOptions : ValueObject, ICloneable
    {
        /// <summary>
        /// Gets or sets width of watermark.
        /// The default value is 150.
        /// </summary>
        [DataMember]
        public int? Width { get; set; }
        /// <summary>
        /// Gets or sets height of watermark.
        /// The default value is 150.
        /// </summary>
        [DataMember]
        public int? Height { get; set; }

        /// <summary>
        /// Gets or sets top position of watermark.
        /// The default value is 100.
        /// </summary>
        [DataMember]
        public int? Top { get; set; }

        /// <summary>
        /// Gets or sets left position of watermark.
        /// The default value is 100.
        /// </summary>
        [DataMember]
        public int? Left { get; set; }

        /// <summary>
        /// Gets or sets rotation angle of watermark.
        /// The default value is 0.
        /// </summary>
        [DataMember]
        public int? RotationAngle { get; set; }
        /// <summary>
        /// Gets or sets opacity of watermark.
        /// The default value is 40.
        /// </summary>
        [DataMember]
        public int? Transparency { get; set; }
        /// <summary>
        /// Gets or sets background color of watermark.
        /// </summary>
        [DataMember]
        public Color? Background { get; set; }
        /// <summary>
        /// Gets or sets auto aligning of watermark.
        /// The default value is true.
        /// </summary>
        [DataMember]
        public bool? AutoAlign { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // The default values in the property descriptions are not applied here, so a null
            // Width and an explicit 150 compare as different.
            yield return Width;
            yield return Height;
            yield return Top;
            yield return Left;
            yield return RotationAngle;
            yield return Transparency;
            // Background is a nullable Color, so a null value differs from every color, including
            // an empty one.
            yield return Background;
            // Subclasses that hide these properties with new and override this method without
            // calling base do not compare the values stored here.
            yield return AutoAlign;
        }
    }
}
