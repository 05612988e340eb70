using System;
using System.Drawing;
using System.Drawing.Imaging;
using r = System.Drawing.Imaging;

namespace SelneNo
{
    /// <summary>
    /// Contains information about how bitmap and metafile colors are manipulated during rendering.
    /// </summary>
    [Serializable]
    internal sealed class ImageAttributes
    {
        /// <summary>
        /// Every setting made through this class lands on this single System.Drawing instance. It
        /// is created once and never replaced, so callers can pass it straight to GDI+ drawing
        /// calls.
        /// </summary>
        internal readonly r.ImageAttributes imageAttributes;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ImageAttributes"/> class.
        /// </summary>
        public ImageAttributes()
        {
            this.imageAttributes = new r.ImageAttributes();
        }

        /// <summary>
        /// Sets a color-adjustment matrix for image colors.
        /// </summary>
        public void SetColorMatrix(ColorMatrix newColorMatrix)
        {
            // This overload checks for null before reaching into the matrix. Callers of the other
            // overloads must still pass a non-null matrix, because each one reads its colorMatrix
            // field directly.
            if (newColorMatrix == null)
            {
                throw new ArgumentNullException("newColorMatrix");
            }

            this.imageAttributes.SetColorMatrix(newColorMatrix.colorMatrix);
        }

        /// <summary>
        /// Sets a color-adjustment matrix for image colors.
        /// </summary>
        /// <param name="newColorMatrix">The color adjustment matrix to set.</param>
        /// <param name="mode">A value from the <see cref="T:ColorMatrixFlag"/> enumeration.</param>
        public void SetColorMatrix(ColorMatrix newColorMatrix, ColorMatrixFlag mode)
        {
            // The flag is cast by numeric value, so this enum's members must keep the same
            // underlying values as System.Drawing.Imaging.ColorMatrixFlag. Otherwise a different
            // mode is applied without any error.
            this.imageAttributes.SetColorMatrix(newColorMatrix.colorMatrix, (r.ColorMatrixFlag)mode);
        }

        /// <summary>
        /// Sets a color-adjustment matrix for image colors.
        /// </summary>
        /// <param name="newColorMatrix">The color adjustment matrix to set.</param>
        /// <param name="mode">A value from the <see cref="T:ColorMatrixFlag"/> enumeration.</param>
        /// <param name="type">A value from the <see cref="T:ColorAdjustType"/> enumeration</param>
        public void SetColorMatrix(ColorMatrix newColorMatrix, ColorMatrixFlag mode, ColorAdjustType type)
        {
            // The ColorAdjustType cast works the same way, by value. The category set here
            // replaces only that category's matrix; the other categories keep their own settings.
            this.imageAttributes.SetColorMatrix(newColorMatrix.colorMatrix, (r.ColorMatrixFlag)mode, (r.ColorAdjustType)type);
        }

        /// <summary>
        /// Clears the color-adjustment matrix of the specified category
        /// </summary>
        public void ClearColorMatrix()
        {
            this.imageAttributes.ClearColorMatrix();
        }

        public void ClearColorMatrix(ColorAdjustType type)
        {
            this.imageAttributes.ClearColorMatrix((r.ColorAdjustType)type);
        }

        /// <param name="newColorMatrix">A ColorMatrix that represents the color-adjustment matrix.</param>
        /// <param name="grayMatrix">A ColorMatrix that represents the gray-scale-adjustment matrix.</param>
        public void SetColorMatrices(ColorMatrix newColorMatrix, ColorMatrix grayMatrix)
        {
            // Both matrices must be non-null. The gray matrix takes effect only when a flag such
            // as AltGrayMatrix selects it; this overload uses the default flag.
            this.imageAttributes.SetColorMatrices(newColorMatrix.colorMatrix, grayMatrix.colorMatrix);
        }

        public void SetColorMatrices(ColorMatrix newColorMatrix, ColorMatrix grayMatrix, ColorMatrixFlag flags)
        {
            this.imageAttributes.SetColorMatrices(newColorMatrix.colorMatrix, grayMatrix.colorMatrix, (r.ColorMatrixFlag)flags);
        }

