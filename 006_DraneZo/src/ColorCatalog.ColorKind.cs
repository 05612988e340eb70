/*
 * Declares five shared ColorKind instances, each wrapping a single string. The text stored is a
 * rotate/flip name rather than a color word, so code that matches on it should use these
 * instances.
 */
using System;


internal sealed partial class ColorCatalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
    public sealed partial class ColorKind : CodeEnumBase
    {
        #region Fields
        /// <summary>
        /// Each instance is built once, when the class's static fields are first initialized, in
        /// the order declared here.
        /// </summary>
        public static ColorCatalog.ColorKind Standard = ((new ColorKind("RotateFlipType.RotateNoneFlipY")));
        public static ColorCatalog.ColorKind Light = ((new ColorKind("RotateFlipType.Rotate270FlipX")));
        public static ColorCatalog.ColorKind Dark = ((new ColorKind("RotateFlipType.Rotate270FlipNone")));
        public static ColorCatalog.ColorKind Muted = ((new ColorKind("RotateFlipType.Rotate90FlipXY")));
        public static ColorCatalog.ColorKind Vivid = ((new ColorKind("RotateFlipType.RotateNoneFlipX")));
        #endregion
    }
}
