using System;
using Aspose.Presentation;
using GI = System.Drawing;
using GID = System.Drawing.Imaging;
using GD = System.Drawing.Drawing2D;

namespace Aspose.Presentation.Graphics.Visual
{
	/// <summary>
	/// Contains information about how bitmap colors are manipulated during rendering.
	/// </summary>
	[Serializable()]
	sealed class ImageAttributes
	{
		// Underlying GDI+ attributes, used by the internal implementation.
		internal readonly GID::ImageAttributes imageAttributes;

		/// <summary>
		/// Initializes a new instance of the ImageAttributes class. 
		/// Create an ImageAttributes object with default settings.
		/// </summary>
		public ImageAttributes()
		{ 
			// Every method only forwards to this one GDI+ object, so all settings build up on it
			// until they are cleared.
			this.imageAttributes = new GID::ImageAttributes();
		}

		#region Methods
		/// <summary>
		/// Sets the color-adjustment matrix.
		/// </summary>
		/// <param name="newColorMatrix">Color-adjustment matrix to set.</param>
		public void SetColorMatrix(ColorMatrix newColorMatrix)
		{
            
			if (newColorMatrix == null) 
            { 
                throw new ArgumentNullException(StringDecryptor.Decrypt("\x007f\x0045\x0044\x0045\x004a\x007f\x0052\x002b\x0018\x0010\x0005\x000a\x002e\x0016\x001f\x0007\x0014\x0009\x0016\x001c\x0013\x0017")); 
            }
            // The null check runs before the conversion, so the caller gets an
            // ArgumentNullException for the parameter rather than a failure from inside the
            // conversion or GDI+.
            this.imageAttributes.SetColorMatrix(MatrixUtils.ConvertToGDIMatrix(newColorMatrix));
		}

		/// <summary>
		/// Sets the color-adjustment matrix.
		/// </summary>
		/// <param name="newColorMatrix">Color-adjustment matrix to set.</param>
		/// <param name="flags">Determines whether color-adjustment matrix parameters are 
		/// automatically included in each subsequent color-adjustment operation for this ImageAttributes object.</param>
		public void SetColorMatrix(ColorMatrix newColorMatrix, ColorMatrixFlag flags)
		{ 
			// The flag is cast by number onto the GDI+ enum, so these values must stay numerically
			// equal to GDI+'s. A cast does no checking, so an undefined value passes through
			// unchanged.
			this.imageAttributes.SetColorMatrix(MatrixUtils.ConvertToGDIMatrix(newColorMatrix), (GID::ColorMatrixFlag)flags);
		}