        public void SetColorMatrices(ColorMatrix newColorMatrix, ColorMatrix grayMatrix, ColorMatrixFlag flags, ColorAdjustType type)
        {
            this.imageAttributes.SetColorMatrices(newColorMatrix.colorMatrix, grayMatrix.colorMatrix, (r.ColorMatrixFlag)flags, (r.ColorAdjustType)type);
        }

        /// <summary>
        /// Sets the threshold (transparency range) for the color of the current Domain
        /// </summary>
        /// <param name="threshold">The real number that represents the threshold (transparency range) for the color of the current Domain. The threshold value must be in the range from 0 through 1 and is set to 0.5 by default.</param>
        public void SetThreshold(System.Single threshold)
        {
            // GDI+ expects the threshold to be between 0 and 1. Each channel is set to its minimum
            // or maximum depending on which side of the threshold it falls.
            this.imageAttributes.SetThreshold(threshold);
        }

        public void SetThreshold(System.Single threshold, ColorAdjustType type)
        {
            this.imageAttributes.SetThreshold(threshold, (r.ColorAdjustType)type);
        }

        public void ClearThreshold()
        {
            this.imageAttributes.ClearThreshold();
        }

        public void ClearThreshold(ColorAdjustType type)
        {
            this.imageAttributes.ClearThreshold((r.ColorAdjustType)type);
        }

        public void SetGamma(System.Single gamma)
        {
            // Gamma must be positive. 1.0 leaves colors unchanged.
            this.imageAttributes.SetGamma(gamma);
        }

        public void SetGamma(System.Single gamma, ColorAdjustType type)
        {
            this.imageAttributes.SetGamma(gamma, (r.ColorAdjustType)type);
        }

        public void ClearGamma()
        {
            this.imageAttributes.ClearGamma();
        }

        public void ClearGamma(ColorAdjustType type)
        {
            this.imageAttributes.ClearGamma((r.ColorAdjustType)type);
        }

        public void SetNoOp()
        {
            // While no-op is set, color adjustment for this category is turned off, but the stored
            // settings are kept. ClearNoOp turns those settings back on.
            this.imageAttributes.SetNoOp();
        }

        public void SetNoOp(ColorAdjustType type)
        {
            this.imageAttributes.SetNoOp((r.ColorAdjustType)type);
        }

        public void ClearNoOp()
        {
            this.imageAttributes.ClearNoOp();
        }

        public void ClearNoOp(ColorAdjustType type)
        {
            this.imageAttributes.ClearNoOp((r.ColorAdjustType)type);
        }

        public void SetColorKey(Color colorLow, Color colorHigh)
        {
            // The conversion goes through the packed ARGB integer, so only the four channel values
            // carry over. For example, opaque red becomes 0xFFFF0000. Colors whose channels fall
            // between colorLow and colorHigh, inclusive, are made transparent.
            this.imageAttributes.SetColorKey(System.Drawing.Color.FromArgb(colorLow.ToArgb()), System.Drawing.Color.FromArgb(colorHigh.ToArgb()));
        }

        public void SetColorKey(Color colorLow, Color colorHigh, ColorAdjustType type)
        {
            // This uses the same ARGB conversion as above. The key applies only to the given
            // category.
            this.imageAttributes.SetColorKey(System.Drawing.Color.FromArgb(colorLow.ToArgb()), System.Drawing.Color.FromArgb(colorHigh.ToArgb()), (r.ColorAdjustType)type);
        }

        public void ClearColorKey()
        {
            this.imageAttributes.ClearColorKey();
        }

        public void ClearColorKey(ColorAdjustType type)
        {
            this.imageAttributes.ClearColorKey((r.ColorAdjustType)type);
        }

        public void SetOutputChannel(ColorChannelFlag flags)
        {
            // The flag value is cast the same way as the other enums, so the numeric values must
            // match ColorChannelFlag.
            this.imageAttributes.SetOutputChannel((r.ColorChannelFlag)flags);
        }

        public void SetOutputChannel(ColorChannelFlag flags, ColorAdjustType type)
        {
            this.imageAttributes.SetOutputChannel((r.ColorChannelFlag)flags, (r.ColorAdjustType)type);
        }

