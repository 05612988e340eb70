using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Watermark text options.
    /// </summary>
    [Serializable]
    public sealed partial class WatermarkTextOptions : WatermarkOptions
    {
        /// <summary>
        /// Gets or sets watermark text.
        /// </summary>
        [DataMember]
        public string Text { get; set; }
        /// <summary>
        /// Gets or sets additional font settings for watermark text.
        /// </summary>
        [DataMember]
        public WatermarkTextSettings WatermarkFont { get; set; }

        /// <summary>
        /// Gets or sets color of text.
        /// </summary>
        [DataMember]
        public Color? Color { get; set; }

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
            // Text and font come first, then the hiding copies of the base watermark properties.
            // Base is not called, so values assigned through a WatermarkOptions reference are left
            // out.
            yield return Text;
            // WatermarkFont is compared through its own equality. A null font differs from any
            // font object that is set.
            yield return WatermarkFont;
            // Color is the text color and is separate from Background, so both are compared.
            yield return Color;
            yield return Width;
            yield return Height;
            yield return Top;
            yield return Left;
            yield return RotationAngle;
            yield return Transparency;
            // Background here is the hiding property and not the base one, which is the same
            // distinction that applies to the other hidden members in this list.
            yield return Background;
            yield return AutoAlign;
        }
    }
}
