using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Images.Raster;
using GalnoRas.Editor.HtmlCss.Resources.Images.Vector;
using System;

/// <summary>
/// Static utilities for <see cref="IImage"/> resources. 
/// </summary>
internal static class ImageEquality
{
    /// <summary>
    /// Checks if two <see cref="IImage"/> resources are content equal.
    /// Compares images of the same type by their content and dimensions.
    /// </summary>
    /// <param name="image1">The first image.</param>
    /// <param name="image2">The secont image.</param>
    /// <returns>
    ///   <strong>true</strong> if images are content equal; otherwise <strong>false</strong>.
    /// </returns>
    internal static bool AreImagesEqual(IImage image1, IImage image2)
    {
        // References are equal (covers case "(left == null && right == null)")
        if (image1 == image2)
            return true;

        // Different (null != non-null)
        if (image1 is null)
            return false;

        // Both arguments are non-null after this check, so the casts below are safe.
        if (image2 is null)
            return false;

        // Images of different runtime types are never equal, which lets the casts below assume the
        // same type.
        Type right = image1.GetType(), wrong = image2.GetType();
        if (right != wrong)
            return false;

        // Types with their own equality are checked first and defer to their Equals.
        BorderRadius border = image1 as BorderRadius;
        if (border != null)
            return border.Equals((BorderRadius)image2);

        RadialGradientShape gradient = image1 as RadialGradientShape;
        if (gradient != null)
            return gradient.Equals((RadialGradientShape)image2);

        if (image1 is RasterImageResourceBase image_1)
        {
            RasterImageResourceBase image_2 = (RasterImageResourceBase)image2;
            // A disposed image on either side makes the result false, even when both are disposed.
            if (image_1.IsDisposed != image_2.IsDisposed || image_1.IsDisposed || image_2.IsDisposed)
                return false;

            // Cheap length and dimension checks run before the full byte comparison of the
            // streams.
            if (image_1.Length != image_2.Length)
                return false;

            if (image_1.LinearDimensions != image_2.LinearDimensions)
                return false;

            // The meaning of the final true argument is defined by StreamUtilities.
            return StreamUtilities.StreamsEqual(image_1.ByteContent, image_2.ByteContent, true);
        }

        // Vector images are compared by aspect ratio and dimensions only; their content is never
        // read.
        if (image1 is VectorImageResourceBase image_vector1)
        {
            VectorImageResourceBase image_vector2 = (VectorImageResourceBase)image2;
            if (image_vector1.IsDisposed != image_vector2.IsDisposed || image_vector1.IsDisposed || image_vector2.IsDisposed)
                return false;

            if (image_vector1.AspectRatio != image_vector2.AspectRatio)
                return false;

            if (image_vector1.LinearDimensions != image_vector2.LinearDimensions)
                return false;

            return true;
        }

        // Invalid types
        return false;
    }
}