        public void ClearOutputChannel()
        {
            this.imageAttributes.ClearOutputChannel();
        }

        public void ClearOutputChannel(ColorAdjustType type)
        {
            this.imageAttributes.ClearOutputChannel((r.ColorAdjustType)type);
        }

        public void SetOutputChannelColorProfile(string colorProfileFilename)
        {
            // The profile is used when the output channel is a CMYK channel. The file name is
            // passed to GDI+ unchanged.
            this.imageAttributes.SetOutputChannelColorProfile(colorProfileFilename);
        }

        public void SetOutputChannelColorProfile(string colorProfileFilename, ColorAdjustType type)
        {
            this.imageAttributes.SetOutputChannelColorProfile(colorProfileFilename, (r.ColorAdjustType)type);
        }

        public void ClearOutputChannelColorProfile()
        {
            this.imageAttributes.ClearOutputChannelColorProfile();
        }

        public void ClearOutputChannelColorProfile(ColorAdjustType type)
        {
            this.imageAttributes.ClearOutputChannelColorProfile((r.ColorAdjustType)type);
        }

        /// <summary>
        /// Adjusts the colors in this Domain by mapping specified colors to other colors.
        /// </summary>
        public void SetRemapTable(ColorMap[] map)
        {
            // The map is converted into System.Drawing ColorMap entries before GDI+ receives it.
            // Each entry replaces one exact old color with its new color.
            this.imageAttributes.SetRemapTable(Util.CreateDrawingColorMap(map));
        }

        /// <summary>
        /// Adjusts the colors in a specified category by mapping specified colors to other colors
        /// </summary>
        /// <param name="map">>An array of ColorMap structures that list the colors to be remapped. For each structure in the array, the oldColor member specifies the original color, and the newColor member specified what that color will be converted to during rendering.</param>
        /// <param name="type">A ColorAdjustType enumeration that specifies the category whose table to adjust.</param>
        public void SetRemapTable(ColorMap[] map, ColorAdjustType type)
        {
            this.imageAttributes.SetRemapTable(Util.CreateDrawingColorMap(map), (r.ColorAdjustType)type);
        }

        /// <summary>
        /// Clears the color remap table.
        /// </summary>
        public void ClearRemapTable()
        {
            this.imageAttributes.ClearRemapTable();
        }

        /// <summary>
        /// Clears the color remap table of the specified category.
        /// </summary>
        /// <param name="type">A ColorAdjustType enumeration that specifies the category a color remap table to clear.</param>
        public void ClearRemapTable(ColorAdjustType type)
        {
            this.imageAttributes.ClearRemapTable((r.ColorAdjustType)type);
        }

        public void SetBrushRemapTable(ColorMap[] map)
        {
            // Brush remap tables apply only to the Brush category.
            this.imageAttributes.SetBrushRemapTable(Util.CreateDrawingColorMap(map));
        }

        public void ClearBrushRemapTable()
        {
            this.imageAttributes.ClearBrushRemapTable();
        }

        /// <summary>
        /// Sets the wrap mode for this Domain.
        /// </summary>
        public void SetWrapMode(WrapMode mode)
        {
            // The wrap mode is cast by value to System.Drawing.Drawing2D.WrapMode, so both enums
            // must share the same numeric values.
            this.imageAttributes.SetWrapMode((System.Drawing.Drawing2D.WrapMode)mode);
        }

        public void SetWrapMode(WrapMode mode, Color color)
        {
            // The color fills any area outside the image when the mode is Clamp. It is converted
            // through ARGB in the same way as the color key.
            this.imageAttributes.SetWrapMode((System.Drawing.Drawing2D.WrapMode)mode, System.Drawing.Color.FromArgb(color.ToArgb()));
        }

        public void SetWrapMode(WrapMode mode, Color color, bool clamp)
        {
            this.imageAttributes.SetWrapMode((System.Drawing.Drawing2D.WrapMode)mode, System.Drawing.Color.FromArgb(color.ToArgb()), clamp);
        }
    }
}