		/// <summary>
		/// Sets the color-adjustment matrix .
		/// </summary>
		/// <param name="newColorMatrix">Color-adjustment matrix to set.</param>
		/// <param name="flags">Determines whether color-adjustment matrix parameters are 
		/// automatically included in each subsequent color-adjustment operation for this ImageAttributes object.</param>
		/// <param name="type">Category that is affected by the color-adjustment matrix.</param>
		public void SetColorMatrix(
			ColorMatrix newColorMatrix, 
			ColorMatrixFlag flags,
            ColorAdjustType type)
		{ 
			// Both enums are cast by their numeric value, so the wrapper's ColorMatrixFlag and
			// ColorAdjustType members must keep the same numbers as the GDI+ ones.
			this.imageAttributes.SetColorMatrix(MatrixUtils.ConvertToGDIMatrix(newColorMatrix), (GID::ColorMatrixFlag)flags, (GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Clears this ImageAttributes object's color-adjustment matrices for all categories to null.
		/// </summary>
		public void ClearColorMatrix()
		{
			// Clears the matrix set through the overloads that take no category. Matrices set for
			// a named category are cleared through the overload taking that type.
			this.imageAttributes.ClearColorMatrix();
		}

		/// <summary>
		/// Clears color adjustment matrix for specified category.
		/// </summary>
		/// <param name="type">Category to clear.</param>
		public void ClearColorMatrix(ColorAdjustType type)
		{
			this.imageAttributes.ClearColorMatrix((GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Sets a color-adjustment matrix for image colors and a separate 
		/// color-adjustment matrix for gray shades.
		/// </summary>
		/// <param name="colorMatrix">Color-adjustment matrix to set for image colors.</param>
		/// <param name="grayMatrix">Color-adjustment matrix to set for gray shades.</param>
		public void SetColorMatrices(
			ColorMatrix colorMatrix, 
			ColorMatrix grayMatrix)
		{ 
			// Both matrices are converted separately. The gray matrix is used only for pixels GDI+
			// classes as gray shades, where red, green and blue are equal.
			this.imageAttributes.SetColorMatrices(MatrixUtils.ConvertToGDIMatrix(colorMatrix), MatrixUtils.ConvertToGDIMatrix(grayMatrix));
		}

		/// <summary>
		/// Sets a color-adjustment matrix for image colors and a separate 
		/// color-adjustment matrix for gray shades.
		/// </summary>
		/// <param name="colorMatrix">Color-adjustment matrix to set for image colors.</param>
		/// <param name="grayMatrix">Color-adjustment matrix to set for gray shades.</param>
		/// <param name="flags">Determines whether color-adjustment matrix parameters are 
		/// automatically included in each subsequent color-adjustment operation for this ImageAttributes object.</param>
		public void SetColorMatrices(
			ColorMatrix colorMatrix, 
			ColorMatrix grayMatrix, 
			ColorMatrixFlag flags)
		{ 
			this.imageAttributes.SetColorMatrices(MatrixUtils.ConvertToGDIMatrix(colorMatrix), MatrixUtils.ConvertToGDIMatrix(grayMatrix), (GID::ColorMatrixFlag)flags);
		}

		/// <summary>
		/// Sets a color-adjustment matrix for image colors and a separate 
		/// color-adjustment matrix for gray shades.
		/// </summary>
		/// <param name="colorMatrix">Color-adjustment matrix to set for image colors.</param>
		/// <param name="grayMatrix">Color-adjustment matrix to set for gray shades.</param>
		/// <param name="flags">Determines whether color-adjustment matrix parameters are 
		/// automatically included in each subsequent color-adjustment operation for this ImageAttributes object.</param>
		/// <param name="type">Category that is affected by the color-adjustment matrix.</param>
		public void SetColorMatrices(
			ColorMatrix colorMatrix, 
			ColorMatrix grayMatrix, 
			ColorMatrixFlag flags,
            ColorAdjustType type)
		{ 
			this.imageAttributes.SetColorMatrices(MatrixUtils.ConvertToGDIMatrix(colorMatrix), MatrixUtils.ConvertToGDIMatrix(grayMatrix), (GID::ColorMatrixFlag)flags, (GID::ColorAdjustType)type);
		}
		
		
		/// <summary>
		/// Sets the grayscale threshold.
		/// </summary>
		/// <param name="threshold">Threshold to set.</param>
		public void SetThreshold(float threshold)
		{
			// The threshold is a fraction from 0 to 1 of full intensity. With 0.5, a component
			// above about 127 of 255 becomes 255 and the rest become 0, so every pixel ends up
			// with each channel fully on or off.
			this.imageAttributes.SetThreshold(threshold);
		}

		/// <summary>
		/// Sets the grayscale threshold.
		/// </summary>
		/// <param name="threshold">Threshold to set.</param>
		/// <param name="type">Category.</param>
		public void SetThreshold(
			float threshold,
            ColorAdjustType type)
		{
			this.imageAttributes.SetThreshold(threshold, (GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Clears threshold for this ImageAttributes object.
		/// </summary>
		public void ClearThreshold()
		{
			this.imageAttributes.ClearThreshold();
		}

		/// <summary>
		/// Clears threshold for a category of bitmap or metafile colors.
		/// </summary>
		/// <param name="type">Category to clear.</param>
		public void ClearThreshold(ColorAdjustType type)
		{
			this.imageAttributes.ClearThreshold((GID::ColorAdjustType)type);
		}

		/// <summary>
		/// Sets the gamma correction value for all categories.
		/// </summary>
		/// <param name="gamma">New gamma value.</param>
		public void SetGamma(float gamma)
		{
			// A gamma of 1.0 leaves colours unchanged. Values above 1 darken mid-tones and values
			// below 1 lighten them.
			this.imageAttributes.SetGamma(gamma);
		}

		/// <summary>
		/// Sets the gamma correction value for one category.
		/// </summary>
		/// <param name="gamma">New gamma value.</param>
		/// <param name="type">Category.</param>
		public void SetGamma(float gamma, ColorAdjustType type)
		{
			this.imageAttributes.SetGamma(gamma, (GID::ColorAdjustType)type);
		}
	
	
		/// <summary>
		/// Clears gamma value for bitmaps and metafiles.
		/// </summary>
		public void ClearGamma()
		{
			this.imageAttributes.ClearGamma();
		}

		/// <summary>
		/// Clears gamma values for the specified category.
		/// </summary>
		/// <param name="type">Category to clear.</param>
		public void ClearGamma(ColorAdjustType type)
		{
			this.imageAttributes.ClearGamma((GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Turns off color adjustment for bitmaps and metafiles.
		/// </summary>
		public void SetNoOp()
		{
			// The no-op flag only switches adjustment off. Matrices, gamma, keys and tables
			// already set are kept and apply again after ClearNoOp.
			this.imageAttributes.SetNoOp();
		}

		/// <summary>
		/// Turns off color adjustment for the specified category.
		/// </summary>
		/// <param name="type">Category.</param>
		public void SetNoOp(ColorAdjustType type)
		{
			this.imageAttributes.SetNoOp((GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Clears the no-op flag for all categories.
		/// </summary>
		public void ClearNoOp()
		{
			// Clearing the flag brings back whatever adjustments were set before SetNoOp, without
			// setting them again.
			this.imageAttributes.ClearNoOp();
		}

		/// <summary>
		/// Clears the no-op flag for a specified category.
		/// </summary>
		/// <param name="type">Category to clear.</param>
		public void ClearNoOp(ColorAdjustType type)
		{
			this.imageAttributes.ClearNoOp((GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Sets the current color key.
		/// </summary>
		/// <param name="colorLow">Lower limit of the range.</param>
		/// <param name="colorHigh">Upper limit of the range.</param>
		public void SetColorKey(Color colorLow, Color colorHigh)
		{
			// ToArgb and FromArgb carry only the packed 32-bit alpha, red, green and blue value
			// into the GDI+ colour. Any name the wrapper colour has is not passed on. GDI+ makes a
			// pixel transparent when each of its components lies between the matching components
			// of colorLow and colorHigh. For example, low (0,0,0) and high (16,16,16) hide black
			// and near-black pixels.
			this.imageAttributes.SetColorKey(GI::Color.FromArgb(colorLow.ToArgb()), GI::Color.FromArgb(colorHigh.ToArgb()));
		}

		/// <summary>
		/// Sets the current color key for a category.
		/// </summary>
		/// <param name="colorLow">Lower limit of the range.</param>
		/// <param name="colorHigh">Upper limit of the range.</param>
		/// <param name="type">Category.</param>
		public void SetColorKey(
			Color colorLow, 
			Color colorHigh, 
            ColorAdjustType type)
		{
			// Same ARGB hand-over and inclusive per-component range as the overload above, but
			// applied only to the given category.
			this.imageAttributes.SetColorKey(GI::Color.FromArgb(colorLow.ToArgb()), GI::Color.FromArgb(colorHigh.ToArgb()), (GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Clears the current color key.
		/// </summary>
		public void ClearColorKey()
		{
			this.imageAttributes.ClearColorKey();
		}

		/// <summary>
		/// Clears the color key for the specified category.
		/// </summary>
		/// <param name="type">Category to clear.</param>
		public void ClearColorKey(ColorAdjustType type)
		{
			this.imageAttributes.ClearColorKey((GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Sets the output channel for color-adjustment operations.
		/// </summary>
		/// <param name="channelFlags">One of the members of the ColorChannelFlags 
		/// enumeration that indicates the channel to adjust.</param>
		public void SetOutputChannel(ColorChannelFlag channelFlags)
		{
			// When a single CMYK channel is chosen, each pixel's output is that channel's
			// intensity, so the image renders as gray shades.
			this.imageAttributes.SetOutputChannel((GID::ColorChannelFlag)channelFlags);
		}

		/// <summary>
		/// Sets the output channel for color-adjustment operations. 
		/// </summary>
		/// <param name="channelFlags">One of the members of the ColorChannelFlags 
		/// enumeration that indicates the channel to adjust.</param>
		/// <param name="type">Category.</param>
		public void SetOutputChannel(
			ColorChannelFlag channelFlags, 
            ColorAdjustType type)
		{
			this.imageAttributes.SetOutputChannel((GID::ColorChannelFlag)channelFlags, (GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Clears color-channel adjustment.
		/// </summary>
		public void ClearOutputChannel()
		{
			this.imageAttributes.ClearOutputChannel();
		}

		/// <summary>
		/// Clears color-channel adjustment for the specified category.
		/// </summary>
		/// <param name="type">Category to clear.</param>
		public void ClearOutputChannel(ColorAdjustType type)
		{
			this.imageAttributes.ClearOutputChannel((GID::ColorAdjustType)type);
		}

		/// <summary>
		/// Sets the current output channel color profile.
		/// </summary>
		/// <param name="colorProfileFilename">Color profile to set.</param>
		public void SetOutputChannelColorProfile(string colorProfileFilename)
		{
			// The argument is a profile file name that GDI+ resolves itself. Nothing is checked
			// here before the call.
			this.imageAttributes.SetOutputChannelColorProfile(colorProfileFilename);
		}


		/// <summary>
		/// Sets the current output channel color profile for a 
		/// specified category.
		/// </summary>
		/// <param name="colorProfileFilename">Color profile to set.</param>
		/// <param name="type">Category.</param>
		public void SetOutputChannelColorProfile(
			string colorProfileFilename, 
            ColorAdjustType type)
		{
			this.imageAttributes.SetOutputChannelColorProfile(colorProfileFilename, (GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Clears the current output channel color-profile setting.
		/// </summary>
		public void ClearOutputChannelColorProfile()
		{
			this.imageAttributes.ClearOutputChannelColorProfile();
		}

		/// <summary>
		/// Clears the output channel color profile for the specified category.
		/// </summary>
		/// <param name="type">Category to clear.</param>
		public void ClearOutputChannelColorProfile(ColorAdjustType type)
		{
			this.imageAttributes.ClearOutputChannelColorProfile((GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Sets the color-remap table for all color-adjustment categories.
		/// </summary>
		/// <param name="map">Color-remap table.</param>
		public void SetRemapTable(ColorMap[] map)
		{
			// Each ColorMap in the converted array replaces an exact old colour with its new
			// colour. Colours without an entry are drawn unchanged.
			this.imageAttributes.SetRemapTable(Utils.ConvertToGDIMap(map));
		}

		/// <summary>
		/// Sets the color-remap table for the specified category.
		/// </summary>
		/// <param name="map">Color-remap table.</param>
		/// <param name="type">Category.</param>
		public void SetRemapTable(ColorMap[] map, ColorAdjustType type)
		{
			this.imageAttributes.SetRemapTable(Utils.ConvertToGDIMap(map), (GID::ColorAdjustType)type);
		}


		/// <summary>
		/// Clears the color remap table for all categories.
		/// </summary>
		public void ClearRemapTable()
		{
			this.imageAttributes.ClearRemapTable();
		}

		/// <summary>
		/// Clears the color-remap table for the specified category.
		/// </summary>
		/// <param name="type">Category to clear.</param>
		public void ClearRemapTable(ColorAdjustType type)
		{
			this.imageAttributes.ClearRemapTable((GID::ColorAdjustType)type);
		}

		/// <summary>
		/// Sets the color-remap table for the brush category.
		/// </summary>
		/// <param name="map">Color-remap table for the brush category used for recoloring recolorable entries 
		/// in Windows metafiles.</param>
		public void SetBrushRemapTable(ColorMap[] map)
		{
			// This table acts only on recolourable brush entries in Windows metafiles, and not on
			// bitmap pixels.
			this.imageAttributes.SetBrushRemapTable(Utils.ConvertToGDIMap(map));
		}

		/// <summary>
		/// Clears the color-remap table for the brush category.
		/// </summary>
		public void ClearBrushRemapTable()
		{
			this.imageAttributes.ClearBrushRemapTable();
		}


		/// <summary>
		/// Sets the wrap mode for this ImageAttributes object.
		/// </summary>
		/// <param name="wrapMode">Member of the WrapMode enumeration that 
		/// specifies how repeated copies of an image are used to tile an area.</param>
		public void SetWrapMode(WrapMode wrapMode)
		{
			// The wrap mode decides how the image repeats when the destination is larger than the
			// image, for example Tile versus Clamp.
			this.imageAttributes.SetWrapMode((GD::WrapMode)wrapMode);
		}

		/// <summary>
		/// Sets the wrap mode for this ImageAttributes object .
		/// </summary>
		/// <param name="wrapMode">Member of the WrapMode enumeration that 
		/// specifies how repeated copies of an image are used to tile an area.</param>
		/// <param name="clampColor">Color used for areas outside an image that are not tiled.</param>
		/// <param name="clampToImage">Set to true if the WrapMode enumeration is set to Clamp, 
		/// where each rendering operation is done only once rather 
		/// than being tiled. Areas outside the image are filled with the color specified by the clampColor parameter.</param> 
		public void SetWrapMode(
			WrapMode wrapMode, 
			Color clampColor, 
			bool clampToImage)
		{
			// clampColor is handed over as a packed ARGB value, like the colour keys, and fills
			// the area outside the image when the mode is Clamp.
			this.imageAttributes.SetWrapMode(
				(GD::WrapMode)wrapMode, 
				GI::Color.FromArgb(clampColor.ToArgb()), 
				clampToImage);
		}
				
		/// <summary>
		/// Sets the wrap mode for this ImageAttributes object.
		/// </summary>
		/// <param name="wrapMode">Member of the WrapMode enumeration that 
		/// specifies how repeated copies of an image are used to tile an area.</param>
		/// <param name="clampColor">A Color that specifies the color of pixels outside 
		/// the tiled area (assuming that the WrapMode enumeration is set to Clamp).</param>
		public void SetWrapMode(WrapMode wrapMode, Color clampColor)
		{
			// Same ARGB hand-over of the clamp colour, without the clampToImage switch.
			this.imageAttributes.SetWrapMode((GD::WrapMode)wrapMode, GI::Color.FromArgb(clampColor.ToArgb()));
		}

		#endregion
	}
}
